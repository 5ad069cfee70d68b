/*
 * Wraps the GoogleMobileAds API for one banner, one interstitial and two medium rectangles, each
 * with its own ad unit ID. The banner is rebuilt on every request, while the two rectangles are
 * created and loaded once and after that only shown or hidden. Init loads an interstitial, and
 * HandleAdClosed loads the next one after each close. RequestRectangle2 places its rectangle above
 * the bottom banner area, using the screen density read from the Android activity through JNI.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobManager : SingletonMono<AdMobManager> {
	private string ID_Banner = "YOUR_BANNER_AD_UNIT_ID";
	private string ID_Interstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	private string ID_Rectangle1 = "YOUR_RECTANGLE1_AD_UNIT_ID";
	private string ID_Rectangle2 = "YOUR_RECTANGLE2_AD_UNIT_ID";
	
	private InterstitialAd interstitial;
	private AdRequest request;
	private BannerView bannerView;
	
	private BannerView rectangle1 = null;
	private BannerView rectangle2 = null;
	
	private bool is_close_interstitial = false;
	
	public void Init(){
		RequestInterstitial();
	}
	
	private AdRequest CreateAdRequest(){
		return new AdRequest.Builder().Build();
	}
	
	//バナー広告表示
	public void RequestBanner(){
		// Baner ID
		string id = ID_Banner;
		
		//広告の生成
		if (bannerView != null) bannerView.Destroy();
		// Any earlier banner is destroyed first, so at most one bottom banner view exists at a
		// time.
		bannerView  = new BannerView(id, AdSize.Banner, AdPosition.Bottom);
		
		//AdMobに広告を要求
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}
	
	//インターステイシャル広告をロード
	public void RequestInterstitial (){
		// インスタンス生成
		interstitial = new InterstitialAd(ID_Interstitial);

		// Load AD
		request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		
		// Event AD Close.
		interstitial.OnAdClosed += HandleAdClosed;
		
		//閉じられた状態ではない
		is_close_interstitial = false;
	}
	
	// 中サイズ広告表示(Play)
	public void RequestRectangle1(){
		// ID
		string id = ID_Rectangle1;
		
		// Built and loaded only on the first call. Later calls just show the existing view at the
		// screen centre.
		if (rectangle1 == null) {
			// インスタンス生成
			rectangle1 = new BannerView(id, AdSize.MediumRectangle, AdPosition.Center);
			rectangle1.LoadAd(CreateAdRequest());
		}
		rectangle1.Show();
	}
	
	public void HideBanner(){
		if (bannerView != null) bannerView.Hide();
	}
	
	public void HideRectangle1(){
		if (rectangle1 != null) rectangle1.Hide();
		// Also deactivates the tap screen that AdManager.ShowRectAngle put over this rectangle.
		if(SingletonMono<GameSceneController>.instance.adTapScreen != null){
			SingletonMono<GameSceneController>.instance.adTapScreen.SetActive(false);
		}
	}
	
	// 中サイズ広告表示(Result)
	public void RequestRectangle2(){
		if (rectangle2 != null) {
			// Once rectangle2 exists, this skips showing on screens whose height-to-width ratio
			// rounds to 1.5. For example, 960 by 640 gives 10×960/640 = 15, and 15/10 = 1.5. The
			// first call still creates and shows the rectangle.
			if(Mathf.Round(10f * Screen.height / Screen.width) / 10f == 1.5){
				Debug.Log("3.5インチで非表示");
				return;
			}
		}
		
		// ID
		string id = ID_Rectangle2;
		
		if (rectangle2 == null) {
			// Reads the display density so the pixel size of the screen can be expressed in the
			// same units as the AdSize dimensions.
			AndroidJavaClass ajc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = ajc.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaObject currentWindowManager = currentActivity.Call<AndroidJavaObject> ("getWindowManager");
			AndroidJavaObject defaultDisplay = currentWindowManager.Call<AndroidJavaObject> ("getDefaultDisplay");
			
			AndroidJavaObject displayMetrics = new AndroidJavaObject ("android.util.DisplayMetrics");
			defaultDisplay.Call("getMetrics",displayMetrics);
			float density = displayMetrics.Get<float>("density");
			
			// Centres the rectangle horizontally and puts its top edge one rectangle height plus
			// 1.2 banner heights above the bottom. At 1080×1920 with density 3: x = 1080/3/2 −
			// 300/2 = 30, and y = 640 − (250 + 50×1.2) = 330.
			var centerX = Screen.width / density / 2 - AdSize.MediumRectangle.Width / 2;
			var bottomY = Screen.height / density - (AdSize.MediumRectangle.Height + AdSize.Banner.Height * 1.2f);
			
			rectangle2 = new BannerView(id,AdSize.MediumRectangle,(int)centerX,(int)bottomY);
			rectangle2.LoadAd(CreateAdRequest());
		}
		rectangle2.Show();
	}
	
	public void HideRectangle2(){
		if (rectangle2 != null) rectangle2.Hide();
	}
	
	// 広告の表示
	public void ShowInterstitial(){
		if (interstitial == null) {
			Init();
		}
		// When no interstitial existed, Init has only just started loading one before Show is
		// called.
		interstitial.Show();
	}
	
	//ロードが終わったら
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("=============== HandleAdLoaded event received");
	}
	
	//ロードに失敗したら
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("===============  HandleFailedToReceiveAd event received with message: "
		                    + args.Message);
	}
	
	//広告を開いたら
	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("===============  HandleAdOpened event received");
	}
	
	//広告を閉じたら
	public void HandleAdClosed(object sender, EventArgs args)
	{
		is_close_interstitial = true;
		print("===============  HandleAdClosed event received");
		// A shown interstitial is spent: preload the next one.
		RequestInterstitial();
	}
	
	//広告に遷移したら
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("=============== HandleAdLeftApplication event received");
	}
}
