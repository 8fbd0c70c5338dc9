/*
 * Raises the shared IncreaseMotorMax flag while a car-tagged rigidbody is inside this trigger and
 * clears it on exit. Each frame, Update also looks up the current player car named playing_Car
 * plus mode4_gameController.currentCarNo, when that number is non-zero.
 */
using UnityEngine;

public class upperPlane : MonoBehaviour {

	public static bool IncreaseMotorMax;
	Transform playerCar1;
	// Use this for initialization
	void Start () {
		IncreaseMotorMax = false;
		}
	
	// Update is called once per frame
	void Update () {

		if(mode4_gameController.currentCarNo!= 0)
		{
			playerCar1 = GameObject.Find ("playing_Car" + mode4_gameController.currentCarNo).transform;
		}
		if(mode4_gameController.currentCarNo!= 0 && IncreaseMotorMax == true)
		{
			if(playerCar1.GetComponent<Rigidbody>().velocity.magnitude <= 0.1f )
			{
			}
		}

	}

	void OnTriggerStay(Collider coll) {
		if(coll.attachedRigidbody.tag == "car")
		{
				IncreaseMotorMax = true;
		}

	}

	void OnTriggerExit(Collider coll1) {
		if(coll1.attachedRigidbody.tag == "car")
		{
			IncreaseMotorMax = false;
		}

}

}
