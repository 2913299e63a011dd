using UnityEngine;
public class CtrlChoose : MonoBehaviour {
	/// <summary>
	/// The sets of driving controls; PlayerPrefs "CtrlChoose" names the one shown.
	/// </summary>
	public GameObject[] ctrls;

	public void Freash () {
		int choose = PlayerPrefs.GetInt ("CtrlChoose", 0);
		for (int i = 0; i < ctrls.Length; i++) {
			ctrls [i].SetActive (i == choose);
		}
	}
}
