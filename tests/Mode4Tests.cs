/*
 * Tests the mode 4 scripts. Up to three cars drive in turn onto colour bays on the trailer, the
 * loaded trailer is driven to its bay, and from level 7 the cars go on to numbered final bays.
 * Play loads home, sets manager.currentLevel, then loads the level with Build, which creates every
 * named object the scripts look up. Send, Drive, Torque, Shown and OnMap then act and read purely
 * by name through GameObject.Find. Send runs 0.1 s of frames after each message.
 */
using System;
using UnityEngine;
using Xunit;

// Mode 4: several cars onto the truck, on a level scene built from what its scripts look up.
public class Mode4Tests {
	/// <summary>
	/// colours[i] names the trailer bay for car i + 1, and idle[i] gives that bay's starting
	/// colour.
	/// </summary>
	static readonly string[] colours = { "Red", "Yellow", "Pink" };
	static readonly Color[] idle = { Color.red, new Color (1, 0.8f, 0, 1), new Color (1, 0, 1, 1) };

	public Mode4Tests () {
		Host.FreshStart ();
	}

	/// <summary>
	/// Sets the world position after parenting, at (z / 4, 0, z). Children therefore land at that
	/// absolute spot, not on their parent, and with the default z of 0 they land at the origin.
	/// </summary>
	static GameObject Add (string name, Transform parent = null, float z = 0f) {
		GameObject go = HomeScene.Add (name, parent);
		go.transform.position = new Vector3 (z / 4f, 0f, z);
		return go;
	}

	static GameObject Icon (string name, Transform parent) {
		GameObject go = Add (name, parent);
		// Every icon's representation is a child named icon, so icons are told apart only by their
		// parent.
		go.AddComponent<KGFMapIcon> ().itsDataMapIcon.itsRepresentation = Add ("icon", go.transform);
		return go;
	}

	static GameObject Bay (string name, Transform parent, Color colour, float z) {
		GameObject bay = Add (name, parent, z);
		bay.AddComponent<ParticleSystem> ().startColor = colour;
		return bay;
	}

	/// <summary>
	/// COM is the vehicle's own transform. Each wheel name gets a WheelCollider under
	/// Tyre_Colliders and a bare object of the same name under Tyre_Transform.
	/// </summary>
	static GameObject Vehicle (string name, string tag, string indicator, float z, params string[] wheels) {
		GameObject v = Add (name, null, z);
		v.tag = tag;
		v.AddComponent<Rigidbody> ();
		v.AddComponent<BoxCollider> ();
		v.AddComponent<playerMode4> ().COM = v.transform;
		Icon (indicator, v.transform);
		Add ("smoke", v.transform);
		Transform colliders = Add ("Tyre_Colliders", v.transform).transform, models = Add ("Tyre_Transform", v.transform).transform;
		foreach (string w in wheels) {
			Add (w, colliders).AddComponent<WheelCollider> ();
			Add (w, models);
		}
		return v;
	}

	static void Build (int level, int cars) {
		GameObject sound = Add ("SoundController");
		sound.AddComponent<AudioSource> ();
		Add ("BG", sound.transform).AddComponent<AudioSource> ();
		sound.AddComponent<SoundController> ();
		// Named objects that the scripts look up or toggle, with no components.
		foreach (string n in "ArrowCamera ArrowCamera2 leftSmoke rightSmoke level_pausedPrompt pauseBtn level_repairPrompt sorry_prompt level_completePrompt InGame_btns level_failedPrompt help_prompt help_prompt2 lower upper life yP trigercol".Split (' '))
			Add (n);
		for (int s = 1; s <= 3; s++)
			Add ("s" + s + "_in").AddComponent<ParticleSystem> ();
		Add ("moneyLbl").AddComponent<UILabel> ();
		Add ("selectionBtn").AddComponent<UISprite> ();
		Add ("direct").AddComponent<UISprite> ().spriteName = "gear-D";
		Add ("progress_bar").AddComponent<UISlider> ();
		Add ("Foreground", GameObject.Find ("progress_bar").transform).AddComponent<UISprite> ();
		Add ("wheel").AddComponent<wheelrotate> ();
		Add ("KGFMapSystem").AddComponent<KGFMapSystem> ();
		Add ("trigerMain").AddComponent<uprPlane2> ();
		Add ("upperCollider").AddComponent<upperPlane> ();
		foreach (string n in new string[] { "Main Camera", "Main Camera2" }) {
			GameObject cam = Add (n);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera> ();
		}
		// The trailer sits at z 60 on six wheels, and its colour bays follow at z 62 to 64.
		GameObject truck = Vehicle ("trailer", "truck", "truckIndicator", 60f, "left_col", "right_col", "left_rearCol", "right_rearCol", "Object005", "Object004");
		truck.AddComponent<trailerController> ();
		Icon ("carParking", truck.transform);
		GameObject truckBay = Bay ("truckParkingArea", null, Color.white, 100f);
		truckBay.AddComponent<mode4_truckParkingArea> ();
		Icon ("truckParking", truckBay.transform);
		for (int i = 0; i < 3; i++) {
			// All three trailer bays are built whatever cars is. cars only decides whether a
			// colour also gets a car and a final bay.
			Bay ("parking_area" + colours[i], truck.transform, idle[i], 62f + i).AddComponent<mode4_parkingArea> ();
			if (i >= cars)
				continue;
			// Cars stand at z 20, 30 and 40, behind the trailer.
			Vehicle ("playing_Car" + (i + 1), "car", "carIndicator", 20f + 10 * i, "wheel_1_yellow_car", "wheel_2_yellow_car", "wheel_3_yellow_car", "wheel_4_yellow_car");
			// Final bays exist only from level 7, at z 140 + 10 × i. Each has a second object at
			// the same z, named from the Red, Yellow, White list.
			if (level < 7)
				continue;
			GameObject final = Bay ("parking_area" + (i + 1), null, idle[i], 140f + 10 * i);
			final.tag = "parkingArea";
			final.AddComponent<mode4_parkingArea> ();
			Icon ("carParking", final.transform);
			Add ("parking_area" + new string[] { "Red", "Yellow", "White" }[i] + "2", null, 140f + 10 * i);
		}
		GameObject control = Add ("carControl");
		control.AddComponent<AudioSource> ();
		control.AddComponent<mode4_carController> ();
		Add ("miniMap").AddComponent<MiniMap> ().pickPoints = new Transform[0];
		GameObject game = Add ("gameController");
		game.AddComponent<AudioSource> ();
		game.AddComponent<mode4_gameController> ();
	}

	// The home scene saves or reads the progress, the player picks the level, the level loads.
	static void Play (int level, int cars) {
		Host.Load ("home", HomeScene.Build);
		manager.currentLevel = level;
		// The lambda captures level and cars, so Build gets the same level the scripts read from
		// manager.
		Host.Load ("mode4_toy" + level, () => Build (level, cars));
	}

	static void Send (string target, string message, string from = null) {
		// from names a vehicle whose BoxCollider becomes the message argument; without from, the
		// argument is null.
		GameObject.Find (target).SendMessage (message, from == null ? null : GameObject.Find (from).GetComponent<BoxCollider> ());
		Host.Frames (0.1f);
	}

	// The vehicle comes to rest on the bay, leaving the bay it was on (if any).
	static void Drive (string vehicle, string bay, string left = null) {
		// Leaving the old bay is reported before the move. Velocity is zeroed so the bay sees the
		// vehicle at rest. Drive therefore runs 0.1 or 0.2 s of frames.
		if (left != null)
			Send (left, "OnTriggerExit", vehicle);
		GameObject v = GameObject.Find (vehicle);
		v.transform.position = GameObject.Find (bay).transform.position;
		v.rigidbody.velocity = Vector3.zero;
		Send (bay, "OnTriggerStay", vehicle);
	}

	static float Torque (string vehicle, string wheel) {
		// Found by path, so the same wheel names on different vehicles stay apart.
		return GameObject.Find (vehicle + "/Tyre_Colliders/" + wheel).GetComponent<WheelCollider> ().motorTorque;
	}

	static bool Shown (string name) {
		return GameObject.Find (name) != null;
	}

	[Fact]
	public void Level1HelpHoldsThrottleUntilTheTrailerIsTappedThenEachCarLoadsInTurn () {
		// With three cars at level 1, the throttle stays at 0 while help_prompt2 is shown, until
		// the trailer is tapped. Once released, it reaches 8 within 2 s.
		Play (1, 3);
		Send ("gameController", "tapToStr_btn");
		Send ("carControl", "speedBtn");
		Host.Frames (1f);
		Assert.True (Shown ("help_prompt2"));
		Assert.Equal (0f, Torque ("playing_Car1", "wheel_1_yellow_car"));
		Send ("trailer", "OnClick");
		Assert.False (Shown ("help_prompt2"));
		Send ("carControl", "speedBtn");
		Host.Frames (2f);
		Assert.Equal (8f, Torque ("playing_Car1", "wheel_1_yellow_car"));
		// Inside upperCollider wheel 2 gets 24, and leaving it brings wheel 1 back to 8.
		Send ("upperCollider", "OnTriggerStay", "playing_Car1");
		Assert.Equal (24f, Torque ("playing_Car1", "wheel_2_yellow_car"));
		Send ("upperCollider", "OnTriggerExit", "playing_Car1");
		Assert.Equal (8f, Torque ("playing_Car1", "wheel_1_yellow_car"));
		// Cars load in order. Each parked car becomes a frozen child of the trailer, and the
		// throttle passes to the next car at 8.
		for (int i = 1; i <= 3; i++) {
			Assert.Equal (i, mode4_gameController.currentCarNo);
			Drive ("playing_Car" + i, "parking_area" + colours[i - 1]);
			GameObject car = GameObject.Find ("playing_Car" + i);
			Assert.Equal ("trailer", car.transform.parent.name);
			Assert.True (car.rigidbody.isKinematic);
			if (i < 3)
				Assert.Equal (8f, Torque ("playing_Car" + (i + 1), "wheel_1_yellow_car"));
		}
		// After the third car, control passes to the trailer, now unfrozen with torque 6. yP and
		// upperCollider are hidden.
		Assert.True (mode4_gameController.isTruck);
		Assert.Equal ("truck-selection-button", Host.Find<UISprite> ("selectionBtn").spriteName);
		Assert.False (GameObject.Find ("trailer").rigidbody.isKinematic);
		Assert.Equal (6f, Torque ("trailer", "left_col"));
		Assert.False (Shown ("yP") || Shown ("upperCollider"));
	}

	[Fact]
	public void LoadedTruckParkedCompletesTheLevelOrSendsTheCarsToTheirFinalBays () {
		Play (2, 2);
		// Two cars on their colour bays, then the trailer on its bay, complete level 2 with three
		// stars and send a score of 500.
		Drive ("playing_Car1", "parking_areaRed");
		Drive ("playing_Car2", "parking_areaYellow");
		Drive ("trailer", "truckParkingArea");
		Host.Frames (3f);
		Assert.True (Shown ("level_completePrompt") && Shown ("s3_in") && !Shown ("InGame_btns"));
		Assert.Equal (1500, PlayerPrefs.GetInt ("total_money"));
		Assert.Equal (13, PlayerPrefs.GetInt ("total_stars"));
		Assert.True (PlayerPrefsX.GetBoolArray ("isLevelUnockMode4")[2]);
		Assert.Equal (3, PlayerPrefsX.GetIntArray ("NoOfStars_4")[1]);
		Assert.Contains ("submitScoreOnGBoard(500, Best Score)", AndroidJavaObject.calls);
		// A further 8 s let the money label finish at 500.
		Host.Frames (8f);
		Assert.Equal ("500", GameObject.Find ("moneyLbl").GetComponent<UILabel> ().text);

		// Level 8 with worn vehicles: 1 star, the best 2 kept, no new high score.
		PlayerPrefs.SetFloat ("CarHealth", 0.3f);
		// Worn vehicles and a stored best of 2 at index 7 for level 8, all set before Play loads
		// home.
		PlayerPrefs.SetFloat ("TruckHealth", 0.3f);
		PlayerPrefsX.SetIntArray ("NoOfStars_4", new int[] { 3, 0, 0, 0, 0, 0, 0, 2, 0, 0 });
		Play (8, 2);
		Drive ("playing_Car1", "parking_areaRed");
		Drive ("playing_Car2", "parking_areaYellow");
		Drive ("trailer", "truckParkingArea");
		// From level 7 the parked trailer shows help_prompt2 instead of completing.
		Assert.True (Shown ("help_prompt2") && !Shown ("level_completePrompt"));
		for (int i = 1; i <= 2; i++) {
			// One selection press comes before car 1 moves. Each car then leaves its colour bay on
			// the trailer for its numbered final bay.
			if (i == 1)
				Send ("gameController", "CarSelectionBtn");
			Drive ("playing_Car" + i, "parking_area" + i, "parking_area" + colours[i - 1]);
		}
		Host.Frames (2f);
		Assert.True (Shown ("level_completePrompt") && Shown ("s1_in") && !Shown ("s2_in"));
		// Totals carry over from level 2: money goes from 1500 to 1790 and stars from 13 to 14, so
		// one star is earned. The only submitted score is still level 2's.
		Assert.Equal (1790, PlayerPrefs.GetInt ("total_money"));
		Assert.Equal (14, PlayerPrefs.GetInt ("total_stars"));
		Assert.True (PlayerPrefsX.GetBoolArray ("isLevelUnockMode4")[8]);
		Assert.Equal (2, PlayerPrefsX.GetIntArray ("NoOfStars_4")[7]);
		Assert.Single (AndroidJavaObject.calls, c => c.StartsWith ("submitScore"));
	}

	[Fact]
	public void HealthAtZeroAsksForRepairYesRefillsForTenStarsNoFails () {
		// Car health 0.1 and trailer health 0.2. One hit with a single contact point raises the
		// repair prompt for the car.
		PlayerPrefs.SetFloat ("CarHealth", 0.1f);
		PlayerPrefs.SetFloat ("TruckHealth", 0.2f);
		Play (2, 2);
		GameObject enemy = Add ("enemy");
		enemy.tag = "enemies";
		Collision hit = new Collision { gameObject = enemy, contacts = new ContactPoint[] { new ContactPoint () } };
		GameObject.Find ("playing_Car1").SendMessage ("OnCollisionEnter", hit);
		Host.Frames (0.1f);
		Assert.True (Shown ("level_repairPrompt") && GameObject.Find ("playing_Car1").rigidbody.isKinematic);
		Send ("gameController", "continueYes_btn");
		Assert.Equal (0, PlayerPrefs.GetInt ("total_stars"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("CarHealth"));
		Assert.Equal (1f, Host.Find<UISlider> ("progress_bar").value);
		Assert.False (Shown ("level_repairPrompt") || GameObject.Find ("playing_Car1").rigidbody.isKinematic);

		// Two presses pass car 2 and reach the trailer, whose hit drops health2 to 0. With the
		// stars already spent, Yes only adds the sorry prompt, and No then fails the level.
		Send ("gameController", "CarSelectionBtn");
		Send ("gameController", "CarSelectionBtn");
		GameObject.Find ("trailer").SendMessage ("OnCollisionEnter", hit);
		Host.Frames (0.1f);
		Assert.Equal (0f, playerMode4.health2);
		Send ("gameController", "continueYes_btn");
		Assert.True (Shown ("sorry_prompt") && Shown ("level_repairPrompt"));
		Send ("gameController", "continueNo_btn");
		Assert.True (Shown ("level_failedPrompt") && !Shown ("level_repairPrompt"));

		// Replayed with the truck still wrecked: a car is driven, and Yes refills the truck too.
		PlayerPrefs.SetInt ("total_stars", 10);
		// The replay clears the scene, so Host.Load rebuilds it. The 10 stars set above are all
		// spent by the Yes.
		Send ("gameController", "replayPauseBtn");
		Host.Load ("mode4_toy2", () => Build (2, 2));
		Assert.True (Shown ("level_repairPrompt") && !mode4_gameController.isTruck);
		Send ("gameController", "continueYes_btn");
		Assert.False (Shown ("level_repairPrompt"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("TruckHealth"));
		Assert.Equal (1f, Host.Find<UISlider> ("progress_bar").value);
		Assert.Equal (0, PlayerPrefs.GetInt ("total_stars"));
	}

	static void OnMap (string player, string destination) {
		// Each of the two must have a box at y = 106 − (z − 38) / 2.25: 114 for car 1 at z 20, and
		// about 96.2 for the trailer at z 60. player must also be the minimap target.
		foreach (string n in new string[] { player, destination })
			Assert.Contains (GUI.boxes, b => Math.Abs (b.y - 106f + (GameObject.Find (n).transform.position.z - 38f) / 2.25f) < 0.01f);
		Assert.Equal (player, Host.Find<KGFMapSystem> ("KGFMapSystem").itsDataModuleMinimap.itsGlobalSettings.itsTarget.name);
	}

	[Fact]
	public void PauseResumeReplayRepairCameraSelectionAndMap () {
		// Selection cycles car 1, car 2, trailer, car 1. The car not being driven is frozen, and
		// the trailer's turn targets its bay and switches the selection sprite.
		Play (2, 2);
		OnMap ("playing_Car1", "trailer");
		Send ("gameController", "cameraHandleBtn");
		Assert.True (mode4_gameController.iscam1 && Shown ("Main Camera") && !Shown ("Main Camera2"));
		Send ("gameController", "CarSelectionBtn");
		OnMap ("playing_Car2", "trailer");
		Assert.True (GameObject.Find ("playing_Car1").rigidbody.isKinematic && !GameObject.Find ("playing_Car2").rigidbody.isKinematic);
		Send ("gameController", "CarSelectionBtn");
		OnMap ("trailer", "truckParkingArea");
		Assert.Equal ("truck-selection-button", Host.Find<UISprite> ("selectionBtn").spriteName);
		Send ("gameController", "CarSelectionBtn");
		Assert.Equal (1, mode4_gameController.currentCarNo);

		Send ("gameController", "pauseBtn");
		Assert.True (Time.timeScale == 0f && Shown ("level_pausedPrompt") && !Shown ("pauseBtn"));
		Assert.Contains ("hideAds(False)", AndroidJavaObject.calls);
		Send ("gameController", "resumeBtn");
		Assert.True (Time.timeScale == 1f && !Shown ("level_pausedPrompt") && Shown ("pauseBtn"));
		// Replay loads mode4_toy2 without the built objects, so Host.Load rebuilds it before the
		// next sends.
		Send ("gameController", "replayPauseBtn");
		Assert.True (Application.loadedLevelName == "mode4_toy2" && !Shown ("trailer"));

		Host.Load ("mode4_toy2", () => Build (2, 2));
		Send ("gameController", "pauseBtn");
		Send ("gameController", "main_btn_fn");
		Assert.True (Application.loadedLevelName == "home" && Time.timeScale == 1f && !manager.isWheelDis);
		Host.Load ("mode4_toy2", () => Build (2, 2));
		// reload_btn goes home with toy_gameController.inGameService set and the level name stored
		// in toy_gameController.name.
		Send ("gameController", "reload_btn");
		Assert.Equal ("home", Application.loadedLevelName);
		Assert.True (toy_gameController.inGameService);
		Assert.Equal ("mode4_toy2", toy_gameController.name);
	}
}
