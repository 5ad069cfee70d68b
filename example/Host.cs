/*
 * Runs the game in a console from typed commands. Start empties the engine and the ad screen,
 * registers the scene builders in index order and one resource, loads scene 0, then runs a few
 * frames. Command turns each line into a tap on a visible button, a pointer move, a run of frames
 * or a printout of the screen. The `tap` and `wait` commands move time forward, while `pointer`
 * only sets Input.mousePosition for the next frames to read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part: registers the three scenes and the assets, loads scene 0, and turns the
/// player's commands into taps, pointer moves and frames.
/// </summary>
public static class Host {
	public static void Start() {
		Engine.Reset();
		AdScreen.Clear();
		// The order of these calls sets the scene indexes: Boot is 0, Game is 1
		// (Define.SCENE_MAIN) and DebugMode is 2.
		Engine.AddScene("Boot", Scenes.Boot);
		Engine.AddScene("Game", Scenes.Game);
		Engine.AddScene("DebugMode", Scenes.DebugMode);
		Engine.AddResource("HitEffect", new GameObject("HitEffect"));
		Engine.Load(0);
		// 0.1 s is five frames of Engine.StepTime 0.02, so Start methods and early coroutines have
		// run before the first command.
		Engine.Run(0.1f);
	}

	/// <summary>Runs one command; false once the player quits.</summary>
	public static bool Command(string line) {
		// RemoveEmptyEntries turns a blank or whitespace-only line into zero words, which is
		// ignored.
		var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		float x, y;
		if (words.Length == 0) {
			return true;
		} else if (words[0] == "quit") {
			// Unity saves the prefs when the game quits.
			PlayerPrefs.Save();
			return false;
		} else if (words[0] == "tap" && words.Length == 2) {
			Tap(words[1]);
		} else if (words[0] == "pointer" && words.Length == 3 && Number(words[1], out x) && Number(words[2], out y)) {
			Input.mousePosition = new Vector3(x, y, 0);
		} else if (words[0] == "wait" && words.Length == 2 && Number(words[1], out x)) {
			// Seconds are rounded to whole frames: "wait 0.05" gives Math.Round(2.5) = 2 frames,
			// because of banker's rounding.
			Engine.Run(x);
		} else if (words[0] == "show") {
			Show();
		} else {
			Console.WriteLine("Commands: tap NAME | tap PARENT/NAME | pointer X Y | wait SECONDS | show | quit");
		}
		return true;
	}

	static bool Number(string word, out float value) {
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>Clicks the active button of that name, as NGUI does on a touch, then runs a frame.</summary>
	static void Tap(string path) {
		// An open full-screen ad takes any tap: it closes, and neither the named button nor a
		// frame runs.
		if (AdScreen.PressClose()) {
			Console.WriteLine("The tap closes the full-screen ad.");
			return;
		}
		var names = path.Split('/');
		// Active() lists parents before children, so the first matching button in hierarchy order
		// wins. With "A/B" the button's direct parent must be named A.
		var button = Engine.Active().Select(go => go.GetComponent<UIButton>()).FirstOrDefault(b => b != null && b.name == names[names.Length - 1]
			&& (names.Length == 1 || (b.transform.parent != null && b.transform.parent.name == names[names.Length - 2])));
		if (button == null) {
			Console.WriteLine("Nothing takes the tap: no button " + path + " on screen.");
			return;
		}
		if (!Takes(button)) {
			Console.WriteLine("Nothing takes the tap: " + path + " is disabled.");
			return;
		}
		// The handlers run over a copy of the list, so one may change onClick. A handler that
		// throws is logged and the rest still run.
		foreach (var click in button.onClick.ToList()) {
			try {
				click();
			} catch (Exception e) {
				Debug.LogException(e);
			}
		}
		Engine.Step();
	}

	static bool Takes(UIButton button) {
		var collider = button.GetComponent<Collider>();
		return button.enabled && button.state != UIButtonColor.State.Disabled && (collider == null || collider.enabled);
	}

	/// <summary>Prints the active objects that show something, the ads on screen and the BGM.</summary>
	static void Show() {
		Console.WriteLine("Scene " + Application.loadedLevel + " at " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + " s");
		foreach (var root in Engine.Roots) {
			foreach (var line in Lines(root, 1)) {
				Console.WriteLine(line);
			}
		}
		foreach (var ad in AdScreen.OnScreen) {
			Console.WriteLine("Ad: " + ad);
		}
		var sound = (SoundManager)UnityEngine.Object.FindObjectOfType(typeof(SoundManager));
		Console.WriteLine("BGM: " + (sound != null && sound.bgmPlay.isPlaying ? sound.bgmPlay.clip.name : "none"));
	}

	/// <summary>
	/// Children are gathered first, so a parent line is kept only when it shows something itself or
	/// has a shown descendant. An inactive subtree is dropped whole. Indent is two spaces per
	/// level, starting at two for roots.
	/// </summary>
	static List<string> Lines(GameObject go, int depth) {
		var lines = new List<string>();
		if (!go.activeInHierarchy) {
			return lines;
		}
		for (int i = 0; i < go.transform.childCount; i++) {
			lines.AddRange(Lines(go.transform.GetChild(i).gameObject, depth + 1));
		}
		string text = Describe(go);
		if (text.Length > 0 || lines.Count > 0) {
			lines.Insert(0, new string(' ', depth * 2) + go.name + text);
		}
		return lines;
	}

	static string Describe(GameObject go) {
		string text = "";
		var label = go.GetComponent<UILabel>();
		var sprite = go.GetComponent<UISprite>();
		var button = go.GetComponent<UIButton>();
		var slider = go.GetComponent<UISlider>();
		if (label != null) {
			text += " \"" + label.text.Replace("\n", "\\n") + "\"";
		}
		if (sprite != null) {
			text += " [" + sprite.spriteName + "]";
		}
		if (button != null) {
			text += " (button " + button.normalSprite + (Takes(button) ? "" : ", disabled") + ")";
		}
		if (slider != null) {
			text += " slider " + slider.value.ToString("F2", CultureInfo.InvariantCulture);
		}
		// Positions are printed only for physics objects that are not buttons, such as balls,
		// walls and goals.
		if (button == null && (go.GetComponent<Rigidbody>() != null || go.GetComponent<Collider>() != null)) {
			text += " at " + go.transform.localPosition;
		}
		return text;
	}
}
