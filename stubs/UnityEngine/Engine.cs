// Stand-in for the Unity player loop (the engine can't be had here): the world of scene objects
// and prefabs, the messages, frames, coroutines, destroys, scene loading and a plain physics step.
// The host (example/) registers the scenes and assets, loads the first scene and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float StepTime = 0.02f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		static bool building;
		static int frame;
		static object pendingLoad;
		internal static int loadedLevel = -1;

		/// <summary>The root objects of the loaded scenes, in order.</summary>
		public static GameObject[] Roots { get { return roots.ToArray(); } }

		/// <summary>Empties the world, as a new start of the game.</summary>
		public static void Reset() {
			foreach (var root in roots.ToList()) foreach (var go in Tree(root)) go.destroyed = true;
			roots.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			scenes.Clear();
			resources.Clear();
			touching.Clear();
			pendingLoad = null;
			building = false;
			frame = 0;
			Time.time = 0;
			loadedLevel = -1;
			Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			Input.touchCount = 0;
			Input.pressedButton = -1;
			PlayerPrefs.Reload();
		}

		/// <summary>Registers the builder of the next scene index under its name.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Makes an asset that Resources.Load finds under the path.</summary>
		public static void AddResource(string path, Object asset) {
			if (asset is GameObject go) Prefab(go);
			resources[path] = asset;
		}

		/// <summary>Takes a root object out of the scene: a prefab gets no messages and is not found.</summary>
		public static GameObject Prefab(GameObject go) {
			roots.Remove(go);
			go.isAsset = true;
			return go;
		}

		/// <summary>Loads a scene at once, as the game's start does.</summary>
		public static void Load(int index) { LoadNow(index); }

		public static void Run(float seconds) {
			// Frames here are a fixed 0.02 s, and seconds are rounded to whole frames, unlike
			// Unity, where frame length varies.
			for (int i = (int)Math.Round(seconds / StepTime); i > 0; i--) Step();
		}

		public static void Step() {
			frame++;
			Time.time = frame * StepTime;
			RunStarts();
			// FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
			// times per frame to keep its fixed timestep.
			Broadcast("FixedUpdate");
			Physics();
			RunStarts();
			Broadcast("Update");
			foreach (var co in coroutines.ToArray()) if (!co.done && Due(co)) Advance(co);
			FlushDestroys();
			if (pendingLoad != null) {
				var level = pendingLoad;
				pendingLoad = null;
				LoadNow(level);
			}
		}

		internal static void RequestLoad(object level) { pendingLoad = level; }

		static void LoadNow(object level) {
			int index = level is string name ? scenes.FindIndex(scene => scene.Key == name) : (int)level;
			if (index < 0 || index >= scenes.Count) {
				Debug.Log("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (var root in roots.ToList()) if (!root.dontDestroy) DestroyNow(root);
			loadedLevel = index;
			building = true;
			try { scenes[index].Value(); }
			finally { building = false; }
			foreach (var root in roots.ToList()) Wake(root, false);
			FlushDestroys();
		}

		internal static IEnumerable<GameObject> Tree(GameObject go) {
			yield return go;
			foreach (var child in go.transform.children.ToArray())
				foreach (var descendant in Tree(child.gameObject)) yield return descendant;
		}

		/// <summary>The active scene objects, parents before children.</summary>
		public static List<GameObject> Active() {
			return roots.ToArray().SelectMany(Tree).Where(go => go.activeInHierarchy).ToList();
		}

		static List<MonoBehaviour> Behaviours() {
			return Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		static void RunStarts() {
			foreach (var behaviour in Behaviours()) {
				if (behaviour.started || !behaviour.awoken || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy) continue;
				behaviour.started = true;
				if (Send(behaviour, "Start") is IEnumerator routine) behaviour.StartCoroutine(routine);
			}
		}

		static void Broadcast(string message) {
			foreach (var behaviour in Behaviours())
				if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy) Send(behaviour, message);
		}

		/// <summary>Calls a message method, public or private, declared on the type or a base class.</summary>
		internal static object Send(MonoBehaviour target, string message, params object[] args) {
			var key = new KeyValuePair<Type, string>(target.GetType(), message);
			if (!methods.TryGetValue(key, out var method)) {
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (var type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
					method = type.GetMethods(flags).FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			if (method == null || !target.alive) return null;
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}

		static void SendAll(GameObject go, string message, object arg) {
			foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message, arg);
		}

		/// <summary>Awake and OnEnable for a component added to an active object.</summary>
		internal static void Wake(MonoBehaviour behaviour) {
			if (building || behaviour.awoken || !behaviour.gameObject.activeInHierarchy) return;
			behaviour.awoken = true;
			Send(behaviour, "Awake");
			if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Send(behaviour, "OnEnable");
		}

		/// <summary>Awake for the components of an active hierarchy that have none yet, and OnEnable.</summary>
		static void Wake(GameObject root, bool enableAwoken) {
			foreach (var go in Tree(root).ToList())
				foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList()) {
					if (!go.activeInHierarchy) break;
					if (!behaviour.awoken) Wake(behaviour);
					else if (enableAwoken && behaviour.enabled) Send(behaviour, "OnEnable");
				}
		}

		internal static void ActiveChanged(GameObject go, bool wasActive) {
			if (building || go.activeInHierarchy == wasActive) return;
			if (wasActive) StopInactive();
			else Wake(go, true);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var co = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy) {
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co) {
			bool more = false;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); }
			if (!more) {
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			co.wait = co.routine.Current;
			co.frame = frame;
			if (co.wait is WaitForSeconds seconds) co.until = Time.time + seconds.seconds;
		}

		static bool Due(Coroutine co) {
			if (co.wait is Coroutine inner) return inner.done;
			if (frame <= co.frame) return false;
			return !(co.wait is WaitForSeconds) || Time.time >= co.until - 0.0001f;
		}

		/// <summary>A coroutine ends with its object's deactivation or destruction.</summary>
		static void StopInactive() {
			foreach (var co in coroutines.Where(c => !c.owner.alive || !c.owner.gameObject.activeInHierarchy).ToList()) {
				co.done = true;
				coroutines.Remove(co);
			}
		}

		internal static void Destroy(Object obj) {
			if ((object)obj != null && !pendingDestroys.Contains(obj)) pendingDestroys.Add(obj);
		}

		static void FlushDestroys() {
			while (pendingDestroys.Count > 0) {
				var list = pendingDestroys.ToList();
				pendingDestroys.Clear();
				foreach (var obj in list) {
					if (obj is GameObject go) DestroyNow(go);
					else if (obj is Component component && component.alive) {
						if (component is MonoBehaviour behaviour && behaviour.awoken) Send(behaviour, "OnDestroy");
						component.destroyed = true;
						component.gameObject.components.Remove(component);
					}
				}
			}
		}

		static void DestroyNow(GameObject go) {
			if (go.destroyed) return;
			var tree = Tree(go).ToList();
			go.transform.Attach(null);
			roots.Remove(go);
			foreach (var behaviour in tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (behaviour.awoken) Send(behaviour, "OnDestroy");
			foreach (var g in tree) g.destroyed = true;
			StopInactive();
		}

		/// <summary>Clones a whole hierarchy with its components' fields; references inside it point at the clones.</summary>
		internal static GameObject Clone(GameObject original) {
			var map = new Dictionary<Object, Object>();
			var clone = CloneTree(original, null, map);
			clone.name = original.name + "(Clone)";
			foreach (var pair in map) {
				if (pair.Key is Transform || !(pair.Key is Component)) continue;
				for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!field.IsDefined(typeof(NonSerializedAttribute))) field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
			}
			if (clone.activeInHierarchy && !building) Wake(clone, false);
			return clone;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(original.name) { tag = original.tag };
			go.transform.Attach(parent);
			go.SetActive(original.activeSelf);
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			map[original] = go;
			map[original.transform] = go.transform;
			foreach (var component in original.components.Where(c => !(c is Transform)))
				map[component] = go.AddComponent(component.GetType(), false);
			foreach (var child in original.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object obj) return map.TryGetValue(obj, out var clone) ? clone : obj;
			if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0])) {
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		/// <summary>Moves the rigidbodies, then sends OnCollisionEnter to both sides of each box that starts to overlap.</summary>
		static void Physics() {
			// Bodies only move by their velocity. There is no gravity and no collision response,
			// and only OnCollisionEnter is sent, never OnCollisionStay or OnCollisionExit, all of
			// which Unity's physics provides.
			var active = Active();
			foreach (var body in active.SelectMany(go => go.components.OfType<Rigidbody>()))
				body.transform.position += body.velocity * StepTime;
			var colliders = active.SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			var enters = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++) {
				var moving = colliders[i];
				if (moving.GetComponent<Rigidbody>() == null) continue;
				for (int j = 0; j < colliders.Count; j++) {
					var other = colliders[j];
					if (other.gameObject == moving.gameObject || (j < i && other.GetComponent<Rigidbody>() != null) || !moving.Overlaps(other)) continue;
					var pair = new KeyValuePair<Collider, Collider>(moving, other);
					now.Add(pair);
					if (!touching.Contains(pair)) enters.Add(pair);
				}
			}
			touching = now;
			foreach (var pair in enters.Where(pair => pair.Key.alive && pair.Value.alive)) {
				SendAll(pair.Key.gameObject, "OnCollisionEnter", new Collision(pair.Value.gameObject));
				SendAll(pair.Value.gameObject, "OnCollisionEnter", new Collision(pair.Key.gameObject));
			}
		}
	}
}
