/*
 * A single level button: SetLock or SetUnLock draws its state, and a click sets the user's level
 * and loads the in-game scene only when it is unlocked.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.UI;
public class _LevelIcon : MonoBehaviour {
	public Text levelText;
	public Image lockimage;

	public Image[] stars;
	public int level;
	public int starCount;
	public  bool islock;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void SetLock(){
		islock = true;
		lockimage.gameObject.SetActive (true);
	}
	public void SetUnLock(){
		islock = false;
		lockimage.gameObject.SetActive (false);
		levelText.text = "" + level;
		for (int i = 0; i < stars.Length; i++) {
			// Stars fill from the left, so a starCount of 2 out of 3 enables the first two.
			if (i < starCount) {
				stars [i].enabled = true;
			} else {
				stars [i].enabled = false;
			}
		}
	}
	public void OnClick(){
		MasterAudio.PlaySound ("Menu_Click01");
		if (!islock) {
			Main.Sington ().GetUserData ().nowlevel = level;
			Loading.LoadScene ("ingame", "Loading");
		}
	}
}
