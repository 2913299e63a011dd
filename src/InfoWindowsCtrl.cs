/*
 * AddInfo makes a bare object whose Text shows the message and keeps it in a static list. OnYes
 * sends yesMethod to the target by SendMessage and destroys its own window. ClearInfo destroys
 * every window still alive, skipping those already gone, and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// A message window; its Yes sends yesMethod to the target.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour {
	public Text info;
	GameObject target;
	string yesMethod;

	static List<InfoWindowsCtrl> windows = new List<InfoWindowsCtrl> ();

	public static void AddInfo (GameObject target, string text, string yesMethod, bool flag, string extra = "") {
		InfoWindowsCtrl window = new GameObject ("InfoWindow").AddComponent<InfoWindowsCtrl> ();
		window.info = window.gameObject.AddComponent<Text> ();
		window.info.text = text;
		window.target = target;
		window.yesMethod = yesMethod;
		windows.Add (window);
	}

	public static void ClearInfo () {
		foreach (InfoWindowsCtrl window in windows) {
			if (window) {
				Destroy (window.gameObject);
			}
		}
		windows.Clear ();
	}

	public void OnYes () {
		target.SendMessage (yesMethod);
		Destroy (gameObject);
	}
}
