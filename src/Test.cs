using UnityEngine;
using GoogleMobileAds.Api;

public class Test : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Baner ID
		string id = "ca-app-pub-3940256099942544/6300978111";
		// Create Banner
		BannerView bannerView  = new BannerView(id, AdSize.Banner, AdPosition.Bottom);

		//Set Ad Request
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
