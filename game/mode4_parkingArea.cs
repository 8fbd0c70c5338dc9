/*
 * Detects when a player car has been parked in a coloured target zone and publishes the result
 * through static fields shared by every zone instance. Each zone is a trigger whose ParticleSystem
 * object name selects the car it accepts, and whose start colour marks it as free. While the
 * matching car sits inside, nearly stopped and close to the zone's centre, the zone turns green,
 * raises isLevelComplete and bumps a counter. Turning green stops the same zone from matching
 * again, so a car is counted once per stop. OnTriggerExit undoes the green state for the Red,
 * Yellow and Pink zones when their car leaves.
 */
using UnityEngine;

public class mode4_parkingArea : MonoBehaviour {
		Transform car;

		/// <summary>
		/// Id of the car most recently parked: 1, 2 or 3 for playing_Car1, playing_Car2 and
		/// playing_Car3, and 0 until any car parks.
		/// </summary>
		public static int carOnParkingArea;
		/// <summary>
		/// Set true by any zone when its car parks; within this class only Start clears it.
		/// </summary>
		public static bool isLevelComplete;
		public Sprite yellow_sprite,pink_sprite,blue_sprite;
		/// <summary>
		/// Count of cars parked in the Red, Yellow and Pink zones; OnTriggerExit decrements it when
		/// a car leaves one of those zones.
		/// </summary>
		public static int noOfCarsOnParkingArea;
		/// <summary>
		/// Count of cars parked in parking_area1, parking_area2 and parking_area3; here it is only
		/// incremented, never decremented.
		/// </summary>
		public static int noOfCarsFinal;
		private GameObject redParking,yellowParking,pinkParking;
		public static bool redNotParked,yellowNotParked;
		/// <summary>
		/// distDifference_z and distDifference_x hold the car's absolute offset from this zone on
		/// each ground axis, recomputed on every check.
		/// </summary>
		private float distDifference_z , distDifference_x, angleDifference;
		// Use this for initialization

		void Start () {
				// The shared statics are reset in every zone instance's Start, so each zone that
				// starts clears the counts for all zones.
				redNotParked = false;
				yellowNotParked = false;
				carOnParkingArea = 0;
				noOfCarsFinal = 0;
				noOfCarsOnParkingArea = 0;
				isLevelComplete = false;

		}

		// Update is called once per frame
		void Update () {
				}

		/// <summary>
		/// Called each physics step while a collider overlaps this trigger. Two if/else chains run
		/// one after the other: the first covers Red, Yellow and parking_area2, and the second
		/// covers parking_area1, Pink and parking_area3. Because each zone has a different name, at
		/// most one branch matches per call.
		/// </summary>
		void OnTriggerStay(Collider coll)
		{
				// Red zone: accepts playing_Car1 only while its particles still show idle red.
				// Component.name is the owning game object's name.
				if ((gameObject.GetComponent<ParticleSystem>().name == "parking_areaRed") && (gameObject.GetComponent<ParticleSystem>().startColor == Color.red))
				{
						// The collider is matched by its attached rigidbody's name, so any
						// collider belonging to that car counts.
						if(coll.attachedRigidbody.name == "playing_Car1")
						{
								// A speed at or below 0.01 counts as stopped; a rolling car is
								// ignored until a later step.
								if(coll.attachedRigidbody.velocity.magnitude <= 0.01f)
								{
									// Only x and z are compared, so a difference in height does
									// not matter.
									distDifference_z = transform.position.z - coll.attachedRigidbody.transform.position.z;
									distDifference_x = transform.position.x - coll.attachedRigidbody.transform.position.x;
									
									// Manual absolute value: a zone at z = 5.0 and a car at z =
									// 5.15 give -0.15, which is flipped to 0.15.
									if(distDifference_z<0)
										distDifference_z *= -1;
									
									if(distDifference_x<0)
										distDifference_x *= -1;

									// Both axes must be within 0.2 units. An offset of (0.15, 0.1)
									// passes; (0.25, 0) fails and waits for a better stop.
									if(distDifference_z<0.2f && distDifference_x<0.2f)
									{
										angleDifference = transform.eulerAngles.y - coll.attachedRigidbody.transform.eulerAngles.y;
										if(angleDifference<0)
											angleDifference *= -1;
										
										if(angleDifference>= 360 || angleDifference>180 && angleDifference<360)
											angleDifference %=180;
										// Turning green makes the colour test above fail on the
										// next step, so this increment happens once per park.
										isLevelComplete = true;
										carOnParkingArea = 1;
										noOfCarsOnParkingArea = noOfCarsOnParkingArea +1;
										gameObject.GetComponent<ParticleSystem>().startColor = Color.green;
									}
								}
						}
				}
				else if ((gameObject.GetComponent<ParticleSystem>().name == "parking_areaYellow") && (gameObject.GetComponent<ParticleSystem>().startColor == new Color(1, 0.8f, 0, 1)))
				{
						// Yellow zone: accepts playing_Car2 while its particles show (1, 0.8, 0,
						// 1), the colour OnTriggerExit restores.
						if(coll.attachedRigidbody.name == "playing_Car2")
						{
							if(coll.attachedRigidbody.velocity.magnitude <= 0.01f)
							{
							distDifference_z = transform.position.z - coll.attachedRigidbody.transform.position.z;
							distDifference_x = transform.position.x - coll.attachedRigidbody.transform.position.x;
							
							if(distDifference_z<0)
								distDifference_z *= -1;
							
							if(distDifference_x<0)
								distDifference_x *= -1;
							
							if(distDifference_z<0.2f && distDifference_x<0.2f)
							{
								angleDifference = transform.eulerAngles.y - coll.attachedRigidbody.transform.eulerAngles.y;
								if(angleDifference<0)
									angleDifference *= -1;
									
								if(angleDifference>= 360 || angleDifference>180 && angleDifference<360)
									angleDifference %=180;
								
							// Id 2 marks the yellow car, counted in noOfCarsOnParkingArea.
							isLevelComplete = true;
							carOnParkingArea = 2;
							noOfCarsOnParkingArea = noOfCarsOnParkingArea +1;
							gameObject.GetComponent<ParticleSystem>().startColor = Color.green;
							}
							}
						}
				}
				else if ((gameObject.GetComponent<ParticleSystem>().name == "parking_area2") && (gameObject.GetComponent<ParticleSystem>().startColor == new Color(1, 0.8f, 0, 1)))
				{
					// parking_area2 accepts playing_Car2 with the same idle colour as the Yellow
					// zone but a looser fit.
					if(coll.attachedRigidbody.name == "playing_Car2")
					{
					if(coll.attachedRigidbody.velocity.magnitude <= 0.01f)
					{
						distDifference_z = transform.position.z - coll.attachedRigidbody.transform.position.z;
						distDifference_x = transform.position.x - coll.attachedRigidbody.transform.position.x;
						
						if(distDifference_z<0)
							distDifference_z *= -1;
						
						if(distDifference_x<0)
							distDifference_x *= -1;
						
						// The tolerance here is 0.5 units per axis, so an offset of (0.4, 0.3)
						// passes, though it would fail the 0.2 test.
						if(distDifference_z<0.5f && distDifference_x<0.5f)
						{
							angleDifference = transform.eulerAngles.y - coll.attachedRigidbody.transform.eulerAngles.y;
							if(angleDifference<0)
								angleDifference *= -1;
							
							if(angleDifference>= 360 || angleDifference>180 && angleDifference<360)
								angleDifference %=180;
							
							// Counted in noOfCarsFinal; no exit handler reverts this zone, so it
							// stays green and counted once parked.
							isLevelComplete = true;
							carOnParkingArea = 2;
							noOfCarsFinal = noOfCarsFinal +1;
							gameObject.GetComponent<ParticleSystem>().startColor = Color.green;
						}
					}
					}
				}

				// Starts the second chain. parking_area1 accepts playing_Car1 while its particles
				// are still red.
				if ((gameObject.GetComponent<ParticleSystem>().name == "parking_area1") && (gameObject.GetComponent<ParticleSystem>().startColor == Color.red))
				{
					if(coll.attachedRigidbody.name == "playing_Car1")
					{
							if(coll.attachedRigidbody.velocity.magnitude <= 0.01f)
							{
								distDifference_z = transform.position.z - coll.attachedRigidbody.transform.position.z;
								distDifference_x = transform.position.x - coll.attachedRigidbody.transform.position.x;
								
								if(distDifference_z<0)
									distDifference_z *= -1;
								
								if(distDifference_x<0)
									distDifference_x *= -1;
								
								// Looser 0.5-unit tolerance, as for parking_area2.
								if(distDifference_z<0.5f && distDifference_x<0.5f)
								{
									angleDifference = transform.eulerAngles.y - coll.attachedRigidbody.transform.eulerAngles.y;
									if(angleDifference<0)
										angleDifference *= -1;
									
									if(angleDifference>= 360 || angleDifference>180 && angleDifference<360)
										angleDifference %=180;
									
									// Id 1 with noOfCarsFinal; like parking_area2, this zone has
									// no exit reversal.
									isLevelComplete = true;
									carOnParkingArea = 1;
									noOfCarsFinal = noOfCarsFinal +1;
									gameObject.GetComponent<ParticleSystem>().startColor = Color.green;
								}
							}
					}
				}
				else if ((gameObject.GetComponent<ParticleSystem>().name == "parking_areaPink") && (gameObject.GetComponent<ParticleSystem>().startColor == new Color(1, 0, 1, 1)))
				{
						// Pink zone: accepts playing_Car3 while its particles show the idle colour
						// (1, 0, 1, 1).
						if(coll.attachedRigidbody.name == "playing_Car3")
						{
							if(coll.attachedRigidbody.velocity.magnitude <= 0.01f)
							{
							distDifference_z = transform.position.z - coll.attachedRigidbody.transform.position.z;
							distDifference_x = transform.position.x - coll.attachedRigidbody.transform.position.x;
							
							if(distDifference_z<0)
								distDifference_z *= -1;
							
							if(distDifference_x<0)
								distDifference_x *= -1;
							
							if(distDifference_z<0.2f && distDifference_x<0.2f)
							{
								angleDifference = transform.eulerAngles.y - coll.attachedRigidbody.transform.eulerAngles.y;
								if(angleDifference<0)
									angleDifference *= -1;
								
								if(angleDifference>= 360 || angleDifference>180 && angleDifference<360)
									angleDifference %=180;
								
								// Id 3, counted in noOfCarsOnParkingArea so that OnTriggerExit can
								// take it back.
								isLevelComplete = true;
								carOnParkingArea = 3;
								noOfCarsOnParkingArea = noOfCarsOnParkingArea +1;
								gameObject.GetComponent<ParticleSystem>().startColor = Color.green;
							}
							}
						}
				}
				else if ((gameObject.GetComponent<ParticleSystem>().name == "parking_area3") && (gameObject.GetComponent<ParticleSystem>().startColor == new Color(1, 0, 1, 1)))
				{
					// parking_area3 accepts playing_Car3 using the Pink idle colour and the
					// 0.5-unit tolerance.
					if(coll.attachedRigidbody.name == "playing_Car3")
					{
					if(coll.attachedRigidbody.velocity.magnitude <= 0.01f)
					{
						distDifference_z = transform.position.z - coll.attachedRigidbody.transform.position.z;
						distDifference_x = transform.position.x - coll.attachedRigidbody.transform.position.x;
						
						if(distDifference_z<0)
							distDifference_z *= -1;
						
						if(distDifference_x<0)
							distDifference_x *= -1;
						
						if(distDifference_z<0.5f && distDifference_x<0.5f)
						{
							angleDifference = transform.eulerAngles.y - coll.attachedRigidbody.transform.eulerAngles.y;
							if(angleDifference<0)
								angleDifference *= -1;
							
							if(angleDifference>= 360 || angleDifference>180 && angleDifference<360)
								angleDifference %=180;
							
							// Id 3 with noOfCarsFinal; this zone is not reverted on exit.
							isLevelComplete = true;
							carOnParkingArea = 3;
							noOfCarsFinal = noOfCarsFinal +1;
							gameObject.GetComponent<ParticleSystem>().startColor = Color.green;
						}
					}
					}
				}
		}


		/// <summary>
		/// When the matching car leaves a green Red, Yellow or Pink zone, the idle colour is
		/// restored, re-arming that zone's OnTriggerStay branch. The car is also detached from its
		/// parent, and noOfCarsOnParkingArea drops by one. carOnParkingArea and isLevelComplete are
		/// left unchanged.
		/// </summary>
		void OnTriggerExit(Collider col)
		{
		// The green test keeps a car that passes through without parking from decrementing the
		// count.
		if ((gameObject.GetComponent<ParticleSystem>().startColor == Color.green) && (gameObject.GetComponent<ParticleSystem>().name == "parking_areaYellow") )
		{
						if(col.attachedRigidbody.name == "playing_Car2")
						{

								gameObject.GetComponent<ParticleSystem>().startColor = new Color(1, 0.8f, 0, 1);
								GameObject carInside = col.attachedRigidbody.gameObject;
								// Setting parent to null keeps the car's world position but stops
								// it following its former parent.
								carInside.transform.parent = null;
								noOfCarsOnParkingArea = noOfCarsOnParkingArea -1;
						}
		}
		else if ((gameObject.GetComponent<ParticleSystem>().startColor == Color.green) && (gameObject.GetComponent<ParticleSystem>().name == "parking_areaRed") )
		{
				if(col.attachedRigidbody.name == "playing_Car1")
				{
				gameObject.GetComponent<ParticleSystem>().startColor = Color.red;
				GameObject carInside = col.attachedRigidbody.gameObject;
				carInside.transform.parent = null;
				noOfCarsOnParkingArea = noOfCarsOnParkingArea -1;
				}
		}
		else if ((gameObject.GetComponent<ParticleSystem>().startColor == Color.green) && (gameObject.GetComponent<ParticleSystem>().name == "parking_areaPink") )
		{
				if(col.attachedRigidbody.name == "playing_Car3")
				{


						gameObject.GetComponent<ParticleSystem>().startColor = new Color(1, 0, 1, 1);
						GameObject carInside = col.attachedRigidbody.gameObject;
						carInside.transform.parent = null;
						noOfCarsOnParkingArea = noOfCarsOnParkingArea -1;

				}
		}

		}
}
