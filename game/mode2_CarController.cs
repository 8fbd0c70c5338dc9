/*
 * Drives the active car each physics step from on-screen button callbacks and a steering value
 * read from wheelrotate.GetAngle(). The button handlers only set flags and reset motor or brake.
 * FixedUpdate looks up the current car by mode2_gameController.currentCarNo, ramps motor and brake
 * from those flags, and applies torque, brake and steer to the front wheel colliders. It also
 * spins and turns the visible wheel meshes, sets the engine pitch and keeps the minimap aimed at
 * the car. playerCar1 is assigned only in FixedUpdate, so speedBtn needs at least one physics step
 * to have run first.
 */
using UnityEngine;

public class mode2_CarController : MonoBehaviour {

	WheelCollider front_left_col;	
	WheelCollider front_right_col;	
	WheelCollider rear_left_col;	
	WheelCollider rear_right_col;	
	 
	GameObject wheelFront_left;
	GameObject wheelFront_right;
	GameObject wheelRear_left;
	GameObject wheelRear_right;
	
	Transform playerCar1;
	
	bool isSpeedDirect;
	bool isSpeedReverse;
	bool isBreak;

	GameObject directBtnImg;
	/// <summary>
	/// Shared direction flag: reverseBtn and directBtn set it, and speedBtn reads it to choose
	/// forward or reverse throttle.
	/// </summary>
	public static bool isReverse;
	public static bool isLevelFailed;
	
	public float maxSteerAngle = 45;
	public float maxMotorTorque = 10;
	public float maxBrakeTorque = 20;

	/// <summary>
	/// Scale factors for the normalized inputs: steer angle is 15 times GetAngle(), drive torque is
	/// 12 times motor in [-1, 1], and brake torque is 100 times brake in [0, 1].
	/// </summary>
	int steer_max = 15;
	int motor_max = 12;
	int brake_max = 100;

	float wheelInitialAngle;
	float front_rotation;

	float motor_value;
	bool isbtnReleased;

	float timeInHours;
	public static float totalDistance;
	
	GameObject KGFMapSystem;

	AudioClip speedSound;

	float speed;
	float currentSpeed;
	float topSpeed;

	GameObject smoke;

	float steer;
	float motor;
	float brake;
	
	/// <summary>
	/// Offset accumulated on top of the 0.2 base engine pitch.
	/// </summary>
	float pitchOffset;

	void Start () {
		isBreak = false;
		isReverse = false;
		isSpeedDirect = false;
		isLevelFailed = false;
		isbtnReleased = false;
		directBtnImg = GameObject.Find("direct");
		KGFMapSystem = GameObject.Find("KGFMapSystem");
		speedSound = (AudioClip) Resources.Load("CanEngine");
		// Cap in the same units as currentSpeed; drive torque is cut once the rounded value
		// reaches 20.
		topSpeed = 20;
	}
	
	
	void Update () {
		
	}
	
	void FixedUpdate () {
		
		// The pitch is rebuilt every physics step from a 0.2 base plus the accumulated offset in
		// pitchOffset. The branches below raise or lower pitchOffset by 0.01 per step.
		audio.pitch = 0.20f+pitchOffset;
		
		// speed holds last step's torque, so a value above 6 means motor above 0.5; pitch climbs
		// only while the wheel turns forward and pitch is below 0.8.
		if(speed > 6f && audio.pitch < 0.8f && currentSpeed > 0) {
			pitchOffset+=0.01f;
		}
		
		// After release, torque is 0, which falls in this range, so pitch falls 0.01 per step back
		// toward 0.2.
		if(speed < 4 && speed >= 0 && audio.pitch > 0.2f && isbtnReleased) {
			pitchOffset -= 0.01f;
		}
		// Reverse torque below -4 means motor below about -0.33, and it pins pitch at 0.2 + 0.2 =
		// 0.4.
		if(speed < -4f && audio.pitch != 0.4f) {
			pitchOffset = 0.20f;
		}
		
		// The car is found by name every step, so switching currentCarNo retargets this controller
		// at once.
		playerCar1 = GameObject.Find("playing_Car"+mode2_gameController.currentCarNo).transform;
		
		smoke = playerCar1.FindChild("smoke").gameObject;
		
		if(KGFMapSystem != null) {
			KGFMapSystem.GetComponent<KGFMapSystem>().itsDataModuleMinimap.itsGlobalSettings.itsTarget = playerCar1.gameObject;
			KGFMapSystem.GetComponent<KGFMapSystem>().itsDataModuleMinimap.itsGlobalSettings.itsStaticNorth = playerCar1.transform.eulerAngles.y+90;
		}
		
	
		// Motor ramps by deltaTime, so full throttle from 0 takes about one second, for example 50
		// steps of 0.02 s.
		if(isSpeedDirect) {
			if(motor<1) {
				motor += Time.deltaTime; 
			} else if(motor >= 1) {
				motor = 1;
			}
		}
		if(isSpeedReverse) {
			if(motor > -1) {
				motor -= Time.deltaTime; 
			} else if(motor <= -1) {
				motor = -1;
			}
		}
		
		// breakBtnPressed already sets brake to 1, so this branch mostly holds it at 1.
		if(isBreak) {
			if(brake < 1) {
				brake += Time.deltaTime * 4;
			} else if(brake >= 1) {
				brake = 1;
			}
		}
		// Drag grows without limit while released, for example by 0.005 per 0.02 s step, so the
		// car coasts to a stop; speedBtn resets it to 0.
		if(isbtnReleased) {
			playerCar1.rigidbody.drag+=Time.deltaTime/4; 
			
		}
	
		// A car on its side or upside down (up.y between -1 and 0) is snapped upright.
		if(playerCar1.up.y >= -1 && playerCar1.up.y <= 0) {
				playerCar1.up = new Vector3(0,1,0);
		}
		
		WheelCollider front_left_col = playerCar1.FindChild("Tyre_Colliders").transform.FindChild("wheel_1_yellow_car").GetComponent<WheelCollider>();
		WheelCollider front_right_col = playerCar1.FindChild("Tyre_Colliders").transform.FindChild("wheel_2_yellow_car").GetComponent<WheelCollider>();
		WheelCollider rear_left_col = playerCar1.FindChild("Tyre_Colliders").transform.FindChild("wheel_3_yellow_car").GetComponent<WheelCollider>();
		WheelCollider rear_right_col = playerCar1.FindChild("Tyre_Colliders").transform.FindChild("wheel_4_yellow_car").GetComponent<WheelCollider>();
		
		GameObject wheelFront_left = playerCar1.FindChild("Tyre_Transform").transform.FindChild("wheel_1_yellow_car").gameObject;
		GameObject wheelFront_right = playerCar1.FindChild("Tyre_Transform").transform.FindChild("wheel_2_yellow_car").gameObject;
		GameObject wheelRear_left = playerCar1.FindChild("Tyre_Transform").transform.FindChild("wheel_3_yellow_car").gameObject;
		GameObject wheelRear_right = playerCar1.FindChild("Tyre_Transform").transform.FindChild("wheel_4_yellow_car").gameObject;

		// Worked example: radius 0.5 and 100 rpm give 6 × 0.5 × 100 × 60 / 1000 = 18, under the
		// cap of 20. Reverse rpm is negative, so the cap never cuts reverse torque.
		currentSpeed = 6f*front_left_col.radius*front_left_col.rpm*60f/1000f;
		currentSpeed = Mathf.Round(currentSpeed);
		if(currentSpeed < topSpeed) {
			front_left_col.motorTorque = motor_max*motor;
			front_right_col.motorTorque = motor_max*motor;
		} else {
			front_left_col.motorTorque = 0;
			front_right_col.motorTorque = 0;
		}
		
		// speed is the applied front torque, not a velocity; the pitch branches above use it on
		// the next step.
		speed = front_left_col.motorTorque;
		
		front_left_col.brakeTorque = brake_max*brake;
		front_right_col.brakeTorque = brake_max*brake;
		
		
		// Front meshes face the car's yaw plus the steer angle, with a fixed x of 270.
		front_rotation = steer_max*wheelrotate.GetAngle();
		wheelInitialAngle = playerCar1.transform.rotation.eulerAngles.y;
		
		// While steering, the angles are reset each step and then spun by rpm × deltaTime × 220,
		// with the sign flipped after release. When the wheel is centered, the meshes spin by only
		// rpm × deltaTime. Rear meshes reuse the front colliders' rpm.
		if(wheelrotate.GetAngle() != 0) {
			wheelFront_left.transform.eulerAngles = new Vector3(270,front_rotation+wheelInitialAngle,playerCar1.rotation.eulerAngles.z);
			wheelFront_right.transform.eulerAngles = new Vector3(270,front_rotation+wheelInitialAngle,playerCar1.rotation.eulerAngles.z);
			wheelRear_left.transform.eulerAngles = new Vector3(270,playerCar1.rotation.eulerAngles.y,playerCar1.rotation.eulerAngles.z);
			wheelRear_right.transform.eulerAngles = new Vector3(270,playerCar1.rotation.eulerAngles.y,playerCar1.rotation.eulerAngles.z);
			if(!isbtnReleased) {
				wheelFront_left.transform.Rotate(0,front_left_col.rpm*Time.deltaTime*220,0);
				wheelFront_right.transform.Rotate(0,front_right_col.rpm*Time.deltaTime*220,0);
				wheelRear_left.transform.Rotate(0,front_left_col.rpm*Time.deltaTime*220,0);
				wheelRear_right.transform.Rotate(0,front_right_col.rpm*Time.deltaTime*220,0);
			} else if(isbtnReleased) {
				wheelFront_left.transform.Rotate(0,-front_left_col.rpm*Time.deltaTime*220,0);
				wheelFront_right.transform.Rotate(0,-front_right_col.rpm*Time.deltaTime*220,0);
				wheelRear_left.transform.Rotate(0,-front_left_col.rpm*Time.deltaTime*220,0);
				wheelRear_right.transform.Rotate(0,-front_right_col.rpm*Time.deltaTime*220,0);
			}
		} else {
			wheelFront_left.transform.Rotate(0,front_left_col.rpm*Time.deltaTime,0);
			wheelFront_right.transform.Rotate(0,front_right_col.rpm*Time.deltaTime,0);
			wheelRear_left.transform.Rotate(0,front_left_col.rpm*Time.deltaTime,0);
			wheelRear_right.transform.Rotate(0,front_right_col.rpm*Time.deltaTime,0);
		}
		front_left_col.steerAngle = steer_max*wheelrotate.GetAngle();
		front_right_col.steerAngle = steer_max*wheelrotate.GetAngle();
	}
	
	void OnCollisionEnter(Collision coll) {
		
	}
	
	/// <summary>
	/// Starts the looped engine clip. The 0.1 pitch lasts only until the next FixedUpdate rebuilds
	/// it.
	/// </summary>
	void speedBtn() {
		audio.clip = speedSound;
		audio.Play();
		audio.loop = true;
		audio.pitch = 0.1f;
		isbtnReleased = false;
		playerCar1.rigidbody.drag = 0;
		if(isReverse) {
			isSpeedReverse = true;
			isSpeedDirect = false;	
		} else if (!isReverse) {
			isSpeedReverse = false;
			isSpeedDirect = true;	
		}
	}
	
	/// <summary>
	/// Drops motor to 0 at once rather than ramping down, and clears the SoundHandler flags.
	/// </summary>
	void speedBtnRelease() {
		SoundHandler.audioInLoop = false;
		SoundHandler.isCarMoving = false;
		isbtnReleased = true;
		motor = 0;
		isSpeedDirect = false;
		isSpeedReverse = false;
	}
	 
	void breakBtnPressed() {
		brake =1;
		isBreak = true;	
	}
	
	void breakBtnReleased() {
		isBreak = false;
		brake = 0;
	}
	
	/// <summary>
	/// Sets reverse without changing the gear sprite; in this file, isReverse is cleared only by
	/// directBtn and Start.
	/// </summary>
	void reverseBtn() {
		motor = 0;
		isReverse = true;
	}
	
	/// <summary>
	/// Toggles between the gear-D and gear-R sprites; any other sprite name leaves everything
	/// unchanged. Motor is zeroed so the new direction ramps from rest.
	/// </summary>
	void directBtn() {
		if(directBtnImg.GetComponent<UISprite>().spriteName == "gear-D") {
			directBtnImg.GetComponent<UISprite>().spriteName = "gear-R";
			isbtnReleased = false;
			motor = 0;
			isReverse = true;
		} else if (directBtnImg.GetComponent<UISprite>().spriteName == "gear-R") {
			directBtnImg.GetComponent<UISprite>().spriteName = "gear-D";
			isbtnReleased = false;
			motor = 0;
			isReverse = false;
		}
	}
}
