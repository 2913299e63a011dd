// Replacement for the standard assets' cross-platform input: named axes that touch buttons set.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static float GetAxis (string name) { float v; axes.TryGetValue (name, out v); return v; }
		public static void SetAxis (string name, float value) { axes [name] = value; }
	}

	/// <summary>A press sets its axis to axisValue; a release sets it back to 0.</summary>
	public class AxisTouchButton : MonoBehaviour {
		public string axisName = "Horizontal";
		public float axisValue = 1f;
		public void OnPointerDown () { CrossPlatformInputManager.SetAxis (axisName, axisValue); }
		public void OnPointerUp () { CrossPlatformInputManager.SetAxis (axisName, 0f); }
		public void ForceRelease () { OnPointerUp (); }
	}
}
