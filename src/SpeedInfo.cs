/*
 * Shows speed as a whole number, truncated: 12.9 shows 12.
 */
using UnityEngine;
using UnityEngine.UI;
public class SpeedInfo : MonoBehaviour {
	public Text speedText;

	public void SetSpeed (float speed) {
		speedText.text = string.Empty + (int)speed;
	}
}
