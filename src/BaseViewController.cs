/*
 * Base class for screens that ViewManager shows and hides; subclasses override the empty virtual
 * hooks, and finishing a close animation pops the topmost open view.
 */
using UnityEngine;

public class BaseViewController : MonoBehaviour {
	
	public bool isFenceInView = false;

	[HideInInspector]
	private static BaseViewController singleton;

	protected virtual void Awake () {
		
	}

	public virtual void Init () {
		
	}

	public virtual void Show () {
		
	}

	public virtual void Show ( object parameter ) {

	}

	public virtual void Hide () {
    
	}

	public virtual void onFinishOpenAnimation () {
		
	}

	public virtual void onFinishCloseAnimation () {
		SingletonMono<ViewManager>.instance.HideView();
	}
	
}
