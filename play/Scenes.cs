// The engine's part that the scene files would play: each scene's objects, with the game's
// components and the fields that the scene file would set. No scene files are written.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Build runs from Program's sceneLoaded hook, so each load of one of these four scene names builds
/// that scene's objects in code. Any other name builds nothing.
/// </summary>
public static class Scenes {
	public static void Build (string scene) {
		switch (scene) {
		case "Cover": Cover (); break;
		case "Garage": Garage (); break;
		case "SceneSelect": SceneSelect (); break;
		case "ingame": InGame (); break;
		}
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps the new object's identity local transform, so
	/// it sits exactly at its parent's position, rotation and scale.
	/// </summary>
	static GameObject Obj (string name, Transform parent = null) {
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.SetParent (parent, false);
		return go;
	}

	/// <summary>
	/// Each component gets its own new object, named as given, so the object's name can be used to
	/// find it.
	/// </summary>
	static T Add<T> (string name, Transform parent = null) where T : Component {
		return Obj (name, parent).AddComponent<T> ();
	}

	/// <summary>
	/// The object and its tweenName share one name, so UITween.ShowTween or HideTween with that
	/// name finds it through the list that UITween fills in Awake.
	/// </summary>
	static UITween Tween (string tweenName, Transform parent = null) {
		UITween t = Add<UITween> (tweenName, parent);
		t.tweenName = tweenName;
		return t;
	}

	/// <summary>Gives each UI field (GameObject, Transform, UnityEngine.UI) left unset a plain
	/// UI object of its type, a child named after the field.</summary>
	static T Fill<T> (T c) where T : Component {
		foreach (FieldInfo f in c.GetType ().GetFields ()) {
			System.Type t = f.FieldType;
			if (f.GetValue (c) != null || t.IsArray || t != typeof (GameObject) && !typeof (Transform).IsAssignableFrom (t) && t.Namespace != "UnityEngine.UI") continue;
			// The object is made with a RectTransform so that UI components sit on a rect, as they
			// would in a canvas.
			GameObject go = new GameObject (f.Name, typeof (RectTransform));
			go.transform.SetParent (c.transform, false);
			// A GameObject field gets the child itself. A Transform or RectTransform field reuses
			// the RectTransform the child already has. Any other type, such as a Text field, has
			// the component added.
			f.SetValue (c, t == typeof (GameObject) ? go : go.GetComponent (t) ?? go.AddComponent (t));
		}
		return c;
	}

	static void Cover () {
		Cover cover = Fill (Add<Cover> ("Cover"));
		// These two listeners join the controls that Fill made to Cover's handlers, in place of
		// the event wiring a scene file would carry.
		cover.music.onValueChanged.AddListener (cover.OnMusic);
		cover.sound.onValueChanged.AddListener (cover.OnSound);
		Add<BGMStayCtrl> ("BGM").MusicName = "Cover";
		Tween ("Cover");
		// The Setting panel starts at scale zero, while the Cover panel keeps a new object's scale
		// of one, so only Cover shows until a tween changes it.
		Tween ("Setting").SetHide ();
	}

	static ItemListCtrl List (string name, string notification, Transform parent) {
		ItemListCtrl list = Add<ItemListCtrl> (name, parent);
		// ItemBuyButton posts this name through NotificationCenter when one of the list's items is
		// chosen.
		list.notification = notification;
		return list;
	}

	static void Coins () {
		Fill (Add<Coins> ("Coins"));
	}

	static void Garage () {
		Garage garage = Add<Garage> ("Garage");
		// Main.Sington loads the game data on its first call. The car keys come back in data-file
		// order, and that order fixes the toggle indexes.
		List<string> cars = Main.Sington ().GetKeysBySchema ("Car");
		garage.toggles = new Toggle[cars.Count];
		for (int i = 0; i < cars.Count; i++) {
			Toggle toggle = garage.toggles [i] = Add<Toggle> ("Toggle" + i, garage.transform);
			// isOn is cleared before the listener is added, so no change event fires while the
			// scene is being built.
			toggle.isOn = false;
			Obj ("lock", toggle.transform);
			Add<Text> ("Label", toggle.transform).text = cars [i];
			// The for loop's i is one variable shared by every lambda, so each listener captures
			// its own copy. Without the copy, every toggle would report cars.Count, for example 3
			// with three cars.
			int index = i;
			// One toggle group: the one turned on turns the others off.
			toggle.onValueChanged.AddListener (on => {
				if (!on) return;
				// Turning the others off fires their listeners with false, and those return at
				// once, so there is no recursion.
				foreach (Toggle other in garage.toggles) if (other != toggle) other.isOn = false;
				garage.OnCarIndex (index);
			});
		}
		garage.paints = List ("Paints", "ChangeColor", garage.transform);
		garage.wheels = List ("Wheels", "ChangeWheel", garage.transform);
		garage.borads = List ("Boards", "ChangeBoard", garage.transform);
		garage.paintButton = Add<ThreeStateButton> ("PaintTab", garage.transform);
		garage.wheelButton = Add<ThreeStateButton> ("WheelTab", garage.transform);
		garage.upgradeButton = Add<ThreeStateButton> ("UpgradeTab", garage.transform);
		Fill (garage);
		// These images go at the scene root, not under Garage, and no field refers to them.
		foreach (string name in new [] { "BoardButton", "PaintButton", "WheelButton" }) Add<Image> (name);
		foreach (string name in new [] { "CarLock", "UpgradeButton", "CarBanner", "PaintBanner", "WheelBanner", "UpgradeBanner" }) Tween (name);
		// Only BoardBanner starts hidden; the other banners keep scale one.
		Tween ("BoardBanner").SetHide ();
		Coins ();
		SpecialOfferTime offer = Add<SpecialOfferTime> ("SpecialOfferTime");
		// The offer's special panel is itself a tween object named SpecialPanel. It is set before
		// Fill(offer) so that Fill leaves it alone.
		offer.special = Tween ("SpecialPanel").gameObject;
		Fill (offer);
		SpecialOffer pack = Add<SpecialOffer> ("SpecialOffer", offer.special.transform);
		// The smaller pack is keyed coins500 and grants 500 coins.
		pack.key = "coins500";
		pack.AddCoin = 500;
		SpecialOfferButton button = Add<SpecialOfferButton> ("SpecialOfferButton", offer.special.transform);
		// The button's pack is keyed coins2000 and grants 2000 coins.
		button.key = "coins2000";
		button.AddCoin = 2000;
	}

	static void SceneSelect () {
		_SceneSelect select = Add<_SceneSelect> ("SceneSelect");
		select.sceneList = new List<GameObject> ();
		// There is one filled button per SceneData key, named by that key, so sceneList follows
		// the data file's order.
		foreach (string key in Main.Sington ().GetKeysBySchema ("SceneData"))
			select.sceneList.Add (Fill (Add<_SceneButton> (key, select.transform)).gameObject);
		SpecialTween levels = Add<SpecialTween> ("levels");
		levels.timeStartDelay = 0.2f;
		levels.tweenInterval = 0.1f;
		select.levels = levels.gameObject;
		_LevelSelect levelSelect = select.levelSelect = Add<_LevelSelect> ("LevelSelect", levels.transform);
		levelSelect.levelList = new List<GameObject> ();
		// Three level icons are made, Level1 to Level3, each with three star images.
		for (int i = 1; i <= 3; i++) {
			_LevelIcon icon = Add<_LevelIcon> ("Level" + i, levelSelect.transform);
			icon.stars = new [] { Add<Image> ("Star1", icon.transform), Add<Image> ("Star2", icon.transform), Add<Image> ("Star3", icon.transform) };
			// The icon object already exists, so UITween is added to it directly. All three share
			// the name LevelIcon, so one ShowTween call reaches them all.
			icon.gameObject.AddComponent<UITween> ().tweenName = "LevelIcon";
			levelSelect.levelList.Add (Fill (icon).gameObject);
		}
		// The tweened objects are the same icons, in the same order as levelList.
		levels.uitweenObjs = levelSelect.levelList.ToArray ();
		// The four layout slots: front at full size, left and right mirrored at x = ±300 and scale
		// 0.7, and back raised 50 at half size.
		select.FrontScale = Vector3.one;
		select.LeftPosition = new Vector3 (-300, 0, 0);
		select.LeftScale = select.RightScale = Vector3.one * 0.7f;
		select.RightPosition = new Vector3 (300, 0, 0);
		select.BackPosition = new Vector3 (0, 50, 0);
		select.BackScale = Vector3.one * 0.5f;
		// buyUnlock holds the ad button and the two price groups, each with its Text, all set
		// before Fill(select).
		select.buyUnlock = Obj ("buyUnlock");
		select.WatchADsReward = Add<RewardWatchAdButton> ("WatchADsReward", select.buyUnlock.transform);
		select.coinObject = Obj ("coinObject", select.buyUnlock.transform);
		select.needCoin = Add<Text> ("needCoin", select.coinObject.transform);
		select.moneyObject = Obj ("moneyObject", select.buyUnlock.transform);
		select.needMoney = Add<Text> ("needMoney", select.moneyObject.transform);
		Fill (select);
		Tween ("UnlockBuy");
		Tween ("levelSelect");
		Coins ();
	}

	/// <summary>
	/// A press sets the named axis to value and a release sets it back to 0. For example, Left
	/// drives Horizontal to -1.
	/// </summary>
	static void Axis (string name, string axis, float value, Transform parent) {
		AxisTouchButton button = Add<AxisTouchButton> (name, parent);
		button.axisName = axis;
		button.axisValue = value;
	}

	static void InGame () {
		CarParkGameRule rule = Add<CarParkGameRule> ("GameRule");

		GameObject bus = Obj ("Bus");
		// The Player tag marks the bus as the user's vehicle for any code that looks up objects by
		// tag.
		bus.tag = "Player";
		bus.AddComponent<Rigidbody> ();
		bus.AddComponent<Collider> ();
		bus.AddComponent<PartyBus> ().nowConnetBody = Obj ("Trailer");
		// The game rule's userCar is the controller on the same bus object as the machine and
		// spark components below.
		rule.userCar = bus.AddComponent<RMCRealisticMotorcycleController> ();
		CarMachineCtrl machine = bus.AddComponent<CarMachineCtrl> ();
		// The truck UI is a separate root object, filled before it is handed to the machine. The
		// machine's own Fill then skips the ui field.
		machine.ui = Fill (Add<TruckUi> ("TruckUi"));
		Fill (machine);
		CarShakeSpark spark = bus.AddComponent<CarShakeSpark> ();
		spark.contactSparkle = Add<ParticleSystem> ("Spark").gameObject;
		spark.isDeformable = true;
		MeshFilter body = Add<MeshFilter> ("Body", bus.transform);
		// A flat four-vertex rectangle 2 wide and 4 long on the ground plane serves as the body
		// mesh that the spark component may deform.
		body.sharedMesh = new Mesh { vertices = new [] { new Vector3 (-1, 0, 2), new Vector3 (1, 0, 2), new Vector3 (-1, 0, -2), new Vector3 (1, 0, -2) } };
		spark.deformableMeshFilters = new [] { body };

		CarParkUICtrl ui = Add<CarParkUICtrl> ("UI");
		ui.gameRule = rule;
		ui.speedInfo = Fill (Add<SpeedInfo> ("SpeedInfo", ui.transform));
		ui._ctrlChoose = Add<CtrlChoose> ("Controls", ui.transform);
		GameObject touch = Obj ("TouchButtons", ui._ctrlChoose.transform);
		ui.controlButtonsRoot = touch.AddComponent<RectTransform> ();
		// This is the only control set, at index 0. CtrlChoose.Freash with a stored choice other
		// than 0 would therefore hide all controls.
		ui._ctrlChoose.ctrls = new [] { touch };
		Axis ("Left", "Horizontal", -1f, touch.transform);
		Axis ("Right", "Horizontal", 1f, touch.transform);
		Axis ("Gas", "Vertical", 1f, touch.transform);
		Axis ("Brake", "Vertical", -1f, touch.transform);
		ui.pause = Tween ("Pause", ui.transform).gameObject;
		ui.win = Tween ("win", ui.transform).gameObject;
		ui.fail = Tween ("Fail", ui.transform).gameObject;
		Tween ("ShowInfo", ui.transform);
		// The reward panel sits under the win panel, so it shows only when win is active.
		RewardResponseNew reward = Fill (Add<RewardResponseNew> ("Reward", ui.win.transform));
		reward.targetText.text = "0";
		reward.desireTextList.Add (Add<Text> ("Desire1", reward.transform));
		reward.desireTextList.Add (Add<Text> ("Desire2", reward.transform));
		// The two desired targets read 10 and 20 against a starting target of 0.
		reward.desireTextList [0].text = "10";
		reward.desireTextList [1].text = "20";
		// ui's explicit fields are set above, so Fill only adds the ones still missing.
		Fill (ui);
		// The three tweened panels start inactive; each has to be activated before it can show.
		ui.pause.SetActive (false);
		ui.win.SetActive (false);
		ui.fail.SetActive (false);

		AutomaticStop stop = Fill (Add<AutomaticStop> ("Stop"));
		stop.transform.position = new Vector3 (0, 0, 20);
		BusRoadInfo road = stop.gameObject.AddComponent<BusRoadInfo> ();
		// The three path points sit at local x 2, 3 and 4 under the stop, which is world (2, 0,
		// 20) to (4, 0, 20), since the stop has no parent.
		road.list = new Transform[3];
		for (int i = 0; i < 3; i++) {
			road.list [i] = Obj ("Path" + i, stop.transform).transform;
			road.list [i].localPosition = new Vector3 (2 + i, 0, 0);
		}
		GameObject missionRoot = Obj ("MissionRoot");
		BusParkMission mission = Add<BusParkMission> ("Mission", missionRoot.transform);
		mission.list = new List<DancePeople> ();
		// Six dancers line up at x = 1, from z = 19.3 to z = 20.8 in steps of 0.3, around the stop
		// at z = 20.
		for (int i = 1; i <= 6; i++) {
			GameObject people = Obj ("People" + i, missionRoot.transform);
			people.transform.position = new Vector3 (1, 0, 19 + i * 0.3f);
			people.AddComponent<Animator> ();
			mission.list.Add (people.AddComponent<DancePeople> ());
		}

		RoadPoint[] points = new RoadPoint[4];
		for (int i = 0; i < 4; i++) {
			points [i] = Add<RoadPoint> ("RoadPoint" + i);
			// The four points form a 20 by 20 square: 0 at (10, 0, 0), 1 at (30, 0, 0), 2 at (30,
			// 0, 30) and 3 at (10, 0, 30).
			points [i].transform.position = new Vector3 (i == 1 || i == 2 ? 30 : 10, 0, i < 2 ? 0 : 30);
		}
		// The modulo closes the route, so point 3 links back to point 0.
		for (int i = 0; i < 4; i++) points [i].next = points [(i + 1) % 4];
		AICar car = Add<AICar> ("AICar");
		car.gameObject.AddComponent<Rigidbody> ();
		car.gameObject.AddComponent<Collider> ();
		// The AI car starts on point 3's spot and heads for point 0, the next point in the loop.
		car.transform.position = new Vector3 (10, 0, 30);
		car.point = points [0];

		LanvozaDayTimeSystem day = Add<LanvozaDayTimeSystem> ("DayTime");
		day.sun = Add<Light> ("Sun");
		// The clock starts at hour 8, on the 0 to 24 scale that the curves below use.
		day.nowTime = 8;
		DayTimeData data = new DayTimeData { name = "Sunny" };
		// Each curve is rebuilt dark blue at hours 0 and 24 and white at 12, so the same colour
		// closes the day as opens it.
		foreach (ColorCurveData curve in new [] { data.skyColorCurve, data.skyBoxColorCurve, data.lightColorCurve }) {
			curve.Clear ();
			curve.AddColor (new Color (0.1f, 0.1f, 0.3f), 0);
			curve.AddColor (Color.white, 12);
			curve.AddColor (new Color (0.1f, 0.1f, 0.3f), 24);
		}
		data.shadowCurve.AddKey (new Keyframe { time = 12, value = 1 });
		day.datas.Add (data);
		DayNightItem lamps = Add<DayNightItem> ("Lamps");
		lamps.nightItem = new [] { Obj ("LampLight", lamps.transform) };
		// Lamps hold one night-only object and one day-only object.
		lamps.dayItem = new [] { Obj ("Awning", lamps.transform) };
		Add<BuildLightmapDayTimeHandle> ("Buildings").buildMaterials = new [] { new Material () };

		Add<MeshRenderer> ("Door").gameObject.AddComponent<ColorDoor> ();

		AnimatorIKControl driver = Add<AnimatorIKControl> ("Driver");
		driver.animator = driver.GetComponent<Animator> ();
		// Only the right-hand goal, on the steering wheel, sets ikActive. The left-hand goal on
		// the gear stick keeps the field's default.
		driver.iKConfigures.Add (new IKConfigure { ikActive = true, targetIk = AvatarIKGoal.RightHand, targetTransform = Add<MeshRenderer> ("SteeringWheel").transform });
		driver.iKConfigures.Add (new IKConfigure { targetIk = AvatarIKGoal.LeftHand, targetTransform = Add<MeshRenderer> ("GearStick").transform });
		// Coins is built last, as in the other scenes that show it.
		Coins ();
	}
}
