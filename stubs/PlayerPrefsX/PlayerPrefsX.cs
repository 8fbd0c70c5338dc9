// Stand-in for PlayerPrefsX, the array extension of PlayerPrefs: an array is kept as one
// comma-separated string under its own key.
using System;
using UnityEngine;

public static class PlayerPrefsX {
	public static void SetIntArray (string key, int[] intArray) {
		PlayerPrefs.SetString (key, string.Join (",", intArray));
	}

	public static int[] GetIntArray (string key) {
		string saved = PlayerPrefs.GetString (key);
		return saved.Length == 0 ? new int[0] : Array.ConvertAll (saved.Split (','), int.Parse);
	}

	public static void SetBoolArray (string key, bool[] boolArray) {
		PlayerPrefs.SetString (key, string.Join (",", Array.ConvertAll (boolArray, b => b ? "1" : "0")));
	}

	public static bool[] GetBoolArray (string key) {
		string saved = PlayerPrefs.GetString (key);
		return saved.Length == 0 ? new bool[0] : Array.ConvertAll (saved.Split (','), s => s == "1");
	}
}
