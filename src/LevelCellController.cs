/*
 * Level-select cell that, each time it is enabled, computes its global stage id from the user's
 * difficulty and its own level, then sets its clear, mark and lock state from saved progress.
 */
using UnityEngine;

public class LevelCellController : MonoBehaviour {

	public UILabel levelLabel;
	public UILabel levelLabel2;
	public GameObject lockObject;
	public GameObject markObject;

	public GameObject clear;

	/// <summary>
	/// Targetinf of Level Info
	/// </summary>
	public int level;

	public UIButton button;

	//--------------------------------

	private void OnEnable()
	{

		Init();
	}


	public void Init()
	{

		// For example, difficulty index 1 with level 5 gives id DIFFICULTY_STAGE_COUNT + 5.
		var id = (int)SingletonMono<User>.instance.difficulty * Config.DIFFICULTY_STAGE_COUNT + level; 

		if (clear == null) {

			// When the field is unassigned, this falls back to a child named "clear".
			clear = transform.FindChild("clear").gameObject;

		}

		clear.SetActive(PPPlayerPrefs.GetStageClear(id));

		if ( markObject != null && (id == 1 || id == 2 || id == 3))
		{
			markObject.SetActive(true);
		}
		else if (markObject != null)
		{
			markObject.SetActive(false);
		}

		if ( PPPlayerPrefs.GetStageRelease(id)) {

			SetUnLockLayout();

		} else {

			SetLockLayout();

		}
	}

	public void SetUnLockLayout()
	{
		button.normalSprite = "btn_level_select_on";

		lockObject.SetActive(false);
		button.GetComponent<Collider>().enabled = true;


		levelLabel.color = Color.white;
		levelLabel2.color = Color.white;

		// Unlocked cells show the global id as two digits, while locked cells show only the local
		// level.
		levelLabel.text = ( (int)SingletonMono<User>.instance.difficulty * Config.DIFFICULTY_STAGE_COUNT + level ).ToString("00");
	}

	public void SetLockLayout()
	{
		button.normalSprite = "btn_level_select_off";

		lockObject.SetActive(true);
		// Disabling the collider stops taps on locked levels.
		button.GetComponent<Collider>().enabled = false;

		levelLabel.color = Color.gray;
		levelLabel2.color = Color.gray;

		levelLabel.text = level.ToString("00");
	}


}
