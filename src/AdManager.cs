/*
 * Picks which ad network fills each ad slot and shows or hides it, using weights downloaded as
 * JSON. Init preloads an AdMobManager interstitial, waits for GetAdRateIEnumerator to fill
 * adRateData, and then runs the caller's callback. Until then, the Show and Hide methods that
 * check for a null adRateData do nothing. GetSponsor turns the weights for one ad type into a
 * random Sponsor. The show methods then call AdMobManager for Sponsor.Admob or the ADGUnitySDK
 * classes otherwise. The banner methods share nowBannerSponsor, so a banner is only swapped when
 * the chosen sponsor changes.
 */
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdManager : SingletonMono<AdManager> {
	public enum Sponsor {
		None,
		Admob,
		Adgeneration,
	}
	
	public enum Adtype {
		None,
		Banner,
		BannerResult,
		Rectangle,
		RectangleResult,
		Interstitial,
	}
	
	private string ad_ratio_json_url = "http://www.ads.example/apps/hockey_android/ad_ratio.json";
	private string dev = "http://data.dev.example/dev/ad_ratio.json";
	
	public AdRateData adRateData;
	
	/// <summary>
	/// Sponsor whose banner is currently up, shared by ShowBanner and ShowResultBanner. It is None
	/// after HideBanner.
	/// </summary>
	private Sponsor nowBannerSponsor;
	
	public IEnumerator Init(System.Action act){
		Debug.Log("=== AdManager Init ");
		SingletonMono<AdMobManager>.instance.Init();
		yield return StartCoroutine(GetAdRateIEnumerator());
		if(act!=null){
			act();
		}
		yield return null;
	}
	
	public Sponsor GetSponsor(Adtype type){
		Sponsor sponsor = Sponsor.None;
		int admob = 0;
		int adgeneration= 0;
			
		switch (type) {
		case Adtype.Banner:
			admob = adRateData.banner.admob;
			adgeneration = adRateData.banner.adgeneration;
			break;
		case Adtype.BannerResult:
			admob = adRateData.result_banner.admob;
			adgeneration = adRateData.result_banner.adgeneration;
			break;
		case Adtype.Rectangle:
			admob = adRateData.rectangle.admob;
			adgeneration = adRateData.rectangle.adgeneration;
			break;
		case Adtype.RectangleResult:
			admob = 100;
			break;
		case Adtype.Interstitial:
			admob = 100;
			break;
		}
		
		// Draws an integer from 0 to admob+adgeneration inclusive and picks Admob when it is at
		// most admob. With weights 70 and 30, Random.Range(0,101) gives 0 to 100, so 71 of the 101
		// possible draws pick Admob. RectangleResult and Interstitial use 100 and 0, and None uses
		// 0 and 0; these always yield Admob because every draw is at most admob.
		int random = Random.Range(0,admob+adgeneration+1);
		if(random <= admob){
			sponsor = Sponsor.Admob;
		}else{
			sponsor = Sponsor.Adgeneration;
		}
		return sponsor;
	}

	// バナー広告表示
	public void ShowBanner(){
		if(adRateData == null)return;
		Sponsor sponsor = GetSponsor(Adtype.Banner);
		if(sponsor == Sponsor.Admob){
			// Drawing the same sponsor as before leaves the current banner untouched. Only a
			// change hides the other network's banner and loads this one.
			if(nowBannerSponsor != sponsor){
				ADGUnitySDKBanner.hideADG();
				SingletonMono<AdMobManager>.instance.RequestBanner();
			}
		}else{
			if(nowBannerSponsor != sponsor){
				SingletonMono<AdMobManager>.instance.HideBanner();
				ADGUnitySDKBanner.initADG();
				ADGUnitySDKBanner.showADG();
			}
		}
		nowBannerSponsor = sponsor;
	}

	// バナー広告表示
	public void ShowResultBanner(){
		if(adRateData == null)return;
		Sponsor sponsor = GetSponsor(Adtype.BannerResult);
		
		if(sponsor == Sponsor.Admob){
			if(nowBannerSponsor != sponsor){
				ADGUnitySDKBanner.hideADG();
				SingletonMono<AdMobManager>.instance.RequestBanner();
			}
		}else{
			if(nowBannerSponsor != sponsor){
				SingletonMono<AdMobManager>.instance.HideBanner();
				ADGUnitySDKBanner.initADG();
				ADGUnitySDKBanner.showADG();
			}
		}
		nowBannerSponsor = sponsor;
	}
	
	// 大きな広告表示(Play)
	public void ShowRectAngle(){
		
		// Persistent counter that lets only every fifth call show an ad. It starts at 1; calls one
		// to four bump it to 2 through 5 and return. The fifth call sees 5, resets it to 1 and
		// continues. The count advances even while adRateData is still null.
		int count = PlayerPrefs.GetInt("RectAngle",1);
		if(count == 5){
			PlayerPrefs.SetInt("RectAngle",1);
			PlayerPrefs.Save();
		}else{
			PlayerPrefs.SetInt("RectAngle",count+1);
			PlayerPrefs.Save();
			return;
		}
		
		if(adRateData == null)return;
		
		Sponsor sponsor = GetSponsor(Adtype.Rectangle);
		
		if(sponsor == Sponsor.Admob){
			SingletonMono<AdMobManager>.instance.RequestRectangle1();
		}else{
			ADGUnitySDKRectAngle.initADG();
			ADGUnitySDKRectAngle.showADG();
		}
		
		// The tap screen is scaled and placed over the rectangle, then activated 0.2 s later.
		// AdMobManager.HideRectangle1 deactivates it again.
		if(SingletonMono<GameSceneController>.instance.adTapScreen != null){
			SingletonMono<GameSceneController>.instance.adTapScreen.transform.localScale = new Vector3(1.05f,1.05f,0f);
			SingletonMono<GameSceneController>.instance.adTapScreen.transform.localPosition = new Vector3(0f,-245f,0f);
			SingletonMono<CoroutineUtil>.instance.CallWaitForSeconds(0.2f,()=>{
				SingletonMono<GameSceneController>.instance.adTapScreen.SetActive(true);
			});
		}
	}
	
	
	// 大きな広告表示(Result)
	public void ShowResultRectAngle(){
		// No adRateData check and no sponsor draw: the result rectangle always goes through
		// AdMobManager.
		SingletonMono<AdMobManager>.instance.RequestRectangle2();
	}
	
	public IEnumerator GetAdRateIEnumerator(){
		Debug.Log("GetAdRateIEnumerator");
		using (WWW www = new WWW(ad_ratio_json_url))
		{
			// ダウンロード終了まで待機
			yield return www;
			
			// Replaces adRateData with whatever the response body parses to. Init's callback only
			// runs after this step.
			adRateData = JsonUtility.FromJson<AdRateData>(www.text);
			Debug.Log(adRateData);
		}
		yield return null;
	}
	
	public void HideBanner(){
		if(adRateData == null)return;
		// Resetting to None makes the next ShowBanner or ShowResultBanner load a banner even if it
		// draws the same sponsor as before.
		nowBannerSponsor = Sponsor.None;
		SingletonMono<AdMobManager>.instance.HideBanner();
		ADGUnitySDKBanner.hideADG();
	}
	
	public void HideRectangle(){
		if(adRateData == null)return;
		SingletonMono<AdMobManager>.instance.HideRectangle1();
		ADGUnitySDKRectAngle.hideADG();
	}
	
	public void HideResultRectangle(){
		if(adRateData == null)return;
		SingletonMono<AdMobManager>.instance.HideRectangle2();
	}
}
