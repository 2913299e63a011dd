/*
 * Lights the truck's rear indicator lamps from the cross-platform input axes on every physics
 * step, and mirrors each lamp onto the TruckUi dashboard icons. Braking, with Vertical below -0.1,
 * takes priority over steering and lights both lamps. Otherwise Horizontal beyond ±0.1 lights only
 * the matching side. SetRightBreakLight and SetLeftBreakLight share nowLightState and each reads
 * the other lamp, so the recorded state depends on the order of calls.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class CarMachineCtrl : MonoBehaviour {
	[Header("外部设备:")]
	public GameObject leftBackLight;
	public GameObject rightBackLight;
	public GameObject nearLight;
	public GameObject farLight;
	[Header("声音:")]
	public AudioClip flashSoundClip;
	public AudioClip breakSoundClip;
	int backFlashType = 0;

	bool backLightIsOn;
	bool swperOn = false;

	public TruckUi ui;

	int carLightState;

	public float speedRate = 1.5f;
	float nowWheelAngle;
	
	public float EngineRPMs = -0.016f;
	public float EngineRPMs_2 = -1.375f;
	public float SpeedRPMs = -1.17857f;

	bool canBreak;

	AudioSource flashAudio;
	AudioSource breakAudio;

	public BreakLightState nowLightState;
	public enum BreakLightState
	{
		none,rightopen,leftopen,twoopen
	}


	// 开始是初始化设备
	void Start () {
		InitData();
	}
	
	public void InitData() {
		// Volume is forced to 0 right after creation, so this source stays silent until something
		// raises it.
		flashAudio = RCCCreateAudioSource.NewAudioSource(this.gameObject, "flashSound", 20f, 100f, 0.0f, flashSoundClip, true, true, false);	
		flashAudio.volume = 0;
		breakAudio = RCCCreateAudioSource.NewAudioSource(this.gameObject, "breakSound", 20f, 100f, 1f, breakSoundClip, false, false, false);
	}

	// 每一帧判断刹车
	void FixedUpdate () {
		AutoJudageLeftRightLight();
	}

	void AutoJudageLeftRightLight() {
		float horizontal = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
		float vertical = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
		// The brake test runs first, so pulling back while steering still lights both lamps.
		// Example: Vertical -0.5 with Horizontal 0.8 takes this branch, not the right-turn one.
		// Both axes inside ±0.1 reach the last branch and switch both lamps off.
		if (vertical<-0.1f) {
			SetLeftBreakLight(true);
			SetRightBreakLight(true);
			ui.leftLightUI.enabled=true;
			ui.RightLightUI.enabled=true;
		} else if (horizontal>0.1f) {
				SetRightBreakLight (true);
				ui.RightLightUI.enabled = true;
				SetLeftBreakLight (false);
				ui.leftLightUI.enabled = false;
			
		} else if (horizontal<-0.1f) {
			SetLeftBreakLight(true);
			SetRightBreakLight(false);
			ui.leftLightUI.enabled = true;
			ui.RightLightUI.enabled = false;
		} else {
			SetRightBreakLight (false);
			SetLeftBreakLight (false);
			ui.RightLightUI.enabled = false;
			ui.leftLightUI.enabled = false;
		}
	}
	void Update () {

	}

	void OnEngineStart() {
	}


	void OnTrumpet() {
		MasterAudio.PlaySound("TruckSiren");
	}
	
	void OpenNearLight (bool bol) {
		// activeInHierarchy is false while a parent is inactive, so in that case SetActive is
		// still called even if the lamp's own flag already matches.
		if (bol == nearLight.activeInHierarchy) {
			return;
		}
		nearLight.SetActive(bol);
	}

	void OpenFarLight (bool bol) {
		if (bol == farLight.activeInHierarchy) {
			return;
		}
		farLight.SetActive(bol);
	}

	/// <summary>
	/// Returns early when the light is already in the asked state, so nowLightState changes only on
	/// a real toggle. Turning a light off leaves leftopen or none.
	/// </summary>
	void SetRightBreakLight(bool bol) {
		if (bol==rightBackLight.activeInHierarchy) {
			return;
		}
		rightBackLight.SetActive (bol);
		if (!bol) {
			nowLightState = leftBackLight.activeInHierarchy ? BreakLightState.leftopen : BreakLightState.none;
		} else if (nowLightState != BreakLightState.leftopen) {
			nowLightState = BreakLightState.rightopen;
		}else
		{
			nowLightState = BreakLightState.twoopen;
		}
	}

	/// <summary>
	/// Mirrors SetRightBreakLight. If the right side was last recorded, switching on makes the
	/// state twoopen.
	/// </summary>
	void SetLeftBreakLight(bool bol) {
		if (bol==leftBackLight.activeInHierarchy) {
			return;
		}
		leftBackLight.SetActive (bol);
		if (!bol) {
			nowLightState = rightBackLight.activeInHierarchy ? BreakLightState.rightopen : BreakLightState.none;
		} else if (nowLightState != BreakLightState.rightopen) {
			nowLightState = BreakLightState.leftopen;
		} else {
			nowLightState = BreakLightState.twoopen;
		}

	}

	//碰撞
	void OnCollisionEnter(UnityEngine.Collision collision) {
		// With no contact points, or a relative speed under 5, nothing happens. Example: a 3 m/s
		// bump is ignored and an 8 m/s hit logs.
		if (collision.contacts.Length < 1) {
			return;
		}
		if (collision.relativeVelocity.magnitude < 5) {
			return;		
		}
		Debug.Log("Shake");
		if (CarParkGameRule.singleton) {
		}
	}
	void CreateShakeEffect() {
		
	}

}
