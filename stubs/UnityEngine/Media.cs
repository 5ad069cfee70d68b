// Stand-in for Unity's audio and Android bridge: AudioClip and AudioSource (the speaker keeps its
// clip, loop and whether it plays), and AndroidJavaClass/Object answering for the device: its
// current activity, window manager, display and DisplayMetrics with a density of 3.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }

		public void Stop() { isPlaying = false; }
	}

	public class AndroidJavaObject {
		protected readonly string className;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T Get<T>(string fieldName) { return (T)fields[fieldName]; }

		public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

		object Invoke(string methodName, object[] args) {
			switch (className + "." + methodName) {
				case "android.app.Activity.getWindowManager":
					return new AndroidJavaObject("android.view.WindowManager");
				case "android.view.WindowManager.getDefaultDisplay":
					return new AndroidJavaObject("android.view.Display");
				case "android.view.Display.getMetrics":
					((AndroidJavaObject)args[0]).fields["density"] = 3f;
					return null;
			}
			throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) {
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
			throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}
	}
}
