/*
 * On start, plays BGM track 0 and shows the top view.
 */
using UnityEngine;

public class RootSceneController : MonoBehaviour {
	void Start () {
		SingletonMono<SoundManager>.instance.BGMPlay(0);
		SingletonMono<ViewManager>.instance.ShowView(ViewIndex.TopView);
	}
}
