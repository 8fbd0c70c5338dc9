/*
 * Creates, by name, the objects that the home scene's scripts look up. Add makes one named object
 * under a parent or at the root, and Label, Bar and LevelButtons put UI parts on such objects.
 * Build lays out the whole tree in one pass. It adds SoundController, Controller_Fading,
 * rateUs_feedBack, home and manager as components and fills the fields it sets on them, while the
 * prompts and panels get no components. A StoreManager already in the scene is kept, so a later
 * Build adds no second one.
 */
using UnityEngine;

/// <summary>
/// The home scene as the host builds it: the objects that manager, StoreManagerScript, home,
/// SoundController, Controller_Fading and rateUs_feedBack look up, with those scripts on them.
/// </summary>
public static class HomeScene {

	/// <summary>
	/// Creates an empty object and parents it, with null leaving it at the scene root; all the
	/// helpers and Build go through here, so the names given are the ones GameObject.Find later
	/// matches.
	/// </summary>
	public static GameObject Add (string name, Transform parent) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		return go;
	}

	static GameObject Label (string name, Transform parent) {
		GameObject go = Add (name, parent);
		go.AddComponent<UILabel> ();
		return go;
	}

	/// <summary>
	/// A root slider object with a child named Foreground that holds a sprite.
	/// </summary>
	static GameObject Bar (string name) {
		GameObject bar = Add (name, null);
		bar.AddComponent<UISlider> ();
		Add ("Foreground", bar.transform).AddComponent<UISprite> ();
		return bar;
	}

	/// <summary>
	/// Ten buttons named 1 to 10 under a panel named from the mode, so mode 2 gives mode2_levels
	/// with children 1 to 10, and button i sits at index i - 1. Each button gets a collider, a
	/// sprite, a lock child and a stars child with s1_shine, s2_shine and s3_shine under it.
	/// </summary>
	static GameObject[] LevelButtons (int mode) {
		GameObject panel = Add ("mode" + mode + "_levels", null);
		GameObject[] buttons = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			buttons[i] = Add ((i + 1).ToString (), panel.transform);
			buttons[i].AddComponent<BoxCollider> ();
			buttons[i].AddComponent<UISprite> ();
			Add ("lock", buttons[i].transform);
			GameObject stars = Add ("stars", buttons[i].transform);
			Add ("s1_shine", stars.transform);
			Add ("s2_shine", stars.transform);
			Add ("s3_shine", stars.transform);
		}
		return buttons;
	}

	public static void Build () {
		GameObject sound = Add ("SoundController", null);
		sound.AddComponent<AudioSource> ();
		Add ("BG", sound.transform).AddComponent<AudioSource> ();
		sound.AddComponent<SoundController> ();
		// The fader gets a 1×1 texture so that its OnGUI has something to draw over the screen.
		Add ("Fading", null).AddComponent<Controller_Fading> ().fadeOutTexture = new Texture2D (1, 1);
		// The store object is looked up by its name, and a new one is added only when that lookup
		// finds nothing.
		if (GameObject.Find ("StoreManager") == null)
			Add ("StoreManager", null).AddComponent<StoreManagerScript> ();

		GameObject modes = Add ("modes", null);
		for (int m = 1; m <= 4; m++)
			Add (m.ToString (), modes.transform).AddComponent<UISprite> ();
		Label ("TotalCash", null);
		Label ("TotalStars", null);
		Bar ("progress_barCAr");
		Bar ("progress_bartruck");
		Transform service = Add ("service_pg", null).transform;
		Label ("servicePanelLbl", service);
		Add ("cashSprite", service);
		Transform truckService = Add ("truck_service_pg", null).transform;
		Label ("truck_serviceLbl", truckService);
		Add ("cashSpriteT", truckService);
		Label ("nextLbl", Add ("next_prompt", null).transform);
		Transform upgrade = Add ("upgradation_pg", null).transform;
		Label ("mints", upgrade);
		Label ("sec", upgrade);
		Label ("miliSec", upgrade);
		// These prompts are bare objects with no components; only their names are there to be
		// found.
		foreach (string prompt in new string[] { "buyCash_prompt", "buyStar_prompt", "SorryPrompt", "SorryPrompt2", "SorryPrompt3", "successFully_upgraded" })
			Add (prompt, null);

		GameObject rate = Add ("rate_us_prompt_new", null);
		// The feedback prompt is a child of the rate-us prompt, and rateUs_feedBack is handed that
		// parent through rate_us_prompt_new.
		GameObject feedback = Add ("feedBack_prompt", rate.transform);
		Label ("Label", Add ("mail_box", Add ("Panel", feedback.transform).transform).transform);
		GameObject send = Add ("sendBtn", feedback.transform);
		Add ("feedBackText", send.transform);
		feedback.AddComponent<rateUs_feedBack> ().rate_us_prompt_new = rate;

		Add ("home", null).AddComponent<home> ();
		// The four button arrays are set just after AddComponent; Start comes at a later frame,
		// since Engine.Frame runs it for behaviours not yet started, so Start sees them.
		manager game = Add ("manager", null).AddComponent<manager> ();
		game.levelBtnMode1 = LevelButtons (1);
		game.levelBtnMode2 = LevelButtons (2);
		game.levelBtnMode3 = LevelButtons (3);
		game.levelBtnMode4 = LevelButtons (4);
	}
}
