using System;
using UnityEngine;

/// <summary>
/// Plays Unity's part for the game: loads the home scene, builds it and runs its frames. Each
/// argument "object:message[:argument object]" sends a message (a button's OnClick, or a
/// handler such as manager's serviceNextBtn) to an object of the scene, then runs frames for a
/// second. At the end it prints the saved figures and the loaded level.
/// </summary>
public static class Program {

	static void Second () {
		for (int i = 0; i < 50; i++) {
			string level = Application.loadedLevelName;
			Engine.Frame (0.02f);
			if (Application.loadedLevelName == "home" && level != "home")
				HomeScene.Build ();
		}
	}

	public static int Main (string[] args) {
		Application.LoadLevel ("home");
		Second ();
		foreach (string arg in args) {
			string[] parts = arg.Split (':');
			GameObject target = GameObject.Find (parts[0]);
			if (target == null || parts.Length < 2) {
				Console.Error.WriteLine ("no object for " + arg);
				return 1;
			}
			target.SendMessage (parts[1], parts.Length > 2 ? GameObject.Find (parts[2]) : null);
			Second ();
		}
		Console.WriteLine ("total cash: " + PlayerPrefs.GetInt ("total_money"));
		Console.WriteLine ("total stars: " + PlayerPrefs.GetInt ("total_stars"));
		Console.WriteLine ("car health: " + PlayerPrefs.GetFloat ("CarHealth"));
		Console.WriteLine ("truck health: " + PlayerPrefs.GetFloat ("TruckHealth"));
		Console.WriteLine ("loaded level: " + Application.loadedLevelName);
		return 0;
	}
}
