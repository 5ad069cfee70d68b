/*
 * Review prompt whose three buttons each end by calling finishedCallback when one is set. OK also
 * releases stages 41 and 61, records the review flag, saves prefs and opens the store page.
 */
using UnityEngine;
using System;

public class ReviewViewController : BaseViewController {

	public Action finishedCallback;
	public UISprite bgSprite;

	public void Init(string text)
	{

		// Only the exact text "0" selects the first background; any other string selects
		// bg_window2.
		if (text == "0")
		{
			bgSprite.spriteName = "bg_window";
		}
		else
		{
			bgSprite.spriteName = "bg_window2";
		}

	}

	/// <summary>
	/// レビューする
	/// </summary>
	public void OnOkButton()
	{
		Debug.Log ("ok");
		PPPlayerPrefs.SetStageRelease(41);
		PlayerPrefs.SetInt( Config.REVIEW , 1 );
		PPPlayerPrefs.SetStageRelease(61);
		PlayerPrefs.Save();
		Application.OpenURL( Config.ANDROID_STORE_URL );

		if( finishedCallback != null ){
			finishedCallback();
		}
	
	}
	
	/// <summary>
	/// 閉じる
	/// </summary>
	public void OnCloseButton()
	{
		Debug.Log ("close");
		SingletonMono<SoundManager>.instance.SEPlay(0);

		if (finishedCallback != null) {
			finishedCallback();
		}

	}
	
	/// <summary>
	/// キャンセル
	/// </summary>
	public void OnNoButton()
	{
		Debug.Log ("no");
		SingletonMono<SoundManager>.instance.SEPlay(0);

		if( finishedCallback != null ){
			finishedCallback();
		}
	}
}
