// Stand-in for the engine's UI (UnityEngine.UI) and events (UnityEngine.Events): they keep their
// values and raise their events; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events {
	/// <summary>
	/// Events and controls here only keep values and listeners. Slider clamps to a fixed 0 to 1,
	/// where Unity uses minValue and maxValue.
	/// </summary>
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);
	public delegate void UnityAction<T0, T1> (T0 arg0, T1 arg1);

	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction> ();
		public void AddListener (UnityAction call) { calls.Add (call); }
		public void Invoke () { foreach (UnityAction c in calls.ToArray ()) c (); }
	}

	public class UnityEvent<T0> {
		List<UnityAction<T0>> calls = new List<UnityAction<T0>> ();
		public void AddListener (UnityAction<T0> call) { calls.Add (call); }
		public void Invoke (T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray ()) c (arg0); }
	}
}

namespace UnityEngine.UI {
	[RequireComponent (typeof (RectTransform))]
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
		/// <summary>
		/// Unity clamps fillAmount to 0 to 1; here any value is kept.
		/// </summary>
		public float fillAmount = 1f;
	}

	public class Button : MonoBehaviour {
		public class ButtonClickedEvent : Events.UnityEvent {}
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public class Toggle : MonoBehaviour {
		public class ToggleEvent : Events.UnityEvent<bool> {}
		public ToggleEvent onValueChanged = new ToggleEvent ();
		bool on = true;
		/// <summary>onValueChanged is raised when it changes.</summary>
		public bool isOn {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				onValueChanged.Invoke (value);
			}
		}
	}

	public class Slider : MonoBehaviour {
		float v;
		public float value { get { return v; } set { v = Mathf.Clamp01 (value); } }
	}
}
