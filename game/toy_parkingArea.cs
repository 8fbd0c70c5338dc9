using UnityEngine;

public class toy_parkingArea : MonoBehaviour {
	public static bool isLevelComplete;
	private float distDifference_z;
	private float distDifference_x;

	void Start () {
		isLevelComplete = false;
	}

	// The tutorial car counts as parked once it rests within 0.5 of this spot on x and on z.
	void OnTriggerStay (Collider coll) {
		if (name == "parking_area1" && coll.attachedRigidbody.name == "playing_Car") {
			if (coll.attachedRigidbody.velocity.magnitude <= 0.01f) {
				distDifference_z = Mathf.Abs (transform.position.z - coll.attachedRigidbody.transform.position.z);
				distDifference_x = Mathf.Abs (transform.position.x - coll.attachedRigidbody.transform.position.x);
				if (distDifference_z < 0.5f && distDifference_x < 0.5f)
					isLevelComplete = true;
			}
		}
	}
}
