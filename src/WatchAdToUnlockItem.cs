/*
 * The last instance to wake is the one RemoveSinggleton destroys, then forgets.
 */
using UnityEngine;
public class WatchAdToUnlockItem : MonoBehaviour {
	static WatchAdToUnlockItem singleton;

	void Awake () {
		singleton = this;
	}

	public static void RemoveSinggleton () {
		if (singleton) {
			Destroy (singleton.gameObject);
		}
		singleton = null;
	}
}
