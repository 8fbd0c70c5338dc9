using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays Unity's part for the game: loads the home scene, builds it and runs its frames. Each
/// argument "object:message[:argument object]" sends a message (a button's OnClick, or a
/// handler such as manager's serviceNextBtn) to an object of the scene, then runs frames for a
/// second. An argument "object.field=value" sets a field of the object's script (or a static
/// field of the game's class of that name), as the inspector, the player's typing or an earlier
/// scene would; "PlayerPrefs.key=value" saves a number (a float if it has a point), as an
/// earlier game would have left it; a whole number N runs frames for N seconds.
/// At the end it prints the saved figures and the loaded level.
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

	static readonly string[] purchases = { "ProductID", "ActualCash", "isRemoveAds", "isInterestialAds" };

	static bool Set (string arg) {
		string[] parts = arg.Split (new char[] { '=' }, 2);
		int dot = parts[0].LastIndexOf ('.');
		string name = parts[0].Substring (0, Math.Max (dot, 0)), field = parts[0].Substring (dot + 1);
		int number;
		float fraction;
		// What a purchase gives stays the store's to give: nothing StoreManagerScript keeps.
		if (Array.IndexOf (purchases, field) >= 0)
			return false;
		if (name == "PlayerPrefs" && int.TryParse (parts[1], out number))
			PlayerPrefs.SetInt (field, number);
		else if (name == "PlayerPrefs" && float.TryParse (parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out fraction))
			PlayerPrefs.SetFloat (field, fraction);
		else {
			GameObject target = GameObject.Find (name);
			MonoBehaviour script = target == null ? null : target.GetComponent<MonoBehaviour> ();
			Type type = script != null ? script.GetType () : typeof(manager).Assembly.GetType (name);
			FieldInfo info = type == null ? null : type.GetField (field);
			if (info == null || (script == null && !info.IsStatic) || type == typeof(StoreManagerScript))
				return false;
			info.SetValue (script, Convert.ChangeType (parts[1], info.FieldType, CultureInfo.InvariantCulture));
		}
		return true;
	}

	public static int Main (string[] args) {
		Application.LoadLevel ("home");
		Second ();
		foreach (string arg in args) {
			int seconds;
			if (int.TryParse (arg, out seconds)) {
				for (int i = 0; i < seconds; i++)
					Second ();
				continue;
			}
			if (arg.Contains ("=")) {
				if (!Set (arg)) {
					Console.Error.WriteLine ("no field for " + arg);
					return 1;
				}
				continue;
			}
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
