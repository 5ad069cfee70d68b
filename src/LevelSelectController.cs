/*
 * Level-select screen: back returns to stage select, choosing a level stores it and loads the main
 * scene, and the app button opens the banner URL from Config.
 */
using UnityEngine;

public class LevelSelectController : BaseViewController {

	#region implemented abstract members of BaseViewController

	public override void Init ()
	{

	}

	#endregion

	public void OnBackButtonHandler()
	{
		SingletonMono<SoundManager>.instance.SEPlay(0);
		SingletonMono<ViewManager>.instance.HideView();
		SingletonMono<ViewManager>.instance.ShowView( ViewIndex.StageSelectView );
	}

	public void OnSelectButtonHandler( int level )
	{
		SingletonMono<SoundManager>.instance.SEPlay(0);

		// Only the local level is stored here, because the stage select screen has already set the
		// difficulty on User.
		SingletonMono<User>.instance.stage_number = level;

		Application.LoadLevel( (int)Define.SCENE_MAIN );
	}

	public void OnAppButtonHandler () {

		Application.OpenURL( Config.ANDROID_APP_BANNER_URL );
		
	}

}
