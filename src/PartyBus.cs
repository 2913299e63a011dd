using UnityEngine;
public class PartyBus : MonoBehaviour {
	/// <summary>
	/// The body joined to the bus, such as a trailer.
	/// </summary>
	public GameObject nowConnetBody;
}
