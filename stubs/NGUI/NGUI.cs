// Stand-in for NGUI, the game's UI toolkit: labels, sliders and sprites as components. A click
// reaches a button as NGUI's OnClick message, which records the button's name in
// UISprite.BtnName.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISlider : MonoBehaviour {
	float sliderValue = 1f;

	// Kept within 0..1, as NGUI keeps it.
	public float value {
		get { return sliderValue; }
		set { sliderValue = Mathf.Clamp01 (value); }
	}
}

public class UISprite : MonoBehaviour {
	public static string BtnName = "";
	public string spriteName = "";

	void OnClick () {
		BtnName = name;
	}
}

public static class NGUIDebug {
	public static void Log (string text) {
		Debug.Log (text);
	}
}
