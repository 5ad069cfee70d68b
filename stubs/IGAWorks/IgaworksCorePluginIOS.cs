// Stand-in for the IGAWorks tracking plug-in (a tracking service, not rebuilt here): it prints that
// tracking started.
using System;

public static class IgaworksCorePluginIOS {
	public static void IgaworksCoreWithAppKey(string appKey, string hashKey) {
		Console.WriteLine("IGAWorks tracking started: app key " + appKey);
	}
}
