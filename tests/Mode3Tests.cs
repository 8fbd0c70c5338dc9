/*
 * Tests the mode 3 scripts. The car drives onto the bay on the trailer and rides it while the
 * trailer drives to its own bay; from level 7 the car goes on to a second bay. Build creates every
 * object the scripts find by name and keeps the car, trailer and game controller in fields. Level
 * saves both healths, loads home, sets the level and loads the level scene with Build. Tests then
 * send trigger, collision and button messages and read the results back through GameObject.Find.
 */
using UnityEngine;
using Xunit;

// Mode 3: a level scene as the scripts look it up; the car at x 0, the trailer (with its bay)
// at 100, truckParkingArea at 200, parking_areaYellow2 (levels 7 to 10) at 300.
public class Mode3Tests {
	/// <summary>
	/// Set by each Build, so after a replay these fields point at the new scene's objects.
	/// </summary>
	GameObject car, truck, gc;

	public Mode3Tests () {
		Host.FreshStart ();
	}

	static GameObject Add (string name, GameObject parent) {
		return HomeScene.Add (name, parent == null ? null : parent.transform);
	}

	/// <summary>
	/// The representation is a separate root object named name_icon. On, given that name, tells
	/// whether the map shows the icon.
	/// </summary>
	static void Icon (string name, GameObject parent) {
		Add (name, parent).AddComponent<KGFMapIcon> ().itsDataMapIcon.itsRepresentation = Add (name + "_icon", null);
	}

	/// <summary>
	/// Every bay starts in idle yellow, placed at x, its only coordinate.
	/// </summary>
	static GameObject Bay (string name, GameObject parent, float x) {
		GameObject bay = Add (name, parent);
		bay.transform.position = new Vector3 (x, 0, 0);
		bay.AddComponent<ParticleSystem> ().startColor = new Color (1, 0.8f, 0, 1);
		return bay;
	}

	/// <summary>
	/// wheels is a comma-separated list, and each name gets a WheelCollider in both tyre sets.
	/// playerMode3 is added last, after the rigidbody and the audio source.
	/// </summary>
	static GameObject Body (string name, string tag, float x, string wheels) {
		GameObject body = Add (name, null);
		body.tag = tag;
		body.transform.position = new Vector3 (x, 0, 0);
		body.AddComponent<Rigidbody> ();
		body.AddComponent<AudioSource> ();
		foreach (string set in new string[] { "Tyre_Colliders", "Tyre_Transform" }) {
			GameObject tyres = Add (set, body);
			foreach (string w in wheels.Split (','))
				Add (w, tyres).AddComponent<WheelCollider> ();
		}
		body.AddComponent<playerMode3> ();
		return body;
	}

	void Build () {
		GameObject sound = Add ("SoundController", null);
		sound.AddComponent<AudioSource> ();
		Add ("BG", sound).AddComponent<AudioSource> ();
		sound.AddComponent<SoundController> ();
		// Plain named objects that the scripts look up or toggle, with no components.
		foreach (string n in "ArrowCamera,ArrowCamera2,trigerMain,leftSmoke,rightSmoke,triger,Main Camera,Main Camera2,level_pausedPrompt,pauseBtn,level_repairPrompt,sorry_prompt,level_completePrompt,InGame_btns,level_failedPrompt,help_prompt,help_prompt2,lower,park".Split (','))
			Add (n, null);
		for (int i = 1; i <= 3; i++)
			Add ("s" + i + "_in", null).AddComponent<ParticleSystem> ();
		Add ("selectionBtn", null).AddComponent<UISprite> ().spriteName = "car-selection-button";
		Add ("direct", null).AddComponent<UISprite> ().spriteName = "gear-D";
		Add ("moneyLbl", null).AddComponent<UILabel> ();
		Add ("progress_bar", null).AddComponent<UISlider> ();
		Add ("wheel", null).AddComponent<wheelrotate> ();
		Add ("KGFMapSystem", null).AddComponent<KGFMapSystem> ();
		car = Body ("playing_Car", "car", 0, "wheel_1_yellow_car,wheel_2_yellow_car,wheel_3_yellow_car,wheel_4_yellow_car");
		Add ("smoke", car);
		Icon ("carIndicator", car);
		car.AddComponent<mode3_CarController> ();
		truck = Body ("trailer", "truck", 100, "left_col,right_col,left_rearCol,right_rearCol,Object005,Object004");
		Add ("polySurface13", truck).AddComponent<MeshCollider> ();
		Icon ("truckIndicator", truck);
		Icon ("carParking", truck);
		// The car's bay is a child of the trailer, placed at the trailer's x.
		Bay ("parking_areaYellow", truck, 100).AddComponent<mode3_parkingArea> ();
		truck.AddComponent<trailerController> ();
		GameObject park = Bay ("truckParkingArea", null, 200);
		park.AddComponent<mode4_truckParkingArea> ();
		Icon ("truckParking", park);
		// Read here, so Level must set manager.currentLevel before it calls Build. Only levels 7
		// and up get the second car bay at x 300.
		if (manager.currentLevel >= 7) {
			GameObject last = Bay ("parking_areaYellow2", null, 300);
			last.AddComponent<mode3_parkingArea> ();
			Icon ("carParking", last);
		}
		gc = Add ("gameController", null);
		gc.AddComponent<mode3_gameController> ();
		Add ("miniMap", null).AddComponent<MiniMapTruck> ().pickPoints = new Transform[0];
	}

	// The home screen's saved progress, then the level, as the player comes to it.
	void Level (int level, float carHealth, float truckHealth) {
		PlayerPrefs.SetFloat ("CarHealth", carHealth);
		PlayerPrefs.SetFloat ("TruckHealth", truckHealth);
		Host.Load ("home", HomeScene.Build);
		manager.currentLevel = level;
		Host.Load ("mode3_toy" + level, Build);
	}

	// The body comes to rest on the bay.
	static void Stay (string bay, GameObject body) {
		// Moves the body onto the bay and hands the bay one of the body's wheel colliders as the
		// entering collider.
		body.transform.position = GameObject.Find (bay).transform.position;
		GameObject.Find (bay).SendMessage ("OnTriggerStay", body.GetComponentInChildren<WheelCollider> ());
		Host.Frames (0.04f);
	}

	static void Hit (GameObject body) {
		// Each call makes a new enemy-tagged object and sends a single collision.
		body.SendMessage ("OnCollisionEnter", new Collision { gameObject = new GameObject ("enemy") { tag = "enemies" } });
		Host.Frames (0.04f);
	}

	static bool On (string name) {
		// GameObject.Find finds only active objects, so this is false for hidden objects as well
		// as missing ones.
		return GameObject.Find (name) != null;
	}

	static float Bar () {
		// The health bar, which shows whichever vehicle is driven.
		return Host.Find<UISlider> ("progress_bar").value;
	}

	static float Torque (GameObject body, string wheel) {
		return body.transform.Find ("Tyre_Colliders/" + wheel).GetComponent<WheelCollider> ().motorTorque;
	}

	// The minimap's boxes, x on the map's scale: the first is the driven one, the last the target.
	static float MapX (bool target) {
		// Boxes sit at 796 + 0.4 × world x, so a box at 836 maps back to 100, the trailer.
		return (GUI.boxes[target ? GUI.boxes.Count - 1 : 0].x - 796) / 0.4f;
	}

	[Fact]
	public void CarOnTheTruckBayRidesItAndSelectSwapsTheDriven () {
		Level (2, 0.5f, 0.7f);
		// On the trailer's bay the car becomes the trailer's child. The map then targets the
		// trailer, the bar shows truck health 0.7, and the trailer bay's icon replaces the car
		// bay's.
		Stay ("parking_areaYellow", car);
		Assert.Same (truck.transform, car.transform.parent);
		Assert.Same (truck, Host.Find<KGFMapSystem> ("KGFMapSystem").itsDataModuleMinimap.itsGlobalSettings.itsTarget);
		Assert.Equal (0.7f, Bar ());
		Assert.True (On ("truckParking_icon") && !On ("carParking_icon"));
		// The throttle now drives the trailer's wheels, reaching about 4 within a second, and
		// leaves the car's wheels idle.
		car.SendMessage ("speedBtn");
		Host.Frames (1f);
		Assert.Equal (4f, Torque (truck, "left_col"), 1);
		Assert.Equal (0f, Torque (car, "wheel_1_yellow_car"));
		// Moving the trailer carries the parented car with it.
		truck.transform.position = new Vector3 (150, 0, 0);
		Assert.Equal (150f, car.transform.position.x);
		// Each select toggles between car and trailer, and the bar follows: 0.5, then 0.7.
		gc.SendMessage ("selectBtn");
		Assert.True (mode3_gameController.isCar);
		Assert.Equal (0.5f, Bar ());
		gc.SendMessage ("selectBtn");
		Assert.True (mode3_gameController.isTruck);
		Assert.Equal (0.7f, Bar ());
	}

	[Fact]
	public void LoadedTruckParkedCompletesLevelOrSendsTheCarOnFrom7 () {
		Level (2, 0.5f, 0.5f);
		Stay ("parking_areaYellow", car);
		Stay ("truckParkingArea", truck);
		Host.Frames (2f);
		Assert.True (On ("level_completePrompt"));
		Assert.Equal (1200, PlayerPrefs.GetInt ("total_money"));
		Assert.Equal (12, PlayerPrefs.GetInt ("total_stars"));
		// Star arrays are indexed by level − 1 and unlock arrays by level, so level 2 writes
		// NoOfStars_3[1] and unlocks entry [2].
		Assert.Equal (2, PlayerPrefsX.GetIntArray ("NoOfStars_3")[1]);
		Assert.True (PlayerPrefsX.GetBoolArray ("isLevelUnockMode3")[2]);
		Assert.Contains ("submitScoreOnGBoard(200, Best Score)", AndroidJavaObject.calls);
		// A further 3 s let the money label finish counting to 200.
		Host.Frames (3f);
		Assert.Equal ("200", GameObject.Find ("moneyLbl").GetComponent<UILabel> ().text);
		gc.SendMessage ("next_btn");
		Host.Frames (1f);
		Assert.Equal ("mode3_toy3", Application.loadedLevelName);

		// This is the same test, so totals carry over: money goes from 1200 to 1500 and stars from
		// 12 to 15 once level 7 completes.
		Level (7, 1f, 1f);
		gc.SendMessage ("tapToStr_btn");
		Stay ("parking_areaYellow", car);
		Stay ("truckParkingArea", truck);
		Host.Frames (2f);
		// From level 7 the parked trailer shows help_prompt2 instead of completing. After help2Ok
		// and a select back to the car, the car must still reach parking_areaYellow2.
		Assert.True (On ("help_prompt2"));
		Assert.False (On ("level_completePrompt"));
		gc.SendMessage ("help2Ok");
		gc.SendMessage ("selectBtn");
		Stay ("parking_areaYellow2", car);
		Host.Frames (2f);
		Assert.True (On ("level_completePrompt"));
		Assert.Equal (1500, PlayerPrefs.GetInt ("total_money"));
		Assert.Equal (15, PlayerPrefs.GetInt ("total_stars"));
		Assert.Equal (3, PlayerPrefsX.GetIntArray ("NoOfStars_3")[6]);
		Assert.True (PlayerPrefsX.GetBoolArray ("isLevelUnockMode3")[7]);
		Assert.Contains ("submitScoreOnGBoard(300, Best Score)", AndroidJavaObject.calls);
	}

	[Fact]
	public void AWorseRunEarnsOneStarKeepsTheBestAndSendsNoScore () {
		// Level 2 has a stored best of 3 and the high score is 500, both written before Level
		// loads home.
		PlayerPrefsX.SetIntArray ("NoOfStars_3", new int[] { 0, 3, 0, 0, 0, 0, 0, 0, 0, 0 });
		PlayerPrefs.SetInt ("highest_Score", 500);
		Level (2, 0.3f, 0.3f);
		Stay ("parking_areaYellow", car);
		Stay ("truckParkingArea", truck);
		// Health 0.3 on both vehicles earns one star (11 in total) and leaves the stored 3 in
		// place. The resulting score of 160 is below 500, so it is not sent.
		Assert.Equal (1160, PlayerPrefs.GetInt ("total_money"));
		Assert.Equal (11, PlayerPrefs.GetInt ("total_stars"));
		Assert.Equal (3, PlayerPrefsX.GetIntArray ("NoOfStars_3")[1]);
		Assert.DoesNotContain ("submitScoreOnGBoard(160, Best Score)", AndroidJavaObject.calls);
	}

	[Fact]
	public void HealthAtZeroAsksForRepair () {
		// Starts with 20 stars; the two repairs below leave 0.
		PlayerPrefs.SetInt ("total_stars", 20);
		Level (2, 0.1f, 0.2f);
		Hit (car);
		Assert.True (On ("level_repairPrompt"));
		// Yes refills the car's health and the bar to 1.
		gc.SendMessage ("continueYes_btn");
		Host.Frames (0.04f);
		Assert.False (On ("level_repairPrompt"));
		Assert.Equal (1f, Bar ());
		Assert.Equal (1f, PlayerPrefs.GetFloat ("CarHealth"));
		Stay ("parking_areaYellow", car);
		// With the car riding the trailer, a hit on the trailer at health 0.2 raises the prompt
		// for the trailer, and its Yes refills TruckHealth.
		Hit (truck);
		Assert.True (On ("level_repairPrompt"));
		gc.SendMessage ("continueYes_btn");
		Host.Frames (0.04f);
		Assert.False (On ("level_repairPrompt"));
		Assert.Equal (1f, Bar ());
		Assert.Equal (1f, PlayerPrefs.GetFloat ("TruckHealth"));
		Assert.Equal (0, PlayerPrefs.GetInt ("total_stars"));
		Assert.True (car.rigidbody.isKinematic); // still riding the truck bed
		Assert.Same (truck.transform, car.transform.parent);

		// Stars are now 0, so Yes shows the sorry prompt and No fails the level.
		Level (2, 0.1f, 1f);
		Hit (car);
		gc.SendMessage ("continueYes_btn");
		Assert.True (On ("sorry_prompt"));
		gc.SendMessage ("continueNo_btn");
		Host.Frames (0.04f);
		Assert.True (On ("level_failedPrompt"));
		Assert.False (On ("level_repairPrompt"));

		// The truck wrecked and No, then replay: the car is driven, and Yes refills the truck too.
		Level (2, 1f, 0.2f);
		Stay ("parking_areaYellow", car);
		Hit (truck);
		gc.SendMessage ("continueNo_btn");
		// 10 stars for the one repair after the replay, all spent by its Yes.
		PlayerPrefs.SetInt ("total_stars", 10);
		gc.SendMessage ("replayPauseBtn");
		Host.Frames (0.02f);
		// The replay reloads the level, and Build fills it again and resets car, truck and gc.
		Build ();
		Host.Frames (0.04f);
		// The rebuilt level opens on the repair prompt even though the car, not the trailer, is
		// driven.
		Assert.True (On ("level_repairPrompt") && mode3_gameController.isCar);
		gc.SendMessage ("continueYes_btn");
		Host.Frames (0.04f);
		Assert.False (On ("level_repairPrompt"));
		Assert.Equal (1f, PlayerPrefs.GetFloat ("TruckHealth"));
		Assert.Equal (1f, Bar ());
		Assert.Equal (0, PlayerPrefs.GetInt ("total_stars"));
	}

	[Fact]
	public void Level1HelpHoldsThrottleGearAndSelectUntilTheTrailerIsTapped () {
		// In level 1 the second help holds the gear at D and the torque at 0 until the trailer is
		// tapped. After that, the same two buttons give gear R and reverse torque.
		Level (1, 1f, 1f);
		Assert.True (On ("help_prompt"));
		gc.SendMessage ("tapToStr_btn");
		Host.Frames (0.04f);
		Assert.True (On ("help_prompt2"));
		car.SendMessage ("directBtn");
		car.SendMessage ("speedBtn");
		Host.Frames (0.5f);
		Assert.Equal ("gear-D", Host.Find<UISprite> ("direct").spriteName);
		Assert.Equal (0f, Torque (car, "wheel_1_yellow_car"));
		truck.SendMessage ("OnClick");
		Host.Frames (0.04f);
		Assert.False (On ("help_prompt2"));
		car.SendMessage ("directBtn");
		car.SendMessage ("speedBtn");
		Host.Frames (0.5f);
		Assert.Equal ("gear-R", Host.Find<UISprite> ("direct").spriteName);
		Assert.True (Torque (car, "wheel_1_yellow_car") < 0f);

		// Level 1 left during the help, then level 8 in the same run: select answers.
		Level (1, 1f, 1f);
		gc.SendMessage ("tapToStr_btn");
		Host.Frames (0.04f);
		// Pause and main_btn_fn leave level 1 while its help is still shown.
		gc.SendMessage ("pauseBtn");
		gc.SendMessage ("main_btn_fn");
		Level (8, 1f, 1f);
		gc.SendMessage ("selectBtn");
		Assert.True (mode3_gameController.isTruck);
	}

	[Fact]
	public void PauseResumeCameraReplayRepairAndMinimap () {
		// On the map the car starts at 0 with the trailer as target. After a select, the trailer
		// is at 100 and its bay at 200 is the target.
		Level (2, 1f, 1f);
		Assert.Equal (0f, MapX (false));
		Assert.Equal (100f, MapX (true));
		gc.SendMessage ("selectBtn");
		Host.Frames (0.04f);
		Assert.Equal (100f, MapX (false));
		Assert.Equal (200f, MapX (true));
		gc.SendMessage ("pauseBtn");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (On ("level_pausedPrompt"));
		gc.SendMessage ("resumeBtn");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (On ("level_pausedPrompt"));
		// The camera button toggles between the two main cameras.
		gc.SendMessage ("cameraHandleBtn");
		Assert.True (On ("Main Camera") && !On ("Main Camera2"));
		gc.SendMessage ("cameraHandleBtn");
		Assert.True (!On ("Main Camera") && On ("Main Camera2"));
		// Replay reloads mode3_toy2 and Build fills it so reload_btn can be sent. reload_btn goes
		// home with toy_gameController.inGameService set and the level name kept in
		// toy_gameController.name.
		gc.SendMessage ("replayPauseBtn");
		Host.Frames (0.02f);
		Assert.Equal ("mode3_toy2", Application.loadedLevelName);
		Build ();
		Host.Frames (0.02f);
		gc.SendMessage ("reload_btn");
		Host.Frames (0.02f);
		Assert.Equal ("home", Application.loadedLevelName);
		Assert.True (toy_gameController.inGameService);
		Assert.Equal ("mode3_toy2", toy_gameController.name);
	}
}
