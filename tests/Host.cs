using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The host's part in a test: a first start of the player (empty scene, empty PlayerPrefs,
/// the game's statics as at launch), frames, and button clicks.
/// </summary>
public static class Host {

	// The game's statics as they are at launch, before any test has run game code.
	static readonly List<KeyValuePair<FieldInfo, object>> launch = Statics ();

	static List<KeyValuePair<FieldInfo, object>> Statics () {
		List<KeyValuePair<FieldInfo, object>> values = new List<KeyValuePair<FieldInfo, object>> ();
		List<Type> types = new List<Type> (typeof(manager).Assembly.GetTypes ());
		types.AddRange (typeof(UISprite).Assembly.GetTypes ());
		foreach (Type type in types)
			foreach (FieldInfo field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly && !type.ContainsGenericParameters)
					values.Add (new KeyValuePair<FieldInfo, object> (field, field.GetValue (null)));
		return values;
	}

	public static void FreshStart () {
		Engine.Reset ();
		Prime31.GoogleIAB.requests.Clear ();
		foreach (KeyValuePair<FieldInfo, object> saved in launch)
			saved.Key.SetValue (null, saved.Value is Array ? ((Array)saved.Value).Clone () : saved.Value);
	}

	public static void Frames (float seconds) {
		for (float t = 0f; t < seconds - 1e-4f; t += 0.02f)
			Engine.Frame (0.02f);
	}

	// Loads a level at the end of a frame and builds its scene, as the player would.
	public static void Load (string level, Action build) {
		Application.LoadLevel (level);
		Engine.Frame (0.02f);
		build ();
		Engine.Frame (0.02f);
	}

	// NGUI's click: OnClick on the button, then the button's message to its target.
	public static void Click (string button, string target, string message) {
		GameObject.Find (button).SendMessage ("OnClick");
		GameObject.Find (target).SendMessage (message);
	}

	public static T Find<T> (string name) {
		return GameObject.Find (name).GetComponent<T> ();
	}
}
