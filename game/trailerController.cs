using UnityEngine;

public class trailerController : MonoBehaviour {
	// Set once the player taps the trailer; on level 1 the car controllers then close help_prompt2.
	public static bool isStart;

	void Start () {
		isStart = false;
	}

	void OnClick () {
		isStart = true;
	}
}
