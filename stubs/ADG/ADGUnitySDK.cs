// Stand-in for the Ad Generation (ADG) Unity plug-in (an ad service, not rebuilt here): its bottom
// banner and its rectangle, which only come on and off the screen (AdScreen), with no network.
public static class ADGUnitySDKBanner {
	static bool initialized;

	public static void initADG() { initialized = true; }

	public static void showADG() { AdScreen.Set(typeof(ADGUnitySDKBanner), "ADG banner at Bottom", initialized); }

	public static void hideADG() { AdScreen.Set(typeof(ADGUnitySDKBanner), "ADG banner at Bottom", false); }
}

public static class ADGUnitySDKRectAngle {
	static bool initialized;

	public static void initADG() { initialized = true; }

	public static void showADG() { AdScreen.Set(typeof(ADGUnitySDKRectAngle), "ADG rectangle at Center", initialized); }

	public static void hideADG() { AdScreen.Set(typeof(ADGUnitySDKRectAngle), "ADG rectangle at Center", false); }
}
