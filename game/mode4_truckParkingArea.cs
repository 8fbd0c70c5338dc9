/*
 * Marks the truck as parked when a truck-tagged rigidbody rests inside this trigger near its
 * centre: the zone's particles turn green and the shared isTruckOnparkingArea flag is set. Start
 * resets all three static flags, and nothing in this class clears them afterwards.
 */
using UnityEngine;

public class mode4_truckParkingArea : MonoBehaviour {
	Transform car;
	Transform truck;
	public static bool isLevelComplete , isTruckOnparkingArea , isCarOnParkingArea;
	float truckAngle;
	private float distDifference_z , distDifference_x, angleDifference;
	// Use this for initialization
	void Start () {

		isLevelComplete = false;
		isCarOnParkingArea = false;
		isTruckOnparkingArea = false;

		car = GameObject.FindGameObjectWithTag ("car").transform;
		truck = GameObject.Find ("trailer").transform;
		truckAngle = truck.eulerAngles.y;



	
	}
	
	// Update is called once per frame
	void Update () {
		

	}


	void OnTriggerStay(Collider coll)
	{


		if(coll.attachedRigidbody.tag == "truck" )
		{

			// The truck counts as parked at a speed of at most 0.01 with its centre within 3 units
			// on both x and z. For example, an offset of (2.5, -1.0) passes once the sign is
			// flipped.
			if(coll.attachedRigidbody.velocity.magnitude <= 0.01f)
			{
				distDifference_z = transform.position.z - coll.attachedRigidbody.transform.position.z;
				distDifference_x = transform.position.x - coll.attachedRigidbody.transform.position.x;
				
				if(distDifference_z<0)
					distDifference_z *= -1;
				
				if(distDifference_x<0)
					distDifference_x *= -1;
				
				if(distDifference_z<3.0f && distDifference_x<3.0f)
				{
					angleDifference = transform.eulerAngles.y - coll.attachedRigidbody.transform.eulerAngles.y;
					if(angleDifference<0)
						angleDifference *= -1;
					
					if(angleDifference>= 360 || angleDifference>180 && angleDifference<360)
						angleDifference %=180;
					
					gameObject.GetComponent<ParticleSystem>().startColor = Color.green;
					isTruckOnparkingArea = true;
				}
			}
		}

	}


}
