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

	void Update () {
		time += Time.deltaTime;
	}
}
