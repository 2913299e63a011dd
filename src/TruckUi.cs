/*
 * Holds the dashboard references; CarMachineCtrl switches its two light icons on and off.
 */
using UnityEngine;
using UnityEngine.UI;
public class TruckUi : MonoBehaviour {
	public Vector2 RotationLimit;
	public RectTransform speedArrow, engineArrow;
	public Image leftLightUI,RightLightUI,NearLightUI;

	public Text speedText;
}
