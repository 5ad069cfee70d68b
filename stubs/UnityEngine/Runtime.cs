// Stand-in for Unity's runtime services that the scripts use: Time, Input, Screen, Application,
// Debug, PlayerPrefs, Resources, JsonUtility, the coroutine yields and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Time {
		/// <summary>Seconds of game time: 0.02 a frame, never the clock.</summary>
		public static float time { get; internal set; }
	}

	/// <summary>The pointer and touches, set by the host.</summary>
	public static class Input {
		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get; set; }
		public static int pressedButton { get; set; } = -1;

		public static bool GetMouseButtonDown(int button) { return button == pressedButton; }
	}

	/// <summary>The device's screen.</summary>
	public static class Screen {
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public enum NetworkReachability {
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork,
	}

	public static class Application {
		/// <summary>The folder of saved data: GAME_DATA_PATH, else a folder in the user's local data.</summary>
		public static string persistentDataPath {
			get { return Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "paddle-game"); }
		}

		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static int loadedLevel { get { return Engine.loadedLevel; } }

		/// <summary>The browser: prints the URL it opens.</summary>
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }

		public static void LoadLevel(int index) { Engine.RequestLoad(index); }

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogException(Exception exception) { Console.WriteLine(exception); }
	}

	/// <summary>Saved ints, kept in PlayerPrefs.json under Application.persistentDataPath.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, int> Values {
			get {
				if (values == null || loadedFrom != FilePath) {
					loadedFrom = FilePath;
					values = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(loadedFrom)) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		/// <summary>Forgets what is not saved, as a new start of the game does.</summary>
		internal static void Reload() { values = null; }

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var value) ? value : defaultValue; }

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save() {
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public static class Resources {
		public static Object Load(string path) { return Engine.resources.TryGetValue(path, out var asset) ? asset : null; }

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public static class JsonUtility {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json) { return string.IsNullOrEmpty(json) ? default(T) : JsonSerializer.Deserialize<T>(json, options); }
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}
}
