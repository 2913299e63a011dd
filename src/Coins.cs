/*
 * Shows the player's money, refreshed every half second from Main's user data, and opens the shop
 * scene on request.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Coins : MonoBehaviour {

	public Text text;
	private float timer =0.5f;
	// Use this for initialization
	void Start () {
	}

	void FreashCoins()
    {
		text.text = string .Empty + Main.Sington ().GetUserData ().money;
	}



	// Update is called once per frame
	void Update () {
		// Unscaled time keeps the counter updating even while Time.timeScale is 0.
		timer -= Time.unscaledDeltaTime;

		if (timer <= 0f) {
			timer = 0.5f;
			text.text = string .Empty + Main.Sington ().GetUserData ().money;
		}

	}

	public void OnShop()
    {
		ChangeScene.StartChange ("Shop", 2f);
	}
}
