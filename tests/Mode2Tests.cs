/*
 * Tests the mode 2 level scripts by sending them the messages their buttons, triggers and
 * collisions would send and running frames through Host.Frames. It then checks object states,
 * PlayerPrefs and the calls AndroidJavaObject recorded. Level builds each scene by hand and
 * records its objects by name in o. Park, Hit, Tyre and Shown reach the objects by those names,
 * and gc receives the button messages. Car i and bay i both sit at x 50 × i, with the bay 100
 * further along z.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Mode 2 levels: the host builds the level scene (cars, their bays, controls and prompts) after
// the home scene has saved the player's progress.
public class Mode2Tests {
	/// <summary>
	/// Indexed by car number minus one, like marks, so Level takes at most four cars. Each bay
	/// starts in its colour here.
	/// </summary>
	static readonly Color[] idle = { Color.red, new Color (1f, .8f, 0f, 1f), Color.white, new Color (1f, 0f, 1f, 1f) };
	static readonly string[] marks = { "Red", "Yellow", "White", "Pink" };
	/// <summary>
	/// Names repeated per car, such as carIndicator, smoke and the wheel names, are overwritten
	/// here. So only unique names like playing_Car2 or parking_area1 are looked up in it.
	/// </summary>
	readonly Dictionary<string, GameObject> o = new Dictionary<string, GameObject> ();
	/// <summary>
	/// The GameController from the latest Level call. Each rebuild of a level replaces it.
	/// </summary>
	GameObject gc;

	/// <summary>
	/// Every test starts from Host.FreshStart with the home scene loaded, the step the level scenes
	/// are built after.
	/// </summary>
	public Mode2Tests () {
		Host.FreshStart ();
		Host.Load ("home", HomeScene.Build);
	}

	GameObject Add (string name, GameObject parent) {
		return o[name] = HomeScene.Add (name, parent == null ? null : parent.transform);
	}

	void Icon (string name, GameObject parent) {
		GameObject icon = Add (name, parent);
		// The icon object serves as its own map representation.
		icon.AddComponent<KGFMapIcon> ().itsDataMapIcon.itsRepresentation = icon;
	}

	void Level (int level, int cars) {
		// Set before the load, as the home screen's level choice would be.
		manager.currentLevel = level;
		Host.Load ("mode2_toy" + level, () => {
			GameObject sound = Add ("SoundController", null);
			sound.AddComponent<AudioSource> ();
			sound.AddComponent<SoundController> ();
			foreach (string name in new[] { "ArrowCamera", "ArrowCamera2", "level_pausedPrompt", "level_repairPrompt", "sorry_prompt", "level_failedPrompt", "help_prompt", "help_prompt2", "Main Camera", "Main Camera2" })
				Add (name, null);
			Add ("pauseBtn", Add ("InGame_btns", null));
			GameObject done = Add ("level_completePrompt", null);
			for (int s = 1; s <= 3; s++)
				Add ("s" + s + "_in", done).AddComponent<ParticleSystem> ();
			Add ("moneyLbl", done).AddComponent<UILabel> ();
			Add ("progress_bar", null).AddComponent<UISlider> ();
			Add ("wheel", null).AddComponent<wheelrotate> ();
			Add ("KGFMapSystem", null).AddComponent<KGFMapSystem> ();
			for (int i = 1; i <= cars; i++) {
				// Car i and its bay i are made together. The bay's particle colour and marker name
				// come from idle and marks at i - 1.
				GameObject car = Add ("playing_Car" + i, null), bay = Add ("parking_area" + i, null);
				car.tag = "car";
				car.AddComponent<Rigidbody> ();
				car.AddComponent<playermode2> ();
				Icon ("carIndicator", car);
				Add ("smoke", car);
				foreach (string set in new[] { "Tyre_Colliders", "Tyre_Transform" }) {
					GameObject tyres = Add (set, car);
					for (int w = 1; w <= 4; w++) {
						GameObject tyre = Add ("wheel_" + w + "_yellow_car", tyres);
						// Both tyre sets get the same four names, but only Tyre_Colliders holds
						// WheelColliders, which Tyre reads.
						if (set == "Tyre_Colliders")
							tyre.AddComponent<WheelCollider> ();
					}
				}
				bay.tag = "parkingArea";
				bay.AddComponent<ParticleSystem> ().startColor = idle[i - 1];
				bay.AddComponent<mode2_parkingArea> ();
				Icon ("destIndication", bay);
				Add ("parking_area" + marks[i - 1], bay);
				// Car 2 is therefore 50 further in x than car 1, which the map test sees as a
				// 20-pixel shift.
				car.transform.position = new Vector3 (50 * i, 0f, 0f);
				bay.transform.position = new Vector3 (50 * i, 0f, 100f);
			}
			gc = Add ("GameController", null);
			gc.AddComponent<AudioSource> ();
			gc.AddComponent<mode2_gameController> ();
			gc.AddComponent<mode2_CarController> ();
			Add ("minimap", null).AddComponent<MiniMapMultiCar> ().pickPoints = new Transform[0];
		});
	}

	WheelCollider Tyre (int car) {
		// Wheel 1's collider, whose motorTorque and steerAngle show what the controller drives.
		return o["playing_Car" + car].transform.Find ("Tyre_Colliders/wheel_1_yellow_car").GetComponent<WheelCollider> ();
	}

	// The car set at rest on the bay, which feels it in its trigger.
	void Park (int car, int bay) {
		o["playing_Car" + car].transform.position = o["parking_area" + bay].transform.position;
		// The bay is handed the car's wheel collider as the other collider. The following 0.04 s
		// of frames let the scripts react.
		o["parking_area" + bay].SendMessage ("OnTriggerStay", Tyre (car));
		Host.Frames (0.04f);
	}

	bool[] Shown (string prefix, string icon) {
		// Reads the active state of the named child under prefix1 to prefix3, so it covers only
		// the first three cars or bays.
		return new[] { 1, 2, 3 }.Select (i => o[prefix + i].transform.Find (icon).gameObject.activeSelf).ToArray ();
	}

	void Hit (int times) {
		// One enemy-tagged object hits car 1 the given number of times, followed by 0.02 s of
		// frames.
		GameObject enemy = new GameObject ("enemy") { tag = "enemies" };
		for (int i = 0; i < times; i++)
			o["playing_Car1"].SendMessage ("OnCollisionEnter", new Collision { gameObject = enemy });
		Host.Frames (0.02f);
	}

	[Fact]
	public void TheSelectedCarDrivesAndTheMapFollowsIt () {
		Level (2, 2);
		// Throttle on and the wheel dragged by 90. After 1.2 s car 1 has torque 12 and steering
		// 7.5, and car 2 has none.
		gc.SendMessage ("speedBtn");
		o["wheel"].SendMessage ("OnDrag", new Vector2 (90f, 0f));
		Host.Frames (1.2f);
		Assert.Equal (12f, Tyre (1).motorTorque);
		Assert.Equal (7.5f, Tyre (1).steerAngle);
		Assert.Equal (0f, Tyre (2).motorTorque);
		Tyre (1).rpm = 120f; // 6 x 0.5 x 120 x 60 / 1000 = 21.6, past the top speed of 20
		Host.Frames (0.02f);
		// Above the top speed the torque falls to zero.
		Assert.Equal (0f, Tyre (1).motorTorque);
		// Selection moves both the throttle and the minimap target to car 2.
		gc.SendMessage ("CarSelectionBtn");
		Host.Frames (0.02f);
		Assert.Equal (12f, Tyre (2).motorTorque);
		Assert.Same (o["playing_Car2"], o["KGFMapSystem"].GetComponent<KGFMapSystem> ().itsDataModuleMinimap.itsGlobalSettings.itsTarget);
	}

	[Fact]
	public void EachCarParksOnItsOwnBayThenControlPasses () {
		Level (2, 3);
		// Car 2 on bay 1 is the wrong car. Car 1 still moving on its own bay does not count
		// either: it parks only at rest.
		Park (2, 1);
		o["playing_Car1"].rigidbody.velocity = new Vector3 (0f, 0f, 1f);
		Park (1, 1);
		Assert.Equal (1, mode2_gameController.currentCarNo);
		o["playing_Car1"].rigidbody.velocity = Vector3.zero;
		Park (1, 1);
		// Parking turns the bay green, retags car 1 as an enemy, freezes it, and passes control
		// and both indicators to car 2.
		Assert.Equal (Color.green, o["parking_area1"].GetComponent<ParticleSystem> ().startColor);
		Assert.Equal (2, mode2_gameController.currentCarNo);
		Assert.Equal ("enemies", o["playing_Car1"].tag);
		Assert.True (o["playing_Car1"].rigidbody.isKinematic);
		Assert.False (o["playing_Car2"].rigidbody.isKinematic);
		Assert.Equal (new[] { false, true, false }, Shown ("playing_Car", "carIndicator"));
		Assert.Equal (new[] { false, true, false }, Shown ("parking_area", "destIndication"));
		// Selection runs 2, then 3, then wraps to car 1 although it is parked. That unfreezes car
		// 1 and shows bay 1's indicator again.
		gc.SendMessage ("CarSelectionBtn");
		Assert.Equal (3, mode2_gameController.currentCarNo);
		gc.SendMessage ("CarSelectionBtn");
		Host.Frames (0.02f);
		Assert.Equal (new[] { true, false, false }, Shown ("parking_area", "destIndication"));
		Assert.False (o["playing_Car1"].rigidbody.isKinematic);
	}

	[Fact]
	public void AllCarsParkedCompleteTheLevelAndNextLoadsTheNextOne () {
		// Health 0.75 feeds both the money and the score asserted below.
		PlayerPrefs.SetFloat ("CarHealth", .75f);
		Level (2, 4);
		for (int i = 1; i <= 4; i++) {
			Park (i, i);
			// The prompt shows only once the fourth car parks.
			Assert.Equal (i == 4, o["level_completePrompt"].activeSelf);
			Assert.False (mode2_parkingArea.isLevelComplete); // car 2 does not park last
		}
		Assert.Equal (1175, PlayerPrefs.GetInt ("total_money")); // 1000 + 100 + 75
		Assert.Equal (12, PlayerPrefs.GetInt ("total_stars"));
		Assert.Equal (2, PlayerPrefsX.GetIntArray ("NoOfStars_2")[1]);
		Assert.True (PlayerPrefsX.GetBoolArray ("isLevelUnockMode2")[2]);
		Assert.Contains ("submitScoreOnGBoard(500, Best Score)", AndroidJavaObject.calls); // 200 + 75 x 4
		Assert.Contains ("hideAds(False)", AndroidJavaObject.calls);
		// After 4 s two stars show, not three, and the label has counted only partway to 500. A
		// further 8 s finish it.
		Host.Frames (4f);
		Assert.True (o["s2_in"].activeSelf);
		Assert.False (o["s3_in"].activeSelf);
		Assert.InRange (int.Parse (o["moneyLbl"].GetComponent<UILabel> ().text), 2, 201); // one a frame
		Host.Frames (8f);
		Assert.Equal ("500", o["moneyLbl"].GetComponent<UILabel> ().text);
		// next_btn loads the following level, mode2_toy3.
		gc.SendMessage ("next_btn");
		Host.Frames (1f);
		Assert.Equal ("mode2_toy3", Application.loadedLevelName);
	}

	[Fact]
	public void AWeakerResultOnTheLastLevelKeepsTheBestAndTheAdsOff () {
		// Level 10 (index 9) already has a best of 3 stars, the high score is 10000 and ads are
		// removed. Home is reloaded after these are set.
		PlayerPrefsX.SetIntArray ("NoOfStars_2", new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 3 });
		PlayerPrefs.SetInt ("highest_Score", 10000);
		PlayerPrefs.SetInt ("isRemoveAds", 1);
		PlayerPrefs.SetFloat ("CarHealth", .3f);
		Host.Load ("home", HomeScene.Build);
		Level (10, 2);
		Park (1, 1);
		Park (2, 2);
		Assert.True (o["level_completePrompt"].activeSelf);
		// Health 0.3 gives 1000 + 100 + 30 in money and a score of 200 + 30 × 4 = 320. That is
		// below the best of 10000, so no score is sent, and with ads removed hideAds(False) is
		// never called.
		Assert.Equal (1130, PlayerPrefs.GetInt ("total_money"));
		Assert.Equal (11, PlayerPrefs.GetInt ("total_stars"));
		Assert.Equal (3, PlayerPrefsX.GetIntArray ("NoOfStars_2")[9]);
		Assert.DoesNotContain (AndroidJavaObject.calls, c => c.StartsWith ("submitScore") || c == "hideAds(False)");
	}

	[Fact]
	public void HealthAtZeroAsksForARepairWithStars () {
		// With health at 0.1, a single hit raises the repair prompt and freezes car 1.
		PlayerPrefs.SetFloat ("CarHealth", .1f);
		Level (2, 2);
		Hit (1);
		Assert.True (o["level_repairPrompt"].activeSelf);
		Assert.True (o["playing_Car1"].rigidbody.isKinematic);
		// Yes restores play with a full bar. Eleven more hits empty the health again, and this
		// time Yes only shows the sorry prompt, after which No fails the level.
		gc.SendMessage ("continueYes_btn");
		Host.Frames (0.02f);
		Assert.False (o["level_repairPrompt"].activeSelf);
		Assert.True (o["InGame_btns"].activeSelf);
		Assert.False (o["playing_Car1"].rigidbody.isKinematic);
		Assert.Equal (1f, o["progress_bar"].GetComponent<UISlider> ().value);
		Assert.Equal (0, PlayerPrefs.GetInt ("total_stars"));
		Hit (11);
		Assert.Equal (0f, PlayerPrefs.GetFloat ("CarHealth"));
		gc.SendMessage ("continueYes_btn");
		Assert.True (o["sorry_prompt"].activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("total_stars"));
		gc.SendMessage ("continueNo_btn");
		Host.Frames (0.02f);
		Assert.True (o["level_failedPrompt"].activeSelf);
		Assert.False (o["level_repairPrompt"].activeSelf);
	}

	[Fact]
	public void HelpCameraMapPauseAndTheWaysOut () {
		// Level 1 opens with help shown and the wheel hidden until tapToStr_btn. A second help
		// shows by 2.1 s and is gone 4 s later.
		Level (1, 2);
		Assert.True (o["help_prompt"].activeSelf);
		Assert.False (o["wheel"].activeSelf);
		gc.SendMessage ("tapToStr_btn");
		Assert.False (o["help_prompt"].activeSelf);
		Assert.True (o["wheel"].activeSelf);
		Host.Frames (2.1f);
		Assert.True (o["help_prompt2"].activeSelf);
		Host.Frames (4f);
		Assert.False (o["help_prompt2"].activeSelf);

		// Each press toggles which of the two main cameras is active.
		gc.SendMessage ("cameraHandleBtn");
		Assert.True (o["Main Camera"].activeSelf && !o["Main Camera2"].activeSelf);
		gc.SendMessage ("cameraHandleBtn");
		Assert.True (o["Main Camera2"].activeSelf && !o["Main Camera"].activeSelf);

		// The first GUI box is the driven car on the minimap, and the last box is its bay.
		float x = GUI.boxes[0].x;
		gc.SendMessage ("CarSelectionBtn");
		Host.Frames (0.04f);
		Assert.Equal (x + 20f, GUI.boxes[0].x); // car 2 is 50 further: 50 x 200 / 500 on the map
		Assert.Equal (x + 20f, GUI.boxes[GUI.boxes.Count - 1].x); // and so is its bay

		// Pause stops time and swaps the pause button for the prompt, and resume undoes both.
		gc.SendMessage ("pauseBtn");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (o["level_pausedPrompt"].activeSelf);
		Assert.False (o["pauseBtn"].activeSelf);
		gc.SendMessage ("resumeBtn");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (o["level_pausedPrompt"].activeSelf);
		Assert.True (o["pauseBtn"].activeSelf && o["wheel"].activeSelf);

		gc.SendMessage ("pauseBtn");
		// Replay from pause reloads the level with time back at 1 and the old objects gone. Level
		// therefore builds the scene again before the next checks.
		gc.SendMessage ("replayPauseBtn");
		Host.Frames (0.02f);
		Assert.Null (GameObject.Find ("InGame_btns"));
		Assert.Equal ("mode2_toy1", Application.loadedLevelName);
		Assert.Equal (1f, Time.timeScale);
		Level (1, 2);
		gc.SendMessage ("pauseBtn");
		gc.SendMessage ("main_btn_fn");
		Host.Frames (0.02f);
		Assert.Equal ("home", Application.loadedLevelName);
		Assert.Equal (1f, Time.timeScale);
		Level (1, 2);
		// reload_btn goes home, sets toy_gameController.inGameService and stores the level name in
		// toy_gameController.name.
		gc.SendMessage ("reload_btn");
		Host.Frames (0.02f);
		Assert.Equal ("home", Application.loadedLevelName);
		Assert.True (toy_gameController.inGameService);
		Assert.Equal ("mode2_toy1", toy_gameController.name);
	}
}
