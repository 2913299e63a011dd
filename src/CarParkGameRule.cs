using UnityEngine;
public class CarParkGameRule : MonoBehaviour {
	public static CarParkGameRule singleton;
	public RMCRealisticMotorcycleController userCar;
	/// <summary>
	/// Seconds of the level so far.
	/// </summary>
	public float time;

	void Awake () {
		singleton = this;
	}

	void Start () {
		NotificationCenter.DefaultCenter.AddObserver (this, "BusPeopleGoInOver");
	}

	/// <summary>The last passenger is in: the level is won.</summary>
	void BusPeopleGoInOver (NotificationCenter.Notification note) {
		FindObjectOfType<CarParkUICtrl> ().OpenWin ();
	}

	void Update () {
		time += Time.deltaTime;
	}
}
