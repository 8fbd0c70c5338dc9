using UnityEngine;

public class Controller_Fading : MonoBehaviour {
	public Texture2D fadeOutTexture;
	public static float fadespeed = 0.8f;
	static int fadeDir = -1;
	static float alpha = 1.0f;

	// 1 fades to black, -1 fades in.
	public static void BeginFade (int direction) {
		fadeDir = direction;
	}

	// Each scene fades in from where the last one faded out.
	void Start () {
		BeginFade (-1);
	}

	void OnGUI () {
		alpha += fadeDir * Time.deltaTime / fadespeed;
		alpha = Mathf.Clamp01 (alpha);
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = -1000;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeOutTexture);
	}
}
