// Stand-in for the engine's player loop and services (Time, Application, PlayerPrefs, Resources,
// Debug, SceneManager). EngineLoop is not the engine's API: it is the host's part, which runs one
// frame at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class EngineLoop {
		internal class Timer {
			public Object target;
			public string method;
			public float due;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Timer> destroys = new List<Timer> ();
		internal static List<Timer> invokes = new List<Timer> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		/// <summary>Every live object, the host's view of the scene.</summary>
		public static GameObject[] Objects { get { return objects.ToArray (); } }

		/// <summary>One frame: Start, FixedUpdate, Rigidbody moves, Update, Invoke timers, coroutines,
		/// the animator IK pass, due Destroys, then a pending scene load.</summary>
		public static void Frame (float seconds) {
			Application.isPlaying = true;
			Time.frameCount++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live ())
				if (!b.started && b.isActiveAndEnabled) {
					b.started = true;
					Call (b, "Start", null);
				}
			Each ("FixedUpdate");
			foreach (GameObject go in objects.ToArray ())
				foreach (Rigidbody r in go.GetComponents<Rigidbody> ())
					if (go.activeInHierarchy) go.transform.position += r.velocity * Time.deltaTime;
			Each ("Update");
			foreach (Timer t in invokes.ToArray ())
				if (Time.time >= t.due) {
					invokes.Remove (t);
					if (t.target) Call (t.target, t.method, null);
				}
			foreach (Coroutine c in coroutines.ToArray ())
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove (c);
				else if (c.frame != Time.frameCount && Time.time >= c.resumeAt && !c.Step ()) coroutines.Remove (c);
			foreach (GameObject go in objects.ToArray ())
				if (go.GetComponent<Animator> () != null && go.activeInHierarchy)
					foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour> ()) Call (b, "OnAnimatorIK", null);
			foreach (Timer t in destroys.ToArray ())
				if (Time.time >= t.due) {
					destroys.Remove (t);
					DestroyNow (t.target);
				}
			SceneManager.LoadPending ();
		}

		static MonoBehaviour[] Live () { return objects.ToArray ().SelectMany (g => g.GetComponents<MonoBehaviour> ()).ToArray (); }

		static void Each (string method) {
			foreach (MonoBehaviour b in Live ())
				if (b.started && b.isActiveAndEnabled) Call (b, method, null);
		}

		/// <summary>Destroys every object, kept ones too, and puts the clock back: a fresh start.</summary>
		public static void Reset () {
			foreach (GameObject go in objects.ToArray ()) DestroyNow (go);
			destroys.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			Time.time = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
		}

		internal static void DestroyNow (Object o) {
			if (!o) return;
			GameObject go = o as GameObject;
			if (go == null) {
				o.destroyed = true;
				((Component)o).gameObject.components.Remove ((Component)o);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray ()) DestroyNow (child.gameObject);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			go.transform.SetParent (null, false);
			objects.Remove (go);
		}

		/// <summary>Awake and OnEnable for the behaviours of an object that is now active, and its children.</summary>
		internal static void Activate (GameObject go) {
			if (SceneManager.loading) return;
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour> ()) if (b) b.Wake ();
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.activeSelf) Activate (child.gameObject);
		}

		/// <summary>Calls a method by name, public or not, with no argument or the one given; an
		/// exception is logged, as the engine does, and the frame goes on.</summary>
		internal static void Call (object target, string name, object arg) {
			Type type = target.GetType ();
			string key = type.FullName + "." + name + (arg == null ? "" : "/" + arg.GetType ().FullName);
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == (arg == null ? 0 : 1)
							&& (arg == null || x.GetParameters () [0].ParameterType.IsInstanceOfType (arg)));
				methods [key] = m;
			}
			if (m == null) return;
			try {
				m.Invoke (target, arg == null ? null : new [] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Application {
		/// <summary>True once the loop runs.</summary>
		public static bool isPlaying { get; internal set; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();
		static T Get<T> (string key, T defaultValue) { object v; return prefs.TryGetValue (key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt (string key, int defaultValue = 0) { return Get (key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0f) { return Get (key, defaultValue); }
		public static string GetString (string key, string defaultValue = "") { return Get (key, defaultValue); }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static void SetFloat (string key, float value) { prefs [key] = value; }
		public static void SetString (string key, string value) { prefs [key] = value; }
		public static bool HasKey (string key) { return prefs.ContainsKey (key); }
		public static void DeleteAll () { prefs.Clear (); }
	}

	/// <summary>Files under Resources/ beside the program: .prefab gives a blank GameObject, .png a
	/// Sprite, any other a TextAsset; a path with no file gives null.</summary>
	public static class Resources {
		public static Object Load (string path) {
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			string file = Directory.Exists (dir) ? Directory.GetFiles (dir, Path.GetFileName (path) + ".*").FirstOrDefault () : null;
			if (file == null) return null;
			string name = Path.GetFileNameWithoutExtension (file);
			switch (Path.GetExtension (file)) {
			case ".prefab":
				GameObject prefab = new GameObject (name);
				EngineLoop.objects.Remove (prefab);
				return prefab;
			case ".png":
				return new Sprite { name = name };
			default:
				return new TextAsset (File.ReadAllText (file)) { name = name };
			}
		}

		public static T Load<T> (string path) where T : Object { return Load (path) as T; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine (message); }
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager {
		static Scene active;
		static string pending;
		internal static bool loading;

		/// <summary>Raised as the scene loads, so that the host creates its objects as the engine
		/// would from the scene file; they wake once it returns.</summary>
		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene () { return active; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene (string sceneName) { pending = sceneName; }

		internal static void LoadPending () {
			if (pending == null) return;
			active = new Scene { name = pending };
			pending = null;
			foreach (GameObject go in EngineLoop.objects.ToArray ())
				if (go.transform.parent == null && !go.kept) EngineLoop.DestroyNow (go);
			loading = true;
			try {
				if (sceneLoaded != null) sceneLoaded (active, LoadSceneMode.Single);
			} finally {
				loading = false;
			}
			foreach (GameObject go in EngineLoop.objects.ToArray ())
				if (go.transform.parent == null && go.activeSelf) EngineLoop.Activate (go);
		}
	}
}
