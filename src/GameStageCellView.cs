/*
 * Stage-select cell that, each time it is enabled, shows itself locked or unlocked depending on
 * whether the first stage of its difficulty has been released.
 */
using UnityEngine;

public class GameStageCellView : MonoBehaviour {

	public UILabel levelLabel;
	public GameObject lockObject;
	public UIButton button;

	/// <summary>
	/// DifficultyInfo
	/// </summary>
	public Config.Difficulty difficulty;

	//--------------------------------

	private void OnEnable()
	{
		Init();
	}


	public void Init()
	{

		// Stage ids are 1-based within each difficulty block, so the first stage of difficulty
		// index 2 is 2 * DIFFICULTY_STAGE_COUNT + 1.
		if ( PPPlayerPrefs.GetStageRelease((((int)difficulty)*Config.DIFFICULTY_STAGE_COUNT)+1)) {

			SetUnLockLayout();

		} else {

			SetLockLayout();

		}

	}

	public void SetUnLockLayout()
	{
		button.normalSprite = "btn_stage_select_on";
		
		lockObject.SetActive(false);
		levelLabel.color = Color.white;
	}
	
	public void SetLockLayout()
	{
		button.normalSprite = "btn_stage_select_off";		
		
		lockObject.SetActive(true);
		levelLabel.color = Color.gray;
	}

}
