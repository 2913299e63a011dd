/*
 * Tests behaviour in the ingame scene: the bus stop that aligns and holds the bus and trailer,
 * passengers boarding, the AI car following road points, the day clock and what it drives, the
 * cycling door colour, the driver's IK goals and colour-to-byte text. Each test loads the scene
 * and advances it with Run or Frames. Seeded randomness makes the passenger counts repeatable.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest {
	/// <summary>
	/// Registered by method name with NotificationCenter; it records the sender of each
	/// BusPeopleGoInOver notification it receives.
	/// </summary>
	class Listener : MonoBehaviour {
		public List<Component> senders = new List<Component> ();
		void BusPeopleGoInOver (NotificationCenter.Notification n) { senders.Add (n.sender); }
	}

	/// <summary>
	/// Positions match if they lie within 0.002 units of each other.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) { Assert.InRange (Vector3.Distance (expected, actual), 0f, 2e-3f); }

	/// <summary>
	/// Three decimals per channel, so Same treats colours as equal when every channel rounds alike.
	/// </summary>
	static string Rgba (Color c) { return string.Format ("{0:F3} {1:F3} {2:F3} {3:F3}", c.r, c.g, c.b, c.a); }

	static void Same (Color expected, Color actual) { Assert.Equal (Rgba (expected), Rgba (actual)); }

	/// <summary>
	/// Converts a frame count into time with Program.Step, so tests can count frames.
	/// </summary>
	static void Frames (int n) { Run (n * Program.Step); }

	/// <summary>
	/// Drops height and keeps x and z, so positions are compared on the ground plane only.
	/// </summary>
	static Vector2 Ground (Transform t) { return new Vector2 (t.position.x, t.position.z); }

	[Fact]
	public void ThePlayerBusIsSlidOntoTheStopAlignedAndHeldWithItsTrailer () {
		Load ("ingame");
		AutomaticStop stop = Get<AutomaticStop> ("Stop");
		stop.transform.eulerAngles = new Vector3 (0, 90, 0);
		stop.StopPosition.position = new Vector3 (3, 0, 20);
		Transform bus = GameObject.Find ("Bus").transform, trailer = GameObject.Find ("Trailer").transform;
		bus.position = new Vector3 (0, 2, 0);
		bus.eulerAngles = new Vector3 (0, 30, 0);
		trailer.position = new Vector3 (0, 2, -6);
		bus.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 5);

		// A collider that is not the bus's does not start the slide.
		stop.SendMessage ("OnTriggerEnter", new GameObject ("Other").AddComponent<Collider> ());
		Assert.False (stop.inTweening);

		// On bus entry the bus takes the stop's 90° yaw, because 30° is 60° from 90° but 120° from
		// 270°. It also loses its velocity and control.
		stop.SendMessage ("OnTriggerEnter", bus.GetComponent<Collider> ());
		Assert.Equal (90f, bus.eulerAngles.y, 2);
		Near (Vector3.zero, bus.GetComponent<Rigidbody> ().velocity);
		Assert.False (bus.GetComponent<RMCRealisticMotorcycleController> ().canControl);
		Run (0.5f);
		// Halfway through, the bus is midway from (0,2,0) to the stop point (3,*,20) and keeps its
		// height 2. The trailer moves with it, 6 units behind in z.
		Near (new Vector3 (1.5f, 2, 10), bus.position);
		Near (new Vector3 (1.5f, 2, 4), trailer.position);
		// A second entry during the slide still lets the bus arrive 1.02 seconds after the first
		// entry. At arrival the trailer is unparented, and over the next 0.5 seconds it turns to
		// 90°.
		stop.SendMessage ("OnTriggerEnter", bus.GetComponent<Collider> ());
		Run (0.52f);
		Near (new Vector3 (3, 2, 20), bus.position);
		Near (new Vector3 (3, 2, 14), trailer.position);
		Assert.Null (trailer.parent);
		Run (0.5f);
		Assert.Equal (90f, trailer.eulerAngles.y, 2);

		// While held, each frame puts the bus back over the stop in x and z but leaves its height.
		// After StopTrack it stays where it is placed.
		bus.position = new Vector3 (9, 5, 9);
		Frames (1);
		Near (new Vector3 (3, 5, 20), bus.position);
		stop.StopTrack ();
		bus.position = new Vector3 (9, 5, 9);
		Frames (1);
		Near (new Vector3 (9, 5, 9), bus.position);

		// From yaw -100 (260°), 270° is 10° away and 90° is 170° away, so the bus takes the nearer
		// of the stop's two facings.
		bus.eulerAngles = new Vector3 (0, -100, 0);
		stop.SendMessage ("OnTriggerEnter", GameObject.Find ("Body").AddComponent<Collider> ());
		Assert.Equal (270f, bus.eulerAngles.y, 2);
	}

	[Fact]
	public void MissionStartLeavesTwoOrThreeOfTheSixPassengers () {
		// For seeds 0 to 3, the mission's list after the first frame matches the live DancePeople
		// count. Both 2 and 3 occur, and no other count does.
		int[] left = new int[4];
		for (int seed = 0; seed < 4; seed++) {
			UnityEngine.Random.InitState (seed);
			Load ("ingame");
			Frames (1);
			left [seed] = Get<BusParkMission> ("Mission").list.Count;
			Assert.Equal (left [seed], EngineLoop.Objects.Count (g => g.GetComponent<DancePeople> () != null));
		}
		Assert.Equal (new [] { 2, 3 }, left.Distinct ().OrderBy (n => n));
	}

	[Fact]
	public void ParkedPassengersWalkThePathTwoSecondsApartThenTheMissionEndsAndPosts () {
		// Seed 1 gives three passengers.
		UnityEngine.Random.InitState (1);
		Load ("ingame");
		Frames (1);
		BusParkMission mission = Get<BusParkMission> ("Mission");
		GameObject root = mission.transform.parent.gameObject, stop = GameObject.Find ("Stop");
		Transform[] path = stop.GetComponent<BusRoadInfo> ().list;
		DancePeople[] people = mission.list.ToArray ();
		Assert.Equal (3, people.Length);
		Listener listener = new GameObject ("Listener").AddComponent<Listener> ();
		NotificationCenter.DefaultCenter.AddObserver (listener, "BusPeopleGoInOver");

		// Parking moves the first passenger straight onto path [0] on the ground plane.
		mission.SendMessage ("ParkOK", stop);
		Assert.Equal (Ground (path [0]), Ground (people [0].transform));
		float[] sent = new float[3];
		// The loop runs until the mission's parent is destroyed, or for at most 600 frames. It
		// records when each passenger begins walking, and requires that no notification arrives
		// while the parent still exists.
		for (int i = 0; i < 600 && root; i++) {
			for (int k = 0; k < 3; k++) if (sent [k] == 0 && people [k].walkToTarget) sent [k] = Time.time;
			Frames (1);
			if (root) Assert.Empty (listener.senders);
		}
		// Passengers set off two seconds apart, give or take a frame.
		Assert.InRange (sent [1] - sent [0], 2f, 2.03f);
		Assert.InRange (sent [2] - sent [1], 1.99f, 2.03f);
		// Each ends inactive, 0.27 to 0.3 units short of the last path point, and the mission
		// posts exactly one notification.
		Assert.All (people, p => {
			Assert.False (p.gameObject.activeSelf);
			Assert.InRange (Vector2.Distance (Ground (path [2]), Ground (p.transform)), 0.27f, 0.3f);
		});
		Assert.Equal (mission, Assert.Single (listener.senders));
	}

	[Fact]
	public void TheAICarDrivesAtTenTurnsAtMostAHundredDegreesASecondAndMovesOnWithinThree () {
		Load ("ingame");
		AICar car = Get<AICar> ("AICar");
		RoadPoint first = car.point;
		// Raising the first road point by 2 shows that the car ignores height: it stays at y 0.
		first.transform.position += Vector3.up * 2;
		Transform t = car.transform;
		float turn = 0;
		// Each frame the car moves exactly 0.2 units along the facing it had before that frame.
		// The loop ends when it switches to the next point and fails after 1000 frames.
		for (int i = 0; car.point == first; i++) {
			Assert.True (i < 1000);
			Quaternion r = t.rotation;
			Vector3 p = t.position;
			Frames (1);
			Near (p + r * Vector3.forward * 0.2f, t.position);
			turn = System.Math.Max (turn, Quaternion.Angle (r, t.rotation));
		}
		// The largest turn in any one frame is 2°. The switch comes 2.79 to 3 units from the
		// point, with the car facing it within 1° on the ground plane.
		Assert.InRange (turn, 1.99f, 2.01f);
		Assert.InRange (Vector3.Distance (t.position, first.transform.position), 2.79f, 3f);
		Assert.Equal (0f, t.position.y, 4);
		Vector3 to = first.transform.position - t.position;
		to.y = 0;
		Assert.InRange (Vector3.Angle (t.forward, to), 0f, 1f);
	}

	[Fact]
	public void TheDayClockTicksEveryTenthFrameFollowsTheCurvesWrapsAndStandsInEditorMode () {
		Load ("ingame");
		LanvozaDayTimeSystem day = Get<LanvozaDayTimeSystem> ("DayTime");
		// The clock stays at 8 for eight frames and reads 8.02 after the ninth. Sun colour,
		// intensity and pitch then follow the curves at that time.
		Frames (8);
		Assert.Equal (8f, day.nowTime);
		Frames (1);
		Assert.Equal (8.02f, day.nowTime, 4);
		Same (new Color (0.7015f, 0.7015f, 0.76783f), day.sun.color);
		Assert.Equal (1f, day.sun.intensity);
		Assert.Equal (30.396f, day.sun.transform.eulerAngles.x, 2);
		// From 17.99 the sun's intensity reaches 0. From 23.99 the clock wraps to 0, and with a
		// negative speed 0 wraps to 24.
		day.nowTime = 17.99f;
		Frames (10);
		Assert.Equal (0f, day.sun.intensity);
		day.nowTime = 23.99f;
		Frames (10);
		Assert.Equal (0f, day.nowTime);
		day.changeSpeed = -1;
		Frames (10);
		Assert.Equal (24f, day.nowTime);

		// In editor mode the clock holds, and the sun colour, ambient colour, skybox tint and
		// shadow strength come straight from the fields, with soft shadows.
		day.isEditorMode = true;
		day.nowTime = 9;
		day.sunColor = Color.red;
		day.skyColor = Color.green;
		day.skyBoxColor = Color.yellow;
		day.shadowStrength = 0.3f;
		Frames (10);
		Assert.Equal (9f, day.nowTime);
		Same (Color.red, day.sun.color);
		Same (Color.green, RenderSettings.ambientSkyColor);
		Same (Color.yellow, RenderSettings.skybox.GetColor ("_Tint"));
		Assert.Equal (LightShadows.Soft, day.sun.shadows);
		Assert.Equal (0.3f, day.sun.shadowStrength);
		Assert.Equal (45.11f, day.sun.transform.eulerAngles.x, 1);
		// Even in editor mode, 24.5 wraps to 0, where shadows are off and intensity is 0.
		day.nowTime = 24.5f;
		Frames (10);
		Assert.Equal (0f, day.nowTime);
		Assert.Equal (LightShadows.None, day.sun.shadows);
		Assert.Equal (0f, day.sun.intensity);
	}

	[Fact]
	public void RecordedHoursDriveTheSunAndClearingLetsAnHourBeRecordedAgain () {
		Load ("ingame");
		LanvozaDayTimeSystem day = Get<LanvozaDayTimeSystem> ("DayTime");
		day.changeSpeed = 0;
		// Index 1 selects the newly added record, which is then cleared. SettingNowValue records
		// the fields at 6h, and AddTime moves on to 7.
		day.AddNewData ();
		day.index = 1;
		day.ClearNowCurveData ();
		day.nowTime = 6;
		day.sunColor = Color.red;
		day.skyColor = Color.green;
		day.skyBoxColor = Color.white;
		day.shadowStrength = 0.2f;
		day.SettingNowValue ();
		day.AddTime ();
		Assert.Equal (7f, day.nowTime);
		Same (Color.red, day.sun.color);
		day.sunColor = day.skyColor = day.skyBoxColor = new Color (0, 0, 1);
		day.shadowStrength = 0.6f;
		day.SettingNowValue ();
		// At 6.5, halfway between 6 and 7, red (1,0,0) and blue (0,0,1) give (0.5,0,0.5), and
		// shadow strengths 0.2 and 0.6 give 0.4.
		day.nowTime = 6.5f;
		day.NormalMode ();
		Same (new Color (0.5f, 0, 0.5f), day.sun.color);
		Same (new Color (0, 0.5f, 0.5f), RenderSettings.ambientSkyColor);
		Same (new Color (0.5f, 0.5f, 1), RenderSettings.skybox.GetColor ("_Tint"));
		Assert.Equal (0.4f, day.sun.shadowStrength, 4);
		// After clearing, only the 7h green key is left, so 6.5 evaluates to pure green. Record 0
		// still gives white at 12.
		day.ClearNowCurveData ();
		day.nowTime = 7;
		day.sunColor = day.skyColor = day.skyBoxColor = Color.green;
		day.shadowStrength = 0.9f;
		day.SettingNowValue ();
		day.nowTime = 6.5f;
		day.NormalMode ();
		Same (Color.green, day.sun.color);
		Same (Color.green, RenderSettings.skybox.GetColor ("_Tint"));
		Assert.Equal (0.9f, day.sun.shadowStrength, 4);
		Same (Color.white, day.datas [0].lightColorCurve.GetColor (12));
	}

	[Fact]
	public void LampsAndBuildingsSwitchInsideNineToEighteenExclusive () {
		Load ("ingame");
		LanvozaDayTimeSystem day = Get<LanvozaDayTimeSystem> ("DayTime");
		DayNightItem lamps = Get<DayNightItem> ("Lamps");
		GameObject light = lamps.nightItem [0], awning = lamps.dayItem [0];
		Material wall = Get<BuildLightmapDayTimeHandle> ("Buildings").buildMaterials [0];
		// The wall starts at 1. With it set to 0.5 by hand, it stays 0.5 at 9, becomes 0 at 9.5
		// and is 1 at 18. Lamps are on and awnings off at 9 and 18, and reversed at 9.5.
		Frames (1);
		Assert.Equal (1f, wall.GetFloat ("_LightValue"));
		wall.SetFloat ("_LightValue", 0.5f);
		foreach (float hour in new [] { 9f, 9.5f, 18f }) {
			day.nowTime = hour;
			Frames (1);
			Assert.Equal (hour == 9.5f, awning.activeSelf);
			Assert.Equal (hour != 9.5f, light.activeSelf);
			Assert.Equal (hour == 9 ? 0.5f : hour == 18 ? 1 : 0, wall.GetFloat ("_LightValue"));
		}
		// Re-enabling the lamps applies noon at once, without waiting for a frame.
		lamps.gameObject.SetActive (false);
		day.nowTime = 12;
		lamps.gameObject.SetActive (true);
		Assert.False (light.activeSelf);
		Assert.True (awning.activeSelf);
	}

	[Fact]
	public void TheDoorCyclesRedGreenYellowAtHalfBrightness () {
		Load ("ingame");
		Material door = GameObject.Find ("Door").GetComponent<MeshRenderer> ().material;
		Frames (1);
		// Every 15 frames the door steps red, green, yellow and back to red, at half brightness.
		foreach (Color c in new [] { Color.red, Color.green, Color.yellow, Color.red }) {
			Frames (15);
			Same (c * 0.5f, door.color);
		}
	}

	[Fact]
	public void TheDriversActiveGoalsFollowTheirTargetsAndTheRestGetWeightZero () {
		Load ("ingame");
		AnimatorIKControl driver = Get<AnimatorIKControl> ("Driver");
		Animator a = driver.animator;
		Transform wheel = GameObject.Find ("SteeringWheel").transform, stick = GameObject.Find ("GearStick").transform;
		System.Func<AvatarIKGoal, float[]> weights = g => new [] { a.GetIKPositionWeight (g), a.GetIKRotationWeight (g) };
		wheel.position = new Vector3 (1, 2, 3);
		wheel.eulerAngles = new Vector3 (0, 40, 0);
		// Only the right hand is active at first. It follows the wheel with weights 1, while the
		// left hand is forced to 0 even though it was set to 1, and the wheel and stick meshes are
		// hidden.
		a.SetIKPositionWeight (AvatarIKGoal.LeftHand, 1);
		a.SetIKRotationWeight (AvatarIKGoal.LeftHand, 1);
		Frames (1);
		Assert.False (wheel.GetComponent<MeshRenderer> ().enabled || stick.GetComponent<MeshRenderer> ().enabled);
		Near (wheel.position, a.GetIKPosition (AvatarIKGoal.RightHand));
		Assert.Equal (0f, Quaternion.Angle (wheel.rotation, a.GetIKRotation (AvatarIKGoal.RightHand)));
		Assert.Equal (new [] { 1f, 1f }, weights (AvatarIKGoal.RightHand));
		Assert.Equal (new [] { 0f, 0f }, weights (AvatarIKGoal.LeftHand));

		// With the second goal active, the left hand takes the shared weight 0.4 and follows the
		// stick, while the right hand uses its own target of 0.7.
		driver.SetIkControlWeight (0.4f);
		driver.SetTargetIkControlWeight (AvatarIKGoal.RightHand, 0.7f);
		driver.iKConfigures [1].ikActive = true;
		stick.position = new Vector3 (-1, 1, 0);
		Frames (1);
		Assert.Equal (new [] { 0.7f, 0.7f }, weights (AvatarIKGoal.RightHand));
		Assert.Equal (new [] { 0.4f, 0.4f }, weights (AvatarIKGoal.LeftHand));
		Near (stick.position, a.GetIKPosition (AvatarIKGoal.LeftHand));

		driver.EnableRender ();
		Assert.True (wheel.GetComponent<MeshRenderer> ().enabled && stick.GetComponent<MeshRenderer> ().enabled);
	}

	[Fact]
	public void AColourIsWrittenAsTruncatedBytesWithAlpha255 () {
		GetColorData data = new GameObject ("Picker").AddComponent<GetColorData> ();
		// Each channel is multiplied by 255 and truncated: 0.5 gives 127.5, written as 127, and
		// 0.999 gives 254.745, written as 254. Alpha is written as 255 even though it is 0 here.
		data.nowColor = new Color (1, 0.5f, 0.999f, 0);
		data.GetColor ();
		Assert.Equal ("255,127,254,255", data.colordata);
	}
}
