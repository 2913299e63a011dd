/*
 * Holds only the chosen flag that SetChoosed writes.
 */
using UnityEngine;
public class ThreeStateButton : MonoBehaviour {
	public bool choosed;

	public void SetChoosed (bool isChoosed) {
		choosed = isChoosed;
	}
}
