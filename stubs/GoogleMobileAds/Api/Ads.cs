// Stand-in for the Google Mobile Ads (AdMob) Unity plug-in (an ad service, not rebuilt here):
// banners and interstitials that only come on and off the screen (AdScreen), with no network.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize MediumRectangle = new AdSize(300, 250);

		public AdSize(int width, int height) { Width = width; Height = height; }

		public int Width { get; private set; }
		public int Height { get; private set; }
	}

	public enum AdPosition {
		Bottom,
		Center,
	}

	/// <summary>A banner view: on screen once its ad is loaded, until hidden or destroyed.</summary>
	public class BannerView {
		readonly string description;
		bool loaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
			: this(adUnitId, adSize, "at " + position) { }

		public BannerView(string adUnitId, AdSize adSize, int x, int y)
			: this(adUnitId, adSize, "at " + x + "," + y + " dp") { }

		BannerView(string adUnitId, AdSize adSize, string where) {
			description = "AdMob " + adSize.Width + "x" + adSize.Height + " " + adUnitId + " " + where;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
			Show();
		}

		public void Show() { AdScreen.Set(this, description, loaded); }

		public void Hide() { AdScreen.Set(this, description, false); }

		public void Destroy() {
			loaded = false;
			Hide();
		}
	}

	/// <summary>A full-screen ad: a loaded one shows once, until its close button is pressed.</summary>
	public class InterstitialAd {
		readonly string description;
		bool loaded;

		public InterstitialAd(string adUnitId) { description = "AdMob interstitial " + adUnitId + " full screen"; }

		public event EventHandler<EventArgs> OnAdClosed;

		public void LoadAd(AdRequest request) { loaded = true; }

		public void Show() {
			if (!loaded) return;
			loaded = false;
			AdScreen.Set(this, description, true, Close);
		}

		void Close() {
			AdScreen.Set(this, description, false);
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}
