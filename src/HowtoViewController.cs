/*
 * How-to screen whose close button plays a click, pops itself off the view stack and opens the top
 * view.
 */
using UnityEngine;

public class HowtoViewController : BaseViewController {

	// Use this for initialization
	void Start () {
	
	}

	public void OnCloseButtonHandler () {
		SingletonMono<SoundManager>.instance.SEPlay(0);

		SingletonMono<ViewManager>.instance.HideView();
		SingletonMono<ViewManager>.instance.ShowView( ViewIndex.TopView );
	}

}
