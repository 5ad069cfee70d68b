/*
 * Starts IgaworksCorePluginIOS with its app key and hash key on Start.
 */
using UnityEngine;

public class Adbrix : MonoBehaviour {
	void Start () {
		IgaworksCorePluginIOS.IgaworksCoreWithAppKey("YOUR_APP_KEY","YOUR_HASH_KEY");
	}
}
