/*
 * Plays the ingame, garage and level select scenes through GameTest's frame loop. It covers pause
 * and the level clock, parking at the stop, the driving speed, collisions with their sounds,
 * sparks and dents, HUD text, rewards, the timed offer read from PlayerPrefs, and the brake and
 * turn lights. Helpers run an extra step and then fetch components by object name.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class InGameTests : GameTest {
	static CarParkUICtrl InGame () {
		Load ("ingame");
		Run (Program.Step);
		return Get<CarParkUICtrl> ("UI");
	}

	static RewardResponseNew Reward () {
		InGame ().OpenWin ();
		Run (Program.Step);
		return Get<RewardResponseNew> ("Reward");
	}

	/// <summary>
	/// Seconds from DateTime.MinValue as text, the form these tests write to the offer's
	/// PlayerPrefs keys.
	/// </summary>
	static string Clock (DateTime at) { return (at - DateTime.MinValue).TotalSeconds.ToString (); }

	/// <summary>
	/// One contact at the given point with a normal along -z, and the given velocity as the
	/// relative velocity.
	/// </summary>
	static Collision Hit (Vector3 point, Vector3 velocity) {
		return new Collision { contacts = new [] { new ContactPoint { point = point, normal = new Vector3 (0, 0, -1) } }, relativeVelocity = velocity };
	}

	[Fact]
	public void PauseClosesOneSecondLaterWhilePausedButNotOverAQuickReopen () {
		CarParkUICtrl ui = InGame ();
		ui.OpenPause ();
		Run (0.4f);
		Assert.Equal (1f, Scale ("Pause"));
		ui.ClosePause ();
		// The close waits: the pause still shows at 0.9 s and is gone by 1.1 s.
		Run (0.9f);
		Assert.True (ui.pause.activeSelf);
		Run (0.2f);
		Assert.False (ui.pause.activeSelf);
		ui.OpenPause ();
		ui.ClosePause ();
		// After a reopen 0.5 s after a close, the pause is still full size 1.5 s after that close.
		Run (0.5f);
		ui.OpenPause ();
		Run (1f);
		Assert.Equal (1f, Scale ("Pause"));
	}

	[Fact]
	public void ThePauseStopsTheLevelClockUntilItCloses () {
		CarParkUICtrl ui = InGame ();
		float time = ui.gameRule.time;
		Program.Command ("UI.OpenPause");
		Run (2f);
		// The clock holds for the 2 s open, then gains the 1 s after closing, to 3 decimals.
		Assert.Equal (time, ui.gameRule.time);
		Program.Command ("UI.ClosePause");
		Run (1f);
		Assert.Equal (time + 1f, ui.gameRule.time, 3);
	}

	[Fact]
	public void ParkingOnTheStopSendsThePassengersOffAndTheLastOneInOpensTheWin () {
		CarParkUICtrl ui = InGame ();
		DancePeople first = Get<BusParkMission> ("Mission").list [0];
		Program.Command ("Stop.OnTriggerEnter Bus");
		// The first passenger walks 1.1 s after parking; the win opens only within 15 s more, once
		// no DancePeople is left.
		Run (1.1f);
		Assert.True (first.walkToTarget);
		Assert.False (ui.win.activeSelf);
		Run (15f);
		Assert.True (ui.win.activeSelf);
		Assert.Null (Find<DancePeople> ());
	}

	[Fact]
	public void TheGasAxisSpeedsTheBusUpUntilTheStopTakesItsControl () {
		RMCRealisticMotorcycleController bus = InGame ().gameRule.userCar;
		Program.Command ("Gas.OnPointerDown");
		Run (0.5f);
		float speed = bus.Speed;
		Run (0.5f);
		// Over 1 km/h at 0.5 s and at least 1 km/h faster at 1 s, so the bus keeps speeding up.
		Assert.InRange (speed, 1f, bus.Speed - 1f);
		Program.Command ("Stop.OnTriggerEnter Bus");
		Run (2f);
		Assert.Equal (0f, bus.Speed);
	}

	[Fact]
	public void ACollisionCommandReachesEachBehaviourOfTheBus () {
		InGame ();
		// One command logs both the shake and the impact sound, so it reaches more than one
		// behaviour on the bus.
		string log = Log (() => Program.Command ("Bus.OnCollisionEnter AICar"));
		Assert.Contains ("Shake", log);
		Assert.Contains ("Sound: DefaultCarImpact", log);
	}

	[Fact]
	public void WinShowsItsBonusesAndFailOpensOnlyOnce () {
		CarParkUICtrl ui = InGame ();
		ui.OpenWin ();
		ui.OpenFail ();
		ui.SetWinInfo (30, 20, "3 stars", "01:00");
		Run (0.4f);
		Assert.Equal (1f, Scale ("win"));
		Assert.Equal (1f, Scale ("Fail"));
		// The total is 30 + 20 = 50, and the money kept for the game is the second figure, 20.
		Assert.Equal (new [] { "30", "20", "50", "3 stars", "01:00" }, new [] { ui.starBonue, ui.timeBonus, ui.totalBonus, ui.starInfo, ui.timeInfo }.Select (t => t.text));
		Assert.Equal (20, ui.nowGameGetMoney);
		ui.fail.SetActive (false);
		// Once hidden by hand, the fail panel stays hidden on a second OpenFail.
		ui.OpenFail ();
		Assert.False (ui.fail.activeSelf);
	}

	[Fact]
	public void TheHudShowsTheClockTheStarTimeAndTheSpeedInKmh () {
		CarParkUICtrl ui = InGame ();
		ui.gameRule.time = 61.5f;
		Get<Rigidbody> ("Bus").velocity = new Vector3 (0, 0, 10);
		ui.FreashStarTime (125.7f);
		Run (Program.Step);
		// 61.5 s shows as 01:01 and 125.7 s as 02:05, in whole seconds; 10 m/s times 3.6 is 36
		// km/h.
		Assert.Equal ("01:01", ui.gameTimeText.text);
		Assert.Equal ("02:05", ui.starTimeText.text);
		Assert.Equal ("36", ui.speedInfo.speedText.text);
	}

	[Fact]
	public void AnInfoShowsAndHidesAfterPointEightSecondsEvenWhilePaused () {
		CarParkUICtrl ui = InGame ();
		// Even at timeScale 0 the info shows by 0.7 s and hides by 1.3 s.
		Time.timeScale = 0f;
		GameObject.Find ("ShowInfo").transform.localScale = Vector3.zero;
		ui.ShowInfo ("Too fast");
		Run (0.7f);
		Assert.Equal (1f, Scale ("ShowInfo"));
		Assert.Equal ("Too fast", ui.infoText.text);
		Assert.Equal ("Too fast", ui.failHint.text);
		Run (0.6f);
		Assert.Equal (0f, Scale ("ShowInfo"));
	}

	[Fact]
	public void SkipSwapsWithTheControlsAndHidingTheControlRootReleasesHeldButtons () {
		CarParkUICtrl ui = InGame ();
		ui.SetSkipButtonState (true);
		Assert.True (ui.skipButton.gameObject.activeSelf);
		Assert.Equal (0f, ui.controlButtonsRoot.localScale.x);
		ui.SetSkipButtonState (false);
		Assert.False (ui.skipButton.gameObject.activeSelf);
		Assert.Equal (1f, ui.controlButtonsRoot.localScale.x);
		Get<AxisTouchButton> ("Gas").OnPointerDown ();
		Get<AxisTouchButton> ("Left").OnPointerDown ();
		// Hiding the root while Gas and Left are held sets both axes back to 0.
		ui.ToggleControlRoot (false);
		Assert.False (ui._ctrlChoose.gameObject.activeSelf);
		Assert.Equal (0f, CrossPlatformInputManager.GetAxis ("Vertical"));
		Assert.Equal (0f, CrossPlatformInputManager.GetAxis ("Horizontal"));
	}

	[Fact]
	public void ARewardPaysAtOnceWithASoundAndAMultiRewardPaysOnlyItsMultiple () {
		RewardResponseNew reward = Reward ();
		int money = User.money;
		Assert.Contains ("Sound: Buy", Log (() => reward.onReward (100)));
		Assert.Equal (money + 100, User.money);
		Assert.Equal ("100", reward.targetText.text);
		reward.isNormalReward = false;
		// A multi reward of 100 with multiple 5 pays only 5, so money ends 100 + 5 = 105 over the
		// start and the text stays 100.
		reward.multiPle = 5;
		reward.onReward (100);
		Assert.Equal (money + 105, User.money);
		Assert.Equal ("100", reward.targetText.text);
	}

	[Fact]
	public void AnAnimatedRewardCountsItsTextUpAndPaysAfterOneSecond () {
		RewardResponseNew reward = Reward ();
		int money = User.money;
		reward.isNeedAnimate = true;
		// Animated, nothing is paid or heard for 0.9 s while the text counts between 1 and 99; the
		// pay and sound come by 1.1 s, and the text reaches 100 by 1.7 s.
		Assert.DoesNotContain ("Sound: Buy", Log (() => { reward.onReward (100); Run (0.9f); }));
		Assert.Equal (money, User.money);
		Assert.InRange (int.Parse (reward.targetText.text), 1, 99);
		Assert.Contains ("Sound: Buy", Log (() => Run (0.2f)));
		Assert.Equal (money + 100, User.money);
		Run (0.6f);
		Assert.Equal ("100", reward.targetText.text);
	}

	[Fact]
	public void ACoinPackPaysOnlyWhenPaidAndThenClosesTheOffer () {
		Load ("Garage");
		Run (Program.Step);
		SpecialOfferTime offer = Get<SpecialOfferTime> ("SpecialOfferTime");
		// Both texts are accepted, since the hour may drop a second across the load.
		Assert.Matches ("^(59:59|01:00:00)$", offer.remainShowTime.text);
		offer.OnShow ();
		int money = User.money;
		// Unpaid, the buy adds nothing and the panel stays; once paid it adds 500 and closes.
		Get<SpecialOffer> ("SpecialOffer").ClickBuy ();
		Run (0.4f);
		Assert.Equal (money, User.money);
		Assert.Equal (1f, Scale ("SpecialPanel"));
		SDKManager.Instance ().answerPaid = true;
		Get<SpecialOffer> ("SpecialOffer").ClickBuy ();
		Run (0.4f);
		Assert.Equal (money + 500, User.money);
		Assert.Equal (0f, Scale ("SpecialPanel"));
		// The offer button's buy, still paid, adds 2000 more with the buy sound.
		Assert.Contains ("Sound: Buy", Log (() => Get<SpecialOfferButton> ("SpecialOfferButton").ClickBuy ()));
		Assert.Equal (money + 2500, User.money);
	}

	[Fact]
	public void AWaitEndedJustBeforeNewYearShowsTheOfferUntilItsShowTimeEnds () {
		PlayerPrefs.SetInt ("fristStart_SpecialOffer", 1);
		// One second before 1 January of this year puts the stored clock in the previous year.
		PlayerPrefs.SetString ("lastRemainTime", Clock (new DateTime (DateTime.Now.Year, 1, 1).AddSeconds (-1)));
		Load ("Garage");
		Run (2 * Program.Step);
		SpecialOfferTime offer = Get<SpecialOfferTime> ("SpecialOfferTime");
		Assert.Equal (1, PlayerPrefs.GetInt ("SpecialOfferShowFlag"));
		Assert.Equal (1f, Scale ("SpecialOfferTime"));
		Assert.Matches ("^(29:59|30:00)$", offer.remainTime.text);
		// A futureTime_30min already one second past ends the show within two steps, and
		// remainShowTime goes back to 1:30:00.
		PlayerPrefs.SetString ("futureTime_30min", Clock (DateTime.Now.AddSeconds (-1)));
		Run (2 * Program.Step);
		Assert.Equal (0, PlayerPrefs.GetInt ("SpecialOfferShowFlag"));
		Assert.Equal (0f, Scale ("SpecialOfferTime"));
		Assert.Matches ("^01:(29:59|30:00)$", offer.remainShowTime.text);
	}

	[Fact]
	public void LevelIconsShowOneByOneAfterTheStartDelay () {
		Load ("SceneSelect");
		Transform[] icons = Get<SpecialTween> ("levels").uitweenObjs.Select (o => o.transform).ToArray ();
		foreach (Transform icon in icons) icon.localScale = Vector3.zero;
		Func<float[]> scales = () => icons.Select (i => i.localScale.x).ToArray ();
		Run (0.2f);
		Assert.Equal (new [] { 0f, 0f, 0f }, scales ());
		Run (0.08f);
		// The first icon grows between 0.2 s and 0.28 s and the next about 0.1 s later; all are
		// full by 0.98 s.
		Assert.True (scales () [0] > 0f && scales () [1] == 0f);
		Run (0.1f);
		Assert.True (scales () [1] > 0f && scales () [2] == 0f);
		Run (0.6f);
		Assert.Equal (new [] { 1f, 1f, 1f }, scales ());
	}

	[Fact]
	public void BrakeAndTurnLightsFollowTheAxesAndTheSoundsAreCreated () {
		InGame ();
		CarMachineCtrl bus = Get<CarMachineCtrl> ("Bus");
		// Each row is Vertical, Horizontal, then whether the left and right lights should be on.
		// Vertical -1 lights both, Horizontal 1 the right, -1 the left, and 0.05 on both axes
		// neither.
		foreach (float[] c in new [] { new [] { -1f, 1f, 1, 1 }, new [] { 0f, 1f, 0, 1 }, new [] { 0f, -1f, 1, 0 }, new [] { .05f, .05f, 0, 0 } }) {
			CrossPlatformInputManager.SetAxis ("Vertical", c [0]);
			CrossPlatformInputManager.SetAxis ("Horizontal", c [1]);
			Run (Program.Step);
			Assert.Equal (new [] { c [2] == 1, c [2] == 1, c [3] == 1, c [3] == 1 },
				new [] { bus.leftBackLight.activeSelf, bus.ui.leftLightUI.enabled, bus.rightBackLight.activeSelf, bus.ui.RightLightUI.enabled });
		}
		AudioSource flash = bus.transform.FindChild ("flashSound").GetComponent<AudioSource> ();
		// The flash sound is a child that loops and plays at volume 0.
		Assert.True (flash.loop && flash.isPlaying && flash.volume == 0f);
		Assert.NotNull (bus.transform.FindChild ("breakSound").GetComponent<AudioSource> ());
	}

	[Fact]
	public void EachHitStartsOneMoreFreeSparkAndACrashSound () {
		InGame ();
		ParticleSystem[] sparks = GameObject.Find ("BusAll Contact Particles").GetComponentsInChildren<ParticleSystem> ();
		Assert.Equal (5, sparks.Length);
		for (int hit = 1; hit <= 2; hit++) {
			Assert.Contains ("Sound: DefaultCarImpact", Log (() => GameObject.Find ("Bus").SendMessage ("OnCollisionEnter", Hit (new Vector3 (0, 0, 3), new Vector3 (0, 0, -2)))));
			Run (0.1f);
			// A ParticleSystem here plays for its duration (5 s unless set), so the first spark
			// still plays at the second check and each hit adds one.
			Assert.Equal (hit, sparks.Count (s => s.isPlaying));
		}
	}

	[Fact]
	public void AHardHitDentsTheBodyNoFurtherThanMaximumDamageAndASoftOneDoesNot () {
		InGame ();
		GameObject bus = GameObject.Find ("Bus");
		// mesh.vertices returns a copy, so before stays as it was taken.
		Vector3[] before = Get<MeshFilter> ("Body").mesh.vertices;
		// A relative velocity of (9.17, 0, -4), magnitude about 10.0, leaves the mesh unchanged.
		bus.SendMessage ("OnCollisionEnter", Hit (new Vector3 (1, 0, 2.1f), new Vector3 (9.17f, 0, -4)));
		Assert.Equal (before, Get<MeshFilter> ("Body").mesh.vertices);
		bus.SendMessage ("OnCollisionEnter", Hit (new Vector3 (1, 0, 2.1f), new Vector3 (0, 0, -100)));
		Vector3[] after = Get<MeshFilter> ("Body").mesh.vertices;
		float[] moved = before.Select ((v, i) => Vector3.Distance (v, after [i])).ToArray ();
		Assert.InRange (moved [1], 0.4f, Get<CarShakeSpark> ("Bus").maximumDamage + 1e-4f);
		// Only vertex 1 moves under the 100 m/s hit, by at least 0.4 and at most maximumDamage;
		// vertices 0, 2 and 3 stay.
		Assert.Equal (new [] { 0f, 0f, 0f }, new [] { moved [0], moved [2], moved [3] });
	}
}
