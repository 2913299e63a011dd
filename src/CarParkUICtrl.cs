/*
 * Drives the in-game HUD of a parking level. Each frame it writes the level clock from
 * gameRule.time as mm:ss and passes the player car's speed to speedInfo. It also opens and closes
 * the pause, win and fail panels through named UITween animations, shows short hint messages,
 * fills the win screen's bonus texts and hides or shows the on-screen driving controls. Pausing
 * stops the game with Time.timeScale, so every DOVirtual delayed call here passes true to keep its
 * timer running while time is stopped. ClosePause tags its delayed deactivation so that a later
 * OpenPause can cancel it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using DG.Tweening;
public class CarParkUICtrl : MonoBehaviour {

	public CarParkGameRule gameRule;
	public SpeedInfo speedInfo;
	public Text gameTimeText;
	public Text goodText;
	public Text infoText;
	public Text starTimeText;
	public GameObject pause;
	public GameObject win;
	public GameObject fail;
	public Text starBonue;
	public Text timeBonus;
	public Text totalBonus;
	public Text starInfo;
	public Text timeInfo;
	public Text failHint;
	public GameObject blackmask;
	public bool isShowFail;
	public Button skipButton;
	public float showMenuDuration = 1f;
	public float hideMenuDuration = 1f;

	public RectTransform controlButtonsRoot;

	public bool inShowingmenu;


	public CtrlChoose _ctrlChoose;

	// Use this for initialization
	void Start () 
    {
		// The black mask is destroyed half a second after the scene starts.
		Destroy (blackmask , 0.5f );
		if(_ctrlChoose) _ctrlChoose.Freash();
	}
	
	public void OpenPause()
    {

		pause.SetActive(true);
		// Freezes game time, so scaled-time motion stops until ClosePause sets the scale back to
		// 1.
		Time.timeScale = 0f;

		UITween.ShowTween("Pause");

		// Clears inShowingmenu once the show animation has had showMenuDuration seconds, counted
		// on unscaled time.
		DOVirtual.DelayedCall(showMenuDuration, delegate { inShowingmenu = false; },true);
		// Cancels a pending ClosePause deactivation, so a pause panel reopened during the hide
		// delay is not switched off while it is showing.
		DOTween.Kill("ClosePause");

	}

	public void ClosePause()
    {
		if(_ctrlChoose) _ctrlChoose.Freash();
		Time.timeScale = 1f;

		UITween.HideTween("Pause");

		// Tagged "ClosePause" so OpenPause can cancel it; the hideMenuDuration delay lets the hide
		// tween finish before the panel is switched off.
		DOVirtual.DelayedCall(hideMenuDuration, delegate { pause.SetActive(false);},true).SetId("ClosePause");
	}

	public void OpenFail()
    {
		// isShowFail lets only the first call show the fail panel; nothing in this class clears
		// it.
		if (!isShowFail) {
			fail.SetActive (true);
			UITween.ShowTween ("Fail");
			isShowFail = true;

		}
	}

	public void OpenWin()
    {
		win.SetActive(true);
		UITween.ShowTween("win");
	}

	public int nowGameGetMoney { get; set; }

	public void SetWinInfo(int starB, int timeB,string starsinfoB,string timeinfoB)
    {
		starBonue.text = string.Empty + starB;
		timeBonus.text = string.Empty + timeB;
		// Only the time bonus is kept as the money earned, while the total shown adds both; starB
		// 30 and timeB 20 display "50".
		nowGameGetMoney = timeB;
		totalBonus.text = string.Empty + (starB + timeB);
		starInfo.text = starsinfoB;
		timeInfo.text = timeinfoB;
	}

	// Update is called once per frame
	void Update ()
    {
		FreashTime();
		speedInfo.SetSpeed(gameRule.userCar.Speed);
	}

	public void ShowInfo(string info)
    {
		infoText.text = info;
		// The same hint goes to both the info text and the fail hint, and its tween is hidden
		// again after 0.8 s of unscaled time.
		failHint.text = info;
		UITween.ShowTween("ShowInfo");
		DOVirtual.DelayedCall(0.8f, delegate { UITween.HideTween("ShowInfo");}, true);
	}

	public void FreashGoodData(string info)
    {
		goodText.text = info;
	}

	public void FreashStarTime(float time)
    {
		// For 125.7 s, m = 2 and s = 5, shown as "02:05"; the fraction of a second is dropped.
		int m = (int)(time / 60f);
		int s = (int)(time - m * 60);
		starTimeText.text = m.ToString("00") + ":" + s.ToString("00");
	}

	private void FreashTime()
    {
		int m = (int)(gameRule.time / 60f);
		int s = (int)(gameRule.time - m * 60);
		gameTimeText.text = m.ToString("00")+":"+ s.ToString("00");
	}

	public void SetSkipButtonState(bool showFlag)
    {
		if(showFlag)
        {
			if(skipButton!=null) skipButton.gameObject.SetActive(true);
			SetControlShow(false);
		}else
        {
			if(skipButton!=null) skipButton.gameObject.SetActive(false);
			SetControlShow(true);
		}
	}

	public void SetControlShow(bool bol)
    {
		if (!controlButtonsRoot) 
			return;
		
		if(bol){
			controlButtonsRoot.localScale = Vector3.one;
		}else{
			// Scaling to zero hides the controls without deactivating their objects.
			controlButtonsRoot.localScale = Vector3.zero;
		}
	}

	public void ToggleControlRoot(bool flag)
    {
		if(_ctrlChoose != null)
        {
			// Pressed touch buttons are released before their parent is switched off, so no button
			// is left held after it disappears.
			if(flag == false && _ctrlChoose.gameObject.activeSelf == true)
				ForceTryRelease(); 

			_ctrlChoose.gameObject.SetActive (flag);
		}
	}

	public void ForceTryRelease()
    {
		if(_ctrlChoose != null)
        {
			AxisTouchButton[] ls = _ctrlChoose.gameObject.GetComponentsInChildren<AxisTouchButton>();

			for (int i = 0; i < ls.Length; i++) {
				ls [i].ForceRelease ();
			}	
		}
	}
}
