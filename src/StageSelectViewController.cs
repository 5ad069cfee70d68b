/*
 * Difficulty-select screen that treats a difficulty as locked until its first stage id is
 * released. Picking an unlocked difficulty stores it on User and swaps to level select.
 */
using UnityEngine;

public class StageSelectViewController : BaseViewController {



	public void OnAppButtonHandler () {
		
		Application.OpenURL( Config.ANDROID_APP_BANNER_URL );
		
	}

	public void OnBAckButtonHandler(){
		
		SingletonMono<SoundManager>.instance.SEPlay(0);

		SingletonMono<ViewManager>.instance.HideView();
		SingletonMono<ViewManager>.instance.ShowView( ViewIndex.TopView );
	}
	
	public void OnSelectButtonHandler( Config.Difficulty type ){
		
		SingletonMono<SoundManager>.instance.SEPlay(0);

		string message = string.Empty;
		
		// A locked HARD ends here with no popup, after the click sound has already played.
		if (type == Config.Difficulty.HARD && !PPPlayerPrefs.GetStageRelease( 41 ) ) {

			return;
		}
		
		// Stage ids 61, 81 and 101 unlock SUPER, SUPECIL and GOD; when one is locked, a popup
		// message naming the previous difficulty is chosen.
		if (type == Config.Difficulty.SUPER && !PPPlayerPrefs.GetStageRelease( 61 ) ) {
			
			message = "「HARD」を15個クリアすると開放されます。";

		} else if (type == Config.Difficulty.SUPECIL && !PPPlayerPrefs.GetStageRelease( 81 ) ) {
			
			message = "「SUPER」を15個クリアすると開放されます。";
			
		} else if (type == Config.Difficulty.GOD && !PPPlayerPrefs.GetStageRelease( 101 ) ) {
			
			message = "「SUPECIL」を15個クリアすると開放されます。";
			
		}
		
		if( message.Length > 0 ){
			
			// The popup is pushed on top of this view without hiding it, so closing the popup
			// returns here.
			var popup = SingletonMono<ViewManager>.instance.ShowView( ViewIndex.PopupView ) as PopUpViewController;
			popup.label.text = message;
			
		} else {
			
			SingletonMono<User>.instance.difficulty = type;
			
			SingletonMono<ViewManager>.instance.HideView();
			SingletonMono<ViewManager>.instance.ShowView( ViewIndex.LevelSelectView );

		}
		
	}
	
}
