// Stand-in for the part of the phone's screen where the ad SDKs draw: the ads on screen now. Each
// ad stand-in reports here when it comes on or leaves, which prints one line; the host's `show`
// lists what is on screen.
using System;
using System.Collections.Generic;
using System.Linq;

public static class AdScreen {
	static readonly Dictionary<object, string> ads = new Dictionary<object, string>();
	static Action closeFullScreen;

	public static IEnumerable<string> OnScreen { get { return ads.Values.ToList(); } }

	/// <summary>An ad comes on or leaves the screen; a full-screen one brings its close button.</summary>
	public static void Set(object ad, string description, bool onScreen, Action close = null) {
		if (ads.ContainsKey(ad) == onScreen) return;
		if (close != null) closeFullScreen = close;
		if (onScreen) ads[ad] = description;
		else ads.Remove(ad);
		Console.WriteLine((onScreen ? "Ad on screen: " : "Ad off screen: ") + description);
	}

	/// <summary>The user presses the close button of the full-screen ad, if one is up.</summary>
	public static bool PressClose() {
		var close = closeFullScreen;
		closeFullScreen = null;
		if (close != null) close();
		return close != null;
	}

	public static void Clear() {
		ads.Clear();
		closeFullScreen = null;
	}
}
