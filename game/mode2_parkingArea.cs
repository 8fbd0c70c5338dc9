/*
 * Marks a parking spot as filled when its matching car comes to rest inside it, and tracks
 * progress in static fields that every instance shares. Start resets those statics and finds the
 * object tagged "car". While a collider stays in the trigger, OnTriggerStay chooses a branch from
 * the particle system's name and current start color. It then checks the car's name, speed and
 * position, records the spot number, raises the count and turns the particles green. Each branch
 * needs its own non-green color, so a spot that has turned green accepts no further cars.
 */
using UnityEngine;

public class mode2_parkingArea : MonoBehaviour
{
	private Transform car;
	/// <summary>
	/// Number of the spot filled most recently, from 1 to 4, or 0 before any car has parked.
	/// </summary>
	public static int carOnParkingArea;
	public static bool isLevelComplete; 
	/// <summary>
	/// Spots filled so far. It rises only once per spot, because the spot turns green in the same
	/// step.
	/// </summary>
	public static int noOfCarsOnParkingArea;
	private float distDifference_z;
	private float distDifference_x;
	private float angleDifference;
	// Use this for initialization
	void Start ()
	{
		// Static values outlive a scene reload, so they are reset here. Every instance's Start
		// writes the same starting values.
		noOfCarsOnParkingArea = 0;
		carOnParkingArea = 0;
		isLevelComplete = false;
		car = GameObject.FindGameObjectWithTag("car").transform;
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnTriggerStay(Collider coll){
		// A component's name is its GameObject's name, so this test identifies the spot. The color
		// test passes only while the spot is still unfilled.
		if(gameObject.GetComponent<ParticleSystem>().name == "parking_area1" && gameObject.GetComponent<ParticleSystem>().startColor==Color.red){
			if(coll.attachedRigidbody.name == "playing_Car1"){
				// A speed at or below 0.01 counts as stopped, so a car rolling through the spot is
				// not counted.
				if(coll.attachedRigidbody.velocity.magnitude <= 0.01f){
					distDifference_z = this.transform.position.z - coll.attachedRigidbody.transform.position.z;
					distDifference_x = this.transform.position.x - coll.attachedRigidbody.transform.position.x;
					// The two sign flips turn the differences into absolute offsets on the ground
					// plane. Height (y) is not checked.
					if(distDifference_z < 0.0f){
						distDifference_z = distDifference_z*(-1.0f);
					}
					if(distDifference_x < 0.0f){
						distDifference_x = distDifference_x*(-1.0f);
					}
					// The car's center must lie within 0.5 of the spot's center on each axis, a 1
					// by 1 square. With the spot at x=3, a car at x=3.4 gives 0.4 and passes, and
					// a car at x=3.6 gives 0.6 and fails.
					if(distDifference_z < 0.5f && distDifference_x < 0.5f)
					{
						angleDifference = this.transform.eulerAngles.y - coll.attachedRigidbody.transform.eulerAngles.y;
						if(angleDifference < 0.0f)
						{
							angleDifference = angleDifference*-1.0f;
						}
						if(angleDifference >= 360.0f || (angleDifference > 180.0f && angleDifference < 360.0f)){
							angleDifference = angleDifference % 180.0f;
						}
						carOnParkingArea = 1;
						noOfCarsOnParkingArea++;
						// Turning green shows the spot as filled and makes every branch's color
						// test fail on later frames, so the count is not raised again.
						gameObject.GetComponent<ParticleSystem>().startColor = Color.green;
					}
				}
			}
		}
		else if(gameObject.GetComponent<ParticleSystem>().name == "parking_area2" && gameObject.GetComponent<ParticleSystem>().startColor==new Color(1.0f,0.8f,0.0f,1.0f)){
			// Same checks as the first spot, here using this spot's own name, color and car.
			if(coll.attachedRigidbody.name == "playing_Car2"){
				if(coll.attachedRigidbody.velocity.magnitude <= 0.01f){
					distDifference_z = this.transform.position.z - coll.attachedRigidbody.transform.position.z;
					distDifference_x = this.transform.position.x - coll.attachedRigidbody.transform.position.x;
					if(distDifference_z < 0.0f){
						distDifference_z = distDifference_z*(-1.0f);
					}
					if(distDifference_x < 0.0f){
						distDifference_x = distDifference_x*(-1.0f);
					}
					if(distDifference_z < 0.5f && distDifference_x < 0.5f)
					{
						angleDifference = this.transform.eulerAngles.y - coll.attachedRigidbody.transform.eulerAngles.y;
						if(angleDifference < 0.0f)
						{
							angleDifference = angleDifference*-1.0f;
						}
						if(angleDifference >= 360.0f || (angleDifference > 180.0f && angleDifference < 360.0f)){
							angleDifference = angleDifference % 180.0f;
						}
						// Only the second spot sets the level as complete, once its car is the last to park.
						isLevelComplete = noOfCarsOnParkingArea + 1 == mode2_gameController.totalCars;
						carOnParkingArea = 2;
						noOfCarsOnParkingArea++;
						gameObject.GetComponent<ParticleSystem>().startColor = Color.green;
					}
				}
			}
		}
		else if(gameObject.GetComponent<ParticleSystem>().startColor==Color.white && gameObject.GetComponent<ParticleSystem>().name == "parking_area3"){
			// Same checks again for the third spot and car. In this branch the color is tested
			// before the name.
			if(coll.attachedRigidbody.name == "playing_Car3"){
				if(coll.attachedRigidbody.velocity.magnitude <= 0.01f){
					distDifference_z = this.transform.position.z - coll.attachedRigidbody.transform.position.z;
					distDifference_x = this.transform.position.x - coll.attachedRigidbody.transform.position.x;
					if(distDifference_z < 0.0f){
						distDifference_z = distDifference_z*(-1.0f);
					}
					if(distDifference_x < 0.0f){
						distDifference_x = distDifference_x*(-1.0f);
					}
					if(distDifference_z < 0.5f && distDifference_x < 0.5f)
					{
						angleDifference = this.transform.eulerAngles.y - coll.attachedRigidbody.transform.eulerAngles.y;
						if(angleDifference < 0.0f)
						{
							angleDifference = angleDifference*-1.0f;
						}
						if(angleDifference >= 360.0f || (angleDifference > 180.0f && angleDifference < 360.0f)){
							angleDifference = angleDifference % 180.0f;
						}
						carOnParkingArea = 3;
						noOfCarsOnParkingArea++;
						gameObject.GetComponent<ParticleSystem>().startColor = Color.green;
					}
				}
			}
		}
		else if(gameObject.GetComponent<ParticleSystem>().name == "parking_area4" && gameObject.GetComponent<ParticleSystem>().startColor==new Color(1.0f,0.0f,1.0f,1.0f)){
			// The fourth spot accepts only the car with this name, under the same speed and
			// position rules as the others.
			if(coll.attachedRigidbody.name == "playing_Car4"){
				if(coll.attachedRigidbody.velocity.magnitude <= 0.01f){
					distDifference_z = this.transform.position.z - coll.attachedRigidbody.transform.position.z;
					distDifference_x = this.transform.position.x - coll.attachedRigidbody.transform.position.x;
					if(distDifference_z < 0.0f){
						distDifference_z = distDifference_z*(-1.0f);
					}
					if(distDifference_x < 0.0f){
						distDifference_x = distDifference_x*(-1.0f);
					}
					if(distDifference_z < 0.5f && distDifference_x < 0.5f)
					{
						angleDifference = this.transform.eulerAngles.y - coll.attachedRigidbody.transform.eulerAngles.y;
						if(angleDifference < 0.0f)
						{
							angleDifference = angleDifference*-1.0f;
						}
						if(angleDifference >= 360.0f || (angleDifference > 180.0f && angleDifference < 360.0f)){
							angleDifference = angleDifference % 180.0f;
						}
						carOnParkingArea = 4;
						noOfCarsOnParkingArea++;
						gameObject.GetComponent<ParticleSystem>().startColor = Color.green;
					}
				}
			}
		}
	}
	void OnTriggerExit(Collider col)
	{
	}
	
}
