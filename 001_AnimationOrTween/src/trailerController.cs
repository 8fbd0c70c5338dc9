using UnityEngine;

public class trailerController : MonoBehaviour {
	// Set once the trailer moves; on level 1 the car controllers then close help_prompt2.
	public static bool isStart;

	void Start () {
		isStart = false;
	}

	void Update () {
		if (rigidbody.velocity.magnitude > 0f)
			isStart = true;
	}
}
