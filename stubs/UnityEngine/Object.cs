// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour):
// no renderer and no physics solver; EngineLoop runs the frames that the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// The engine's rule: a destroyed object compares equal to null and is false.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return !a || !b ? !a && !b : ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>Removed at the end of the frame, or once t seconds have passed.</summary>
		public static void Destroy (Object obj, float t = 0f) {
			if (obj) EngineLoop.destroys.Add (new EngineLoop.Timer { target = obj, due = Time.time + t });
		}

		public static Object Instantiate (Object original) {
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Clone (go, null);
			copy.name = go.name + "(Clone)";
			if (copy.activeInHierarchy) EngineLoop.Activate (copy);
			return original is GameObject ? (Object)copy : copy.GetComponent (original.GetType ());
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Awake and OnEnable run inside this call, before the pose is set; in Unity they
			// already see it.
			Object o = Instantiate (original);
			Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}

		static GameObject Clone (GameObject go, Transform parent) {
			GameObject copy = new GameObject (go.name);
			copy.tag = go.tag;
			copy.SetActive (go.activeSelf);
			copy.transform.SetParent (parent, false);
			copy.transform.localPosition = go.transform.localPosition;
			copy.transform.localRotation = go.transform.localRotation;
			copy.transform.localScale = go.transform.localScale;
			foreach (Component c in go.components.Skip (1)) {
				// A shallow copy: fields pointing into the original's hierarchy still point there
				// and collections are shared, whereas Unity points them at the clone.
				Component cc = (Component)c.MemberwiseClone ();
				MonoBehaviour b = cc as MonoBehaviour;
				if (b != null) b.awoken = b.started = false;
				copy.Attach (cc);
			}
			foreach (Transform child in go.transform.children.ToArray ())
				Clone (child.gameObject, copy.transform);
			return copy;
		}

		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject go in EngineLoop.objects.ToArray ())
				if (go.activeInHierarchy) {
					T c = go.GetComponent<T> ();
					if (c != null) return c;
				}
			return null;
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// Marks the root even for a child; Unity only keeps root objects and warns otherwise.
			go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";

		public GameObject () : this ("New Game Object") {}

		public GameObject (string name, params Type[] components) {
			this.name = name;
			Attach (new Transform ());
			EngineLoop.objects.Add (this);
			foreach (Type t in components) AddComponent (t);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		internal void Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
		}

		public Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (r.type) == null) AddComponent (r.type);
			if (type == typeof (RectTransform)) return ToRectTransform ();
			Component c = (Component)Activator.CreateInstance (type, true);
			Attach (c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && activeInHierarchy && !SceneManagement.SceneManager.loading) b.Wake ();
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		// UI objects carry a RectTransform in place of their Transform.
		RectTransform ToRectTransform () {
			Transform old = transform;
			RectTransform rt = old as RectTransform;
			if (rt != null) return rt;
			rt = new RectTransform { localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
			rt.gameObject = this;
			components [0] = rt;
			rt.children = old.children;
			foreach (Transform child in rt.children) child.parentTransform = rt;
			if (old.parent != null) old.parent.children [old.parent.children.IndexOf (old)] = rt;
			rt.parentTransform = old.parent;
			old.destroyed = true;
			return rt;
		}

		public Component GetComponent (Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType (c) && c) return c;
			return null;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }

		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		/// <summary>Components of this object and its active children.</summary>
		public T[] GetComponentsInChildren<T> () {
			List<T> found = new List<T> (GetComponents<T> ());
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf) found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
			return found.ToArray ();
		}

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			// No OnDisable on deactivation here, unlike Unity.
			if (!was && activeInHierarchy) EngineLoop.Activate (this);
		}

		public static GameObject Find (string name) {
			return EngineLoop.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>Calls the method by name, public or not, on every behaviour of an active object.</summary>
		public void SendMessage (string methodName, object value = null) {
			if (!activeInHierarchy) return;
			// An unreceived message is dropped silently; Unity's default logs an error.
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ()) EngineLoop.Call (b, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				bool was = on;
				on = value;
				MonoBehaviour b = this as MonoBehaviour;
				// No OnDisable when disabling here, unlike Unity.
				if (!was && value && b != null && b.awoken && gameObject.activeInHierarchy) EngineLoop.Call (b, "OnEnable", null);
			}
		}
		public bool isActiveAndEnabled { get { return this && on && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal void Wake () {
			if (!awoken) {
				awoken = true;
				EngineLoop.Call (this, "Awake", null);
			}
			if (enabled) EngineLoop.Call (this, "OnEnable", null);
		}

		public void Invoke (string methodName, float time) {
			EngineLoop.invokes.Add (new EngineLoop.Timer { target = this, method = methodName, due = Time.time + time });
		}

		/// <summary>Runs to the first yield now; then after each frame's Update (yield null, WaitForSeconds).</summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			// Starts even on an inactive object, which Unity refuses.
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (c.Step ()) EngineLoop.coroutines.Add (c);
			return c;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;

		internal bool Step () {
			frame = Time.frameCount;
			if (!routine.MoveNext ()) return false;
			WaitForSeconds w = routine.Current as WaitForSeconds;
			// Any other yield, a nested Coroutine too, resumes next frame; Unity waits for a
			// yielded coroutine to end.
			resumeAt = w == null ? 0f : Time.time + w.seconds;
			return true;
		}
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute (string header) {} }
	[AttributeUsage (AttributeTargets.Field)] public class HideInInspector : Attribute {}
	[AttributeUsage (AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu (string itemName) {} }
	[AttributeUsage (AttributeTargets.Class)] public class ExecuteInEditMode : Attribute {}
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		internal Type type;
		public RequireComponent (Type requiredComponent) { type = requiredComponent; }
	}
}
