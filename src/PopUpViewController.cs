/*
 * Message popup whose label is filled in by callers; closing it plays a click and pops the topmost
 * view.
 */
using UnityEngine;

public class PopUpViewController : BaseViewController {

	public UILabel label;

	public void OnCloseButton()
	{
		Debug.Log ("close");
		SingletonMono<SoundManager>.instance.SEPlay(0);

		SingletonMono<ViewManager>.instance.HideView();
	}

}
