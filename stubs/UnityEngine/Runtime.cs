// Stand-in for Unity's global services: Time, Application (level loading), PlayerPrefs (kept
// in memory), Resources (the game's blank placeholders), Debug, Screen (a fixed 1280 x 720
// screen), Handheld and AudioListener.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Application {
		internal static string pendingLevel;

		public static string loadedLevelName { get; internal set; }

		// The level loads at the end of the frame; scenes are not shipped, so it comes up empty
		// for the host to build.
		public static void LoadLevel (string name) {
			pendingLevel = name;
		}

		internal static void FinishLoad () {
			Engine.UnloadScene ();
			loadedLevelName = pendingLevel;
			pendingLevel = null;
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static bool HasKey (string key) {
			return prefs.ContainsKey (key);
		}

		public static void DeleteKey (string key) {
			prefs.Remove (key);
		}

		public static void DeleteAll () {
			prefs.Clear ();
		}

		public static void SetInt (string key, int value) {
			prefs[key] = value;
		}

		public static int GetInt (string key) {
			return GetInt (key, 0);
		}

		public static int GetInt (string key, int defaultValue) {
			object value;
			return prefs.TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetFloat (string key, float value) {
			prefs[key] = value;
		}

		public static float GetFloat (string key) {
			return GetFloat (key, 0f);
		}

		public static float GetFloat (string key, float defaultValue) {
			object value;
			return prefs.TryGetValue (key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetString (string key, string value) {
			prefs[key] = value;
		}

		public static string GetString (string key) {
			object value;
			return prefs.TryGetValue (key, out value) && value is string ? (string)value : "";
		}
	}

	public static class Resources {
		// Resources/<path>.txt beside the game names the placeholder: its type, and for a
		// GameObject the components on it.
		public static Object Load (string path) {
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists (file))
				return null;
			string[] names = File.ReadAllText (file).Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			Type type = Type.GetType ("UnityEngine." + names[0]);
			if (type != typeof(GameObject)) {
				Object asset = (Object)Activator.CreateInstance (type);
				asset.name = path;
				return asset;
			}
			GameObject prefab = new GameObject (path, false);
			for (int i = 1; i < names.Length; i++) {
				Component c = (Component)Activator.CreateInstance (Type.GetType ("UnityEngine." + names[i]));
				c.gameObject = prefab;
				prefab.components.Add (c);
			}
			return prefab;
		}

		public static T Load<T> (string path) where T : Object {
			return Load (path) as T;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Handheld {
		public static void Vibrate () {
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}
}
