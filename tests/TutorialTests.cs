/*
 * Tests for the tutorial scene. Each test gets a fresh host from the constructor, then calls
 * Tutorial, which stores the car health and loads "tutorial" with Build creating the objects.
 * Input is pushed in with SendMessage (buttons, wheel drags, collisions, trigger stays), and
 * Host.Frames advances time. The tests then check hint visibility, wheel collider values, UI
 * sprites, GUI boxes and the loaded level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests {

	/// <summary>
	/// Order matters: Shown joins visible names in this array order, so expected strings must list
	/// hints in this order too.
	/// </summary>
	static readonly string[] hints = { "acc", "brk", "str", "rev", "camChange", "car_health", "desArrow", "map_ind" };

	/// <summary>
	/// xUnit builds a new instance for every test, so FreshStart runs before each one.
	/// </summary>
	public TutorialTests () {
		Host.FreshStart ();
	}

	static GameObject Add (string name, GameObject parent = null) {
		// HomeScene.Add takes a Transform, so a missing parent becomes null rather than
		// dereferencing it.
		return HomeScene.Add (name, parent == null ? null : parent.transform);
	}

	// The tutorial scene: the objects helpGameController, helpCar, help_playerMode,
	// toy_parkingArea, wheelrotate, ArrowScript, SetCameraPosition and MiniMapScript look up.
	static void Build () {
		GameObject sound = Add ("SoundController");
		sound.AddComponent<AudioSource> ();
		Add ("BG", sound).AddComponent<AudioSource> ();
		sound.AddComponent<SoundController> ();
		foreach (string name in "finalPrompt moneyLbl level_pausedPrompt pauseBtn level_repairPrompt s1_in s2_in s3_in sorry_prompt level_completePrompt InGame_btns level_failedPrompt enemyP life ArrowCamera2".Split (' '))
			Add (name);
		GameObject help = Add ("helpPrompt");
		// Hints are children of helpPrompt, so the first test can check that the whole prompt is
		// gone once the last hint ends.
		foreach (string hint in hints)
			Add (hint, help);
		Add ("direct").AddComponent<UISprite> ().spriteName = "gear-D";
		GameObject bar = Add ("progress_bar");
		bar.AddComponent<UISlider> ();
		Add ("Foreground", bar).AddComponent<UISprite> ();
		// i = 0 gives "Main Camera" at (0,5,1) facing (30,0,0), and i = 1 gives "Main Camera2" at
		// (1,5,0) facing (30,10,0). The last test expects the arrow camera's position and angles
		// to match these. A field of view of 40 is the value the health test expects to return to.
		for (int i = 0; i < 2; i++) {
			GameObject cam = Add (i == 0 ? "Main Camera" : "Main Camera2");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera> ().fieldOfView = 40f;
			cam.transform.position = new Vector3 (i, 5f, 1f - i);
			cam.transform.eulerAngles = new Vector3 (30f, 10f * i, 0f);
		}
		Add ("ArrowCamera").AddComponent<SetCameraPosition> ();
		GameObject area = Add ("parking_area1");
		// The car starts at (25,0,83), so the direction from car to area is (45,-45) on x/z, which
		// gives the 135° arrow yaw asserted later.
		area.transform.position = new Vector3 (70f, 0f, 38f);
		area.AddComponent<toy_parkingArea> ();
		GameObject car = Add ("playing_Car");
		car.AddComponent<Rigidbody> ();
		car.AddComponent<AudioSource> ();
		// Both sets get four wheels with the same names, but only Tyre_Colliders gets
		// WheelColliders, which Tyre(i) reads through the full path.
		foreach (string set in new string[] { "Tyre_Colliders", "Tyre_Transform" }) {
			GameObject tyres = Add (set, car);
			for (int i = 1; i <= 4; i++) {
				GameObject tyre = Add ("wheel_" + i + "_yellow_car", tyres);
				if (set == "Tyre_Colliders")
					tyre.AddComponent<WheelCollider> ();
			}
		}
		Add ("arrow", car).AddComponent<ArrowScript> ();
		car.AddComponent<helpCar> ();
		car.AddComponent<help_playerMode> ().COM = Add ("COM", car).transform;
		car.transform.position = new Vector3 (25f, 0f, 83f);
		GameObject map = Add ("KGFMapSystem");
		map.AddComponent<KGFMapSystem> ();
		map.AddComponent<MiniMapScript> ().pickPoints = new Transform[0];
		Add ("wheel").AddComponent<wheelrotate> ();
		GameObject game = Add ("gameController");
		game.AddComponent<AudioSource> ();
		game.AddComponent<helpGameController> ();
	}

	static void Tutorial (float health = 1f) {
		// Health is stored before Load, and the health test then sees the slider start at 0.92.
		PlayerPrefs.SetFloat ("CarHealth", health);
		Host.Load ("tutorial", Build);
	}

	// A button message, to the car's scripts and the game controller.
	static void Send (string message) {
		GameObject.Find ("playing_Car").SendMessage (message);
		GameObject.Find ("gameController").SendMessage (message);
	}

	static void Drag (float x) {
		GameObject.Find ("wheel").SendMessage ("OnDrag", new Vector2 (x, 0f));
	}

	static string Shown () {
		// Returns "" when no hint is found, and "acc" or "camChange,car_health" otherwise.
		return string.Join (",", hints.Where (h => GameObject.Find (h) != null));
	}

	// For each (seconds from now, hint before, hint after): the hints shown 0.1 s either side.
	static void Hints (params object[] steps) {
		float t = 0f;
		for (int i = 0; i < steps.Length; i += 3) {
			Host.Frames ((float)steps[i] - 0.1f - t);
			Assert.Equal (steps[i + 1], Shown ());
			Host.Frames (0.2f);
			Assert.Equal (steps[i + 2], Shown ());
			t = (float)steps[i] + 0.1f;
		}
	}

	static WheelCollider Tyre (int i) {
		return GameObject.Find ("playing_Car/Tyre_Colliders/wheel_" + i + "_yellow_car").GetComponent<WheelCollider> ();
	}

	[Fact]
	public void HintsComeOneAtATimeAsEachControlIsFirstUsed () {
		// Each hint is timed from when the previous control was used, not from load.
		Tutorial ();
		Hints (0.5f, "", "acc");
		Send ("speedBtn");
		Hints (4f, "", "brk");
		Send ("breakBtnPressed");
		Hints (4f, "", "str");
		Drag (30f);
		Hints (3f, "", "rev");
		Send ("directBtn");
		// After directBtn the last four hints chain, each taking over from the one before at 6, 10
		// and 14 s.
		Hints (3f, "", "camChange", 6f, "camChange", "car_health", 10f, "car_health", "desArrow", 14f, "desArrow", "map_ind");
		// While map_ind is shown the car's rigidbody is kinematic, and it is freed once the hint
		// ends.
		Assert.True (GameObject.Find ("playing_Car").rigidbody.isKinematic);
		Hints (3.9f, "map_ind", "");
		Assert.False (GameObject.Find ("playing_Car").rigidbody.isKinematic);
		Assert.Null (GameObject.Find ("helpPrompt"));
	}

	[Fact]
	public void ThrottleBrakeGearAndSteeringDriveTheWheelColliders () {
		Tutorial ();
		AudioSource engine = Host.Find<AudioSource> ("playing_Car");
		Send ("speedBtn");
		Host.Frames (0.5f);
		// 0.5 s after throttle wheel 1 reads about 4 and 2 s after wheel 2 reads 8, while wheel 3
		// stays at 0.
		Assert.Equal (4f, Tyre (1).motorTorque, 2);
		Assert.Equal (0f, Tyre (3).motorTorque);
		Host.Frames (1.5f);
		Assert.Equal (8f, Tyre (2).motorTorque);
		Assert.Equal ("CanEngine", engine.clip.name);
		Assert.Equal (0.8f, engine.pitch, 1);

		Send ("speedBtnRelease");
		Host.Frames (1f);
		Assert.Equal (0f, Tyre (1).motorTorque);
		// After release the torque is 0, drag is 0.25 and the engine pitch falls into 0.2–0.35.
		Assert.Equal (0.25f, GameObject.Find ("playing_Car").rigidbody.drag, 2);
		Assert.InRange (engine.pitch, 0.2f, 0.35f);

		// directBtn flips the gear sprite to gear-R, and the same throttle then gives −8 torque. A
		// second press restores gear-D.
		Send ("directBtn");
		Assert.Equal ("gear-R", Host.Find<UISprite> ("direct").spriteName);
		Send ("speedBtn");
		Host.Frames (1.1f);
		Assert.Equal (-8f, Tyre (1).motorTorque);
		Assert.Equal (0.4f, engine.pitch, 3);
		Send ("directBtn");
		Assert.Equal ("gear-D", Host.Find<UISprite> ("direct").spriteName);

		Send ("breakBtnPressed");
		// A drag of 90 gives a 6° steer angle, a drag of 1000 gives 12°, and OnPress(false)
		// returns it to 0.
		Drag (90f);
		Host.Frames (0.02f);
		Assert.Equal (100f, Tyre (2).brakeTorque);
		Assert.Equal (6f, Tyre (1).steerAngle, 3);
		Send ("breakBtnReleased");
		Drag (1000f);
		Host.Frames (0.02f);
		Assert.Equal (0f, Tyre (1).brakeTorque);
		Assert.Equal (12f, Tyre (2).steerAngle);
		GameObject.Find ("wheel").SendMessage ("OnPress", false);
		Host.Frames (0.02f);
		Assert.Equal (0f, Tyre (1).steerAngle);
	}

	[Fact]
	public void AnEnemyHitCostsHealthAndTheBarColourFollows () {
		Tutorial (0.92f);
		GameObject car = GameObject.Find ("playing_Car");
		UISprite bar = GameObject.Find ("progress_bar/Foreground").GetComponent<UISprite> ();
		Camera cam = Host.Find<Camera> ("Main Camera2");
		// A hit on an untagged object costs nothing, which the i = 0 check of 0.92 confirms.
		car.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("wall"), contacts = new ContactPoint[1] });
		// Each "enemies" hit takes 0.1, so values 0.92, 0.82 → -green, 0.72–0.52 → -light-green,
		// 0.42, 0.32 → -yellow, and 0.22 → plain "health-bar".
		string[] bars = { "-green", "-green", "-light-green", "-light-green", "-light-green", "-yellow", "-yellow", "" };
		for (int i = 0; i < bars.Length; i++) {
			if (i > 0)
				car.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("rock") { tag = "enemies" }, contacts = new ContactPoint[1] });
			if (i == 1) {
				// Right after the first enemy hit the camera widens to 42 and the particle clone
				// plays. The view is back at 40 by the end, and the clone is gone 0.5 s later.
				Assert.Equal (42f, cam.fieldOfView);
				Assert.True (Host.Find<ParticleSystem> ("particalObj(Clone)").isPlaying);
			}
			Host.Frames (0.02f);
			Assert.Equal ("health-bar" + bars[i], bar.spriteName);
			Assert.Equal (0.92f - 0.1f * i, Host.Find<UISlider> ("progress_bar").value, 3);
		}
		Assert.Equal (40f, cam.fieldOfView);
		Host.Frames (0.5f);
		Assert.Null (GameObject.Find ("particalObj(Clone)"));
	}

	[Fact]
	public void ParkingAtRestShowsTheFinalPromptAndTapGoesHome () {
		Tutorial ();
		GameObject car = GameObject.Find ("playing_Car");
		// Moving, then at rest but 0.6 off on x, then at rest within 0.5.
		foreach (Vector2 at in new Vector2[] { new Vector2 (0.3f, 1f), new Vector2 (0.6f, 0f), new Vector2 (0.3f, 0f) }) {
			Assert.Null (GameObject.Find ("finalPrompt"));
			car.rigidbody.velocity = Vector3.up * at.y;
			car.transform.position = new Vector3 (70f + at.x, 0f, 37.6f);
			GameObject.Find ("parking_area1").SendMessage ("OnTriggerStay", Tyre (1));
			Host.Frames (0.02f);
		}
		Assert.NotNull (GameObject.Find ("finalPrompt"));
		// Once parked, the wheel and map are removed and no GUI boxes are drawn. tap_btn then
		// loads home and sets isHelpDone.
		Assert.Null (GameObject.Find ("wheel"));
		Assert.Null (GameObject.Find ("KGFMapSystem"));
		Assert.Empty (GUI.boxes);
		Send ("tap_btn");
		Host.Frames (0.02f);
		Assert.Equal ("home", Application.loadedLevelName);
		Assert.True (helpGameController.isHelpDone);
	}

	[Fact]
	public void PauseFreezesTimeThenResumeReplayRepairAndMainMenu () {
		Tutorial ();
		Host.Frames (0.3f);
		Send ("pauseBtn");
		Assert.Equal (0f, Time.timeScale);
		Assert.Contains ("hideAds(False)", AndroidJavaObject.calls);
		Assert.NotNull (GameObject.Find ("level_pausedPrompt"));
		Assert.Null (GameObject.Find ("wheel"));
		// Frames passed while paused move no game time. 0.3 s before the pause plus 0.2 s after
		// resume gives the 0.5 s at which acc appears in the first test.
		Host.Frames (1f);
		Assert.Equal ("", Shown ());
		Send ("resumeBtn");
		Assert.Null (GameObject.Find ("level_pausedPrompt"));
		Assert.NotNull (GameObject.Find ("wheel"));
		Hints (0.2f, "", "acc");

		// Each press removes the other camera's object, so the two presses leave only one camera
		// each time.
		Send ("cameraHandleBtn");
		Assert.Null (GameObject.Find ("Main Camera2"));
		Assert.True (helpGameController.iscam1);
		Send ("cameraHandleBtn");
		Assert.Null (GameObject.Find ("Main Camera"));

		// Each button is pressed from a fresh paused tutorial and must restore timeScale and
		// volume to 1, load its level and remove gameController.
		foreach (string[] button in new string[][] { new string[] { "replayPauseBtn", "tutorial" }, new string[] { "main_btn_fn", "home" }, new string[] { "reload_btn", "home" } }) {
			Assert.Null (toy_gameController.name);
			Tutorial ();
			Send ("pauseBtn");
			Send (button[0]);
			Host.Frames (0.02f);
			Assert.Equal (1f, Time.timeScale);
			Assert.Equal (1f, AudioListener.volume);
			Assert.Equal (button[1], Application.loadedLevelName);
			Assert.Null (GameObject.Find ("gameController"));
		}
		Assert.True (toy_gameController.inGameService);
		Assert.Equal ("tutorial", toy_gameController.name);
	}

	[Fact]
	public void ArrowCameraPlaneAndMinimapFollowCarAndTarget () {
		Tutorial ();
		GameObject car = GameObject.Find ("playing_Car");
		// Two minimap boxes are drawn at load, one 13×13 and one 20×20.
		Assert.Equal (new Rect (883f, 86f, 13f, 13f), GUI.boxes[0]);
		Assert.Equal (new Rect (901f, 106f, 20f, 20f), GUI.boxes[1]);
		Assert.Same (car, GameObject.Find ("KGFMapSystem").GetComponent<KGFMapSystem> ().itsDataModuleMinimap.itsGlobalSettings.itsTarget);
		string phases = "";
		// Over 140 frames of 0.02 s, phases records each change in box count. Counts 2,2,3,3,4
		// would add "234", and the test needs the sequence to begin 2,3,4,2,3.
		for (int i = 0; i < 140; i++) {
			Host.Frames (0.02f);
			if (!phases.EndsWith ((char)('0' + GUI.boxes.Count)))
				phases += (char)('0' + GUI.boxes.Count);
		}
		Assert.StartsWith ("23423", phases);

		Transform arrow = GameObject.Find ("playing_Car/arrow").transform;
		Assert.Equal (135f, arrow.eulerAngles.y, 3);
		// At (70,0,58) the area lies straight along −z from the car, so the arrow yaw becomes
		// 180°.
		car.transform.position = new Vector3 (70f, 0f, 58f);
		Host.Frames (0.02f);
		Assert.Equal (180f, arrow.eulerAngles.y, 3);

		Transform plane = GameObject.Find ("ArrowCamera").transform;
		Assert.Equal (new Vector3 (1f, -1.25f, 0f), plane.position);
		Assert.Equal (new Vector3 (30f, 10f, 0f), plane.eulerAngles);
		// After switching cameras the plane takes Main Camera's x and z, keeping y at −1.25.
		Send ("cameraHandleBtn");
		Host.Frames (0.02f);
		Assert.Equal (new Vector3 (0f, -1.25f, 1f), plane.position);
	}
}
