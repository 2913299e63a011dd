/*
 * Push loads the prefab at Widgets/ plus the enum name from Resources, instantiates it, and names
 * the copy after the enum. For example, popShopInMenu loads Widgets/popShopInMenu.
 */
using UnityEngine;

namespace eeGames.Widget {
	public enum WidgetName {
		DailyPanel_W,
		popShopInMenu
	}

	/// <summary>
	/// Shows a panel from Resources/Widgets.
	/// </summary>
	public class WidgetManager {
		public static readonly WidgetManager Instance = new WidgetManager ();

		public void Push (WidgetName name, bool flag, bool flag2 = true) {
			GameObject widget = (GameObject)Object.Instantiate (Resources.Load ("Widgets/" + name));
			widget.name = name.ToString ();
			Debug.Log ("Widget: " + name);
		}
	}
}
