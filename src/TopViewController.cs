/*
 * Runs the title view. On each start it counts the visit, hides the rectangle ads, and starts
 * AdManager.Init in the background with a callback that shows the banner. On every
 * REVIEW_TOP_COUNT-th visit it may open the review view. The buttons play sound effect 0 and then
 * switch views, share, toggle sound or load the DebugMode scene.
 */
using System.Collections;
using UnityEngine;

public class TopViewController : BaseViewController {
	public UIButton btnSound;
	IEnumerator Start() {
		
		// Visit count kept across launches. The review check below uses it as a modulus: with a
		// REVIEW_TOP_COUNT of 5, visits 5, 10 and 15 qualify.
		PlayerPrefs.SetInt(Config.TOPVIEW_COUNT,PlayerPrefs.GetInt(Config.TOPVIEW_COUNT)+1);
		PlayerPrefs.Save();
		
		// 広告全削除
		SingletonMono<AdManager>.instance.HideRectangle();
		SingletonMono<AdManager>.instance.HideResultRectangle();
		
		// Not awaited: the review check below runs while the rate download may still be in
		// progress.
		StartCoroutine(SingletonMono<AdManager>.instance.Init((()=>{
			// バナー広告だけ表示させる
			SingletonMono<AdManager>.instance.ShowBanner();
		})));
		
		// レビュー誘導処理
		if(Application.internetReachability != NetworkReachability.NotReachable &&
		   PlayerPrefs.GetInt(Config.REVIEW) == 0 && 
		   PlayerPrefs.GetInt(Config.TOPVIEW_COUNT) % Config.REVIEW_TOP_COUNT == 0){
			string url = string.Empty;
			url=Config.ANDROID_REVIEW_MODE_URL;
			
			using (WWW www = new WWW(url))
			{
				yield return www;
				// 1 enables the review prompt; other text or a failed request skips it.
				int mode;
				if(int.TryParse(www.text, out mode) && mode == 1){
					ReviewViewController reviewViewController = SingletonMono<ViewManager>.instance.ShowView(ViewIndex.ReviewView) as ReviewViewController;
					reviewViewController.finishedCallback = (()=>{
						SingletonMono<ViewManager>.instance.HideView();
					});
				}
			}
		}

		yield return null;
	}
	
	public void OnEnable () {
		// Hiding first resets the banner sponsor so that ShowBanner loads a banner. Both calls are
		// skipped before the rate data exists.
		SingletonMono<AdManager>.instance.HideBanner();
		SingletonMono<AdManager>.instance.ShowBanner();
	}
	
	public void OnStartButtonHandler() {
		SingletonMono<SoundManager>.instance.SEPlay(0);
		
		SingletonMono<ViewManager>.instance.HideView();
		SingletonMono<ViewManager>.instance.ShowView(ViewIndex.StageSelectView);
	}
	
	public void OnHowtoButtonHandler() {
		SingletonMono<SoundManager>.instance.SEPlay(0);
		SingletonMono<ViewManager>.instance.ShowView(ViewIndex.Howto);
	}
	
	public void OnShareButtonHandler() {
		SingletonMono<SoundManager>.instance.SEPlay(0);
		SNSUtil.TwitterShare();
	}
	
	public void OnSoundButtonHandler(){
		SingletonMono<SoundManager>.instance.SEPlay(0);
		// A flag of 0 means sound is off. The handler switches it to 1, restarts the BGM and shows
		// the on sprite; otherwise it sets 0 and stops the BGM.
		if(PlayerPrefs.GetInt(Config.KEY_SOUND_FLG) == 0){
			PlayerPrefs.SetInt(Config.KEY_SOUND_FLG,1);
			PlayerPrefs.Save();
			
			SingletonMono<SoundManager>.instance.BGMPlay(0);
			btnSound.normalSprite = "btn_sound_on";
		}else{
			PlayerPrefs.SetInt(Config.KEY_SOUND_FLG,0);
			SingletonMono<SoundManager>.instance.BGMStop(); 
			btnSound.normalSprite = "btn_sound_off";
		}
	}
	
	public void OnDebugButtonHandler(){
		Application.LoadLevel("DebugMode");
	}
}
