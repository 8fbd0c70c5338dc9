using UnityEngine;

/// <summary>
/// The car's bays in mode 3: parking_areaYellow on the truck and parking_areaYellow2, the final
/// bay of levels 7 to 10. The car counts once it rests within 0.2 of the bay on x and on z; the
/// bay then turns green, so it counts once.
/// </summary>
public class mode3_parkingArea : MonoBehaviour {
	public static bool isCarOnParkingArea;
	public static bool isCarOnFinal;
	private float distDifference_z, distDifference_x;

	void Start () {
		isCarOnParkingArea = false;
		isCarOnFinal = false;
	}

	void OnTriggerStay (Collider coll) {
		if (GetComponent<ParticleSystem> ().startColor != new Color (1, 0.8f, 0, 1) || coll.attachedRigidbody.name != "playing_Car")
			return;
		if (coll.attachedRigidbody.velocity.magnitude <= 0.01f) {
			distDifference_z = Mathf.Abs (transform.position.z - coll.attachedRigidbody.transform.position.z);
			distDifference_x = Mathf.Abs (transform.position.x - coll.attachedRigidbody.transform.position.x);
			if (distDifference_z < 0.2f && distDifference_x < 0.2f) {
				if (name == "parking_areaYellow")
					isCarOnParkingArea = true;
				else if (name == "parking_areaYellow2")
					isCarOnFinal = true;
				GetComponent<ParticleSystem> ().startColor = Color.green;
			}
		}
	}
}
