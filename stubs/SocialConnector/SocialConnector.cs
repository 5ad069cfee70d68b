// Stand-in for the SocialConnector plug-in, the phone's share sheet: it prints the text it would
// share.
using System;

public static class SocialConnector {
	public static void Share(string text) {
		Console.WriteLine("Share: " + text);
	}
}
