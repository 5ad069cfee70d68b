// Stand-in for NGUI, the UI kit the menus are drawn with (it can't be had here): the widgets
// (UILabel, UISprite, UITexture), UIAtlas, UIButton, UIGrid, UISlider, TweenAlpha and NGUITools.
// Nothing is drawn; the host's `show` prints the widgets' texts, sprite names and states.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public int width = 100;
	public int height = 100;
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName;
	public UIAtlas atlas;
}

public class UITexture : UIWidget {
}

public class UISpriteData {
	public string name;
	public int width;
	public int height;
}

public class UIAtlas : MonoBehaviour {
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	/// <summary>The sprite of that name, or null.</summary>
	public UISpriteData GetSprite(string name) {
		return spriteList.FirstOrDefault(sprite => sprite.name == name);
	}
}

public class UIButtonColor : MonoBehaviour {
	public enum State {
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	public State state;

	public void SetState(State state, bool instant) {
		this.state = state;
	}
}

/// <summary>A button: onClick is the list that a scene's On Click wires.</summary>
public class UIButton : UIButtonColor {
	public string normalSprite;
	public List<Action> onClick = new List<Action>();
}

/// <summary>Lays its children in a row, cellWidth apart and centred.</summary>
public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;
	public bool repositionNow;

	void Update() {
		if (repositionNow) Reposition();
	}

	public void Reposition() {
		repositionNow = false;
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).localPosition = new Vector3((i - (transform.childCount - 1) / 2f) * cellWidth, 0, 0);
		}
	}
}

public class UISlider : MonoBehaviour {
	public float value;
}

/// <summary>Fades the widget on its object from `from` to `to` alpha over `duration` seconds.</summary>
public class TweenAlpha : MonoBehaviour {
	public float from = 0f;
	public float to = 1f;
	public float duration = 1f;
	float startTime;
	bool forward = true;

	public void Play(bool forward) {
		this.forward = forward;
		startTime = Time.time;
		enabled = true;
	}

	void Update() {
		var widget = GetComponent<UIWidget>();
		float factor = Mathf.Clamp((Time.time - startTime) / duration, 0f, 1f);
		if (widget != null) widget.color.a = forward ? from + (to - from) * factor : to + (from - to) * factor;
	}
}

public static class NGUITools {
	/// <summary>Instantiates the prefab under the parent at its origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		var go = UnityEngine.Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	/// <summary>The children leave the parent at once and are destroyed at the end of the frame.</summary>
	public static void DestroyChildren(this Transform t) {
		while (t.childCount > 0) {
			var child = t.GetChild(0);
			child.parent = null;
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}
}
