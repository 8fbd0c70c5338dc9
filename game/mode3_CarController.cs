/*
 * Drives either a player car or a trailer truck from UI button handlers and a steering input,
 * switching on mode3_gameController.isCar and isTruck. The button handlers only set flags and
 * reset motor or brake. FixedUpdate ramps those inputs, writes drive torque, brake torque and
 * steer angle to the active vehicle's front wheel colliders, and spins the visible wheel meshes
 * from collider rpm. Update keeps the minimap on the active vehicle and, in level 1, shows or
 * hides a help prompt that blocks the speed and gear buttons. Start finds by name the scene
 * objects that the other methods read.
 */
using UnityEngine;
using KGFUtils.Settings;

public class mode3_CarController : MonoBehaviour {
			public float maxSteerAngle = 45.0f;
			public float maxMotorTorque = 10.0f;
			public float maxBrakeTorque = 20.0f;	
			private WheelCollider front_left_col;
			private WheelCollider front_right_col;
			private WheelCollider rear_left_col;
			private WheelCollider rear_right_col;
			private GameObject wheelFront_left;
			private GameObject wheelFront_right;
			private GameObject wheelRear_left;
			private GameObject wheelRear_right;
			private bool isSpeedDirect;
			private bool isSpeedReverse;
			private bool isBreak;
			/// <summary>
			/// Set by reverseBtn and directBtn and read by speedBtn to pick the ramp direction;
			/// being static, it is shared by all instances.
			/// </summary>
			public static bool isReverse;
			private float wheelInitialAngle;
			public static bool isLevelFailed;
			/// <summary>
			/// True after the speed button is released. While it holds, FixedUpdate raises drag and
			/// lowers engine pitch, and the car's wheel meshes spin the other way. speedBtn and
			/// directBtn set it back to false.
			/// </summary>
			private bool isbtnReleased;
			private Transform truck;
			private Transform playerCar1;
			private GameObject directBtnImg;
			private MeshCollider MESH1;
			/// <summary>
			/// Brake torque on each front collider is brake_max * brake, so a full brake gives 100.
			/// </summary>
			private int brake_max=100;
			private GameObject parkInTruck;
			private GameObject KGFMapSystem;
			private AudioClip speedSound;
			private float currentSpeed;
			private float topSpeed;
			private GameObject smoke;

			private GameObject lower;
			private GameObject helpPrompt2;
			public static bool ishelpPrompt;

			/// <summary>
			/// Reassigned on every physics step for the active vehicle: 15 and 12 for the car, 12
			/// and 8 for the truck.
			/// </summary>
			int steer_max;
			int motor_max;
			/// <summary>
			/// motor is a normalized drive input that the ramps keep near -1..1; brake is kept near
			/// 0..1.
			/// </summary>
			float steer=0f;
			float motor=0f;
			float brake=0f;
			float motor1;
			float motor2;
			float front_rotation;
			float motor_value;
			float pitchOffset;
			/// <summary>
			/// Holds the last front-left motor torque, not a road speed; the pitch thresholds in
			/// FixedUpdate compare against this torque.
			/// </summary>
			float speed;
		// Use this for initialization
		void Start () {
				parkInTruck = GameObject.Find ("park");
				truck = GameObject.Find ("trailer").transform;

				playerCar1 = GameObject.Find ("playing_Car").transform;
			
				smoke = playerCar1.FindChild ("smoke").gameObject;
				MESH1=truck.FindChild("polySurface13").transform.GetComponent<MeshCollider>();
				directBtnImg = GameObject.Find ("direct");
				isBreak = false;
				isReverse = false;
				isSpeedDirect = false;
				isLevelFailed = false;
				isbtnReleased = false;
				ishelpPrompt = false;
				wheelInitialAngle = transform.rotation.eulerAngles.y;
				this.KGFMapSystem=GameObject.Find ("KGFMapSystem");
				speedSound = Resources.Load<AudioClip>("CanEngine");
				topSpeed = 20f;
				// helpPrompt2 and lower are looked up only in level 1, so every later use is
				// guarded by a currentLevel == 1 check that runs first.
				if (manager.currentLevel == 1) {
					helpPrompt2 = GameObject.Find ("help_prompt2");
					lower = GameObject.Find ("lower");
					helpPrompt2.SetActive (false);
				}
		}
		
		void Update(){
				// The minimap follows the car with north offset by 90 degrees from its yaw, or the
				// truck with an offset of 180.
				if (this.KGFMapSystem != null) {
						if (mode3_gameController.isCar) {
								this.KGFMapSystem.GetComponent<KGFMapSystem> ().itsDataModuleMinimap.itsGlobalSettings.itsTarget = playerCar1.gameObject;
								this.KGFMapSystem.GetComponent<KGFMapSystem> ().itsDataModuleMinimap.itsGlobalSettings.itsStaticNorth = playerCar1.transform.eulerAngles.y + 90;
						} else {
								this.KGFMapSystem.GetComponent<KGFMapSystem> ().itsDataModuleMinimap.itsGlobalSettings.itsTarget = truck.gameObject;
								this.KGFMapSystem.GetComponent<KGFMapSystem> ().itsDataModuleMinimap.itsGlobalSettings.itsStaticNorth = truck.transform.eulerAngles.y + 180;
						}
				}

				if (mode3_gameController.yesTap && manager.currentLevel == 1) {
						// yesTap is consumed here so the prompt is opened once per tap, not on
						// every frame.
						mode3_gameController.yesTap = false;
						helpPrompt2.SetActive (true);
						lower.SetActive (true);

				}
				if (manager.currentLevel == 1) {
						if (helpPrompt2.activeSelf) {
								ishelpPrompt = true;
						} else {
								ishelpPrompt = false;
						}
				}
				// Once trailerController.isStart is set, the prompt is hidden and the flag
				// cleared, overriding the mirror above for this frame.
				if (manager.currentLevel == 1 && trailerController.isStart) {
						helpPrompt2.SetActive (false);
						ishelpPrompt = false;
				}
		}
		
		void FixedUpdate(){
			// Pitch is 0.2 plus an accumulated offset, so with pitchOffset at 0 the engine idles at
			// pitch 0.2; speedBtn sets 0.1, but this line overwrites it on the next physics step.
			audio.pitch=0.2f+pitchOffset;
			// Pitch climbs 0.01 per step while torque exceeds 6 and the wheel moves forward, so
			// from idle 0.2 it reaches the 0.7 cap after 50 steps.
			if(speed>6 && audio.pitch<0.7f && currentSpeed>0)
			{pitchOffset+=0.01f;}

			// After release, pitch drops 0.01 per step once torque is between 0 and 4.
			if(speed<4 && speed>=0 && audio.pitch>0.2f && isbtnReleased==true)
			{pitchOffset-=0.01f;}
			// Reverse torque below -4 sets the offset to 0.2, so the pitch becomes 0.4.
			if(speed<-4 && audio.pitch!=0.4f)
			{pitchOffset=0.2f;}
				// Both vehicles are found by name again on every physics step.
				truck = GameObject.Find ("trailer").transform;

				playerCar1 = GameObject.Find ("playing_Car").transform;
				
				if (mode3_gameController.isCar) {
						steer_max = 15;
						motor_max = 12;
				} else {
						motor_max = 8;
						steer_max = 12;
				}

				if (isSpeedDirect) {
						if (motor < 1) {
								// With a 0.02 s step this adds 0.01 per step, so motor goes from 0
								// to 1 in about 2 seconds; it can pass 1 by part of a step before
								// the next step clamps it.
								motor += Time.deltaTime / 2;  
						} else if (motor >= 1) {
								motor = 1; 
						}
			
				}
		
			
				if (isSpeedReverse) {
						if (motor > -1) { 
								// Reverse ramps twice as fast as forward, reaching -1 in about 1
								// second.
								motor -= Time.deltaTime;  
						} else if (motor <= -1) {
								motor = -1; 
						}
			
				}
				// breakBtnPressed already sets brake to 1, so while isBreak holds, this branch
				// only keeps it at 1.
				if (isBreak) {
						if (brake < 1) { 
								brake += Time.deltaTime*4; 
						} else if (brake >= 1) {
								brake = 1; 
						}
			
				}

			
			
				if(isbtnReleased)
				{
						// Drag keeps growing while released: the car gains about 0.005 per 0.02 s
						// step and the truck gains 0.04. speedBtn resets both to 0.
						playerCar1.rigidbody.drag += Time.deltaTime/4; 
						truck.rigidbody.drag+=Time.deltaTime*2;
				}
				if (mode3_gameController.isCar) 
				{
						// If the car's up vector points sideways or down (y between -1 and 0), it
						// is forced back upright.
						if(playerCar1.up.y>=-1 && playerCar1.up.y<=0)
								playerCar1.up=new Vector3(0,1,0);
						// The truck is made kinematic so it stays put while the car is driven.
						truck.rigidbody.isKinematic = true;
						parkInTruck.SetActive (true);
						WheelCollider front_left_col1 = playerCar1.FindChild("Tyre_Colliders").transform.FindChild("wheel_1_yellow_car").GetComponent<WheelCollider>();
						WheelCollider front_right_col1 =playerCar1.FindChild("Tyre_Colliders").transform.FindChild("wheel_2_yellow_car").GetComponent<WheelCollider>(); 
						WheelCollider rear_left_col1 =playerCar1.FindChild("Tyre_Colliders").transform.FindChild("wheel_3_yellow_car").GetComponent<WheelCollider>(); 
						WheelCollider rear_right_col1 =playerCar1.FindChild("Tyre_Colliders").transform.FindChild("wheel_4_yellow_car").GetComponent<WheelCollider>();
						GameObject wheelFront_left1 =playerCar1.FindChild("Tyre_Transform").transform.FindChild("wheel_1_yellow_car").gameObject;
						GameObject wheelFront_right1 = playerCar1.FindChild("Tyre_Transform").transform.FindChild("wheel_2_yellow_car").gameObject;
						GameObject wheelRear_left1 = playerCar1.FindChild("Tyre_Transform").transform.FindChild("wheel_3_yellow_car").gameObject;
						GameObject wheelRear_right1 = playerCar1.FindChild("Tyre_Transform").transform.FindChild("wheel_4_yellow_car").gameObject;

						// Only the front colliders get brake and drive torque; the rear colliders
						// are fetched but only roll.
						front_left_col1.brakeTorque = brake_max * brake;
						front_right_col1.brakeTorque = brake_max * brake;
					
					front_rotation = steer_max * wheelrotate.GetAngle ();
					wheelInitialAngle = playerCar1.transform.rotation.eulerAngles.y;
					// Speed comes from front-left rpm: radius 0.5 and rpm 100 give
					// 6*0.5*100*60/1000 = 18, which is below topSpeed 20, so torque still applies.
					currentSpeed = 6f * front_left_col1.radius * front_left_col1.rpm * 60 / 1000;
					currentSpeed = Mathf.Round (currentSpeed);
						// With IncreaseMotorMax, torque is doubled (12 * 1 * 2 = 24 at full motor)
						// and the topSpeed cap is skipped; without it, torque drops to 0 once the
						// rounded speed reaches 20.
						if (upperPlane.IncreaseMotorMax) {
						front_left_col1.motorTorque = motor_max * motor*2;
						front_right_col1.motorTorque = motor_max * motor*2;
					}
					if(upperPlane.IncreaseMotorMax==false && currentSpeed < topSpeed)
					{
						front_left_col1.motorTorque = motor_max * motor;
						front_right_col1.motorTorque = motor_max * motor;
					}
					else if(upperPlane.IncreaseMotorMax==false && currentSpeed >= topSpeed)
					{
						front_left_col1.motorTorque = 0;
						front_right_col1.motorTorque = 0;
					}
					speed = front_left_col1.motorTorque;
				
						// While steering is nonzero and not boosted, the mesh angles are rebuilt
						// each step: front yaw is the steer offset plus the car yaw, and rear yaw
						// follows the car. The spin is then scaled by 220 and flips sign after
						// release. With no steering, the spin uses rpm * deltaTime unscaled. The
						// rear meshes take the front colliders' rpm.
						if (wheelrotate.GetAngle () != 0) 
						{if(upperPlane.IncreaseMotorMax==false)
						{
							wheelFront_left1.transform.eulerAngles = new Vector3 (270f, front_rotation + wheelInitialAngle, playerCar1.rotation.eulerAngles.z);
							wheelFront_right1.transform.eulerAngles = new Vector3 (270f, front_rotation + wheelInitialAngle, playerCar1.rotation.eulerAngles.z);
							wheelRear_left1.transform.eulerAngles = new Vector3 (270f, playerCar1.rotation.eulerAngles.y, playerCar1.rotation.eulerAngles.z);
							wheelRear_right1.transform.eulerAngles = new Vector3 (270f, playerCar1.rotation.eulerAngles.y, playerCar1.rotation.eulerAngles.z);
						}
							
							if (!isbtnReleased) {
								wheelFront_left1.transform.Rotate (0, front_left_col1.rpm * Time.deltaTime * 220, 0);
								wheelFront_right1.transform.Rotate (0, front_right_col1.rpm * Time.deltaTime * 220, 0);
								wheelRear_left1.transform.Rotate (0, front_left_col1.rpm * Time.deltaTime * 220, 0);
								wheelRear_right1.transform.Rotate (0, front_right_col1.rpm * Time.deltaTime * 220, 0);
							} else if (isbtnReleased) {
								wheelFront_left1.transform.Rotate (0, -front_left_col1.rpm * Time.deltaTime * 220, 0);
								wheelFront_right1.transform.Rotate (0, -front_right_col1.rpm * Time.deltaTime * 220, 0);
								wheelRear_left1.transform.Rotate (0, -front_left_col1.rpm * Time.deltaTime * 220, 0);
								wheelRear_right1.transform.Rotate (0, -front_right_col1.rpm * Time.deltaTime * 220, 0);
							}
						} else {
							wheelFront_left1.transform.Rotate (0, front_left_col1.rpm * Time.deltaTime, 0);
							wheelFront_right1.transform.Rotate (0, front_right_col1.rpm * Time.deltaTime, 0);
							wheelRear_left1.transform.Rotate (0, front_left_col1.rpm * Time.deltaTime, 0);
							wheelRear_right1.transform.Rotate (0, front_right_col1.rpm * Time.deltaTime, 0);
						}
						
			// For example, if GetAngle returns 0.5 on the car, both front wheels steer 15 * 0.5 =
			// 7.5 degrees.
			front_left_col1.steerAngle = steer_max * wheelrotate.GetAngle ();
			front_right_col1.steerAngle = steer_max * wheelrotate.GetAngle ();
				} else if (mode3_gameController.isTruck) {

						// The truck becomes a physics body again and the park object is hidden.
						truck.rigidbody.isKinematic = false;
						parkInTruck.SetActive (false);
				
				
						WheelCollider front_left_col1_ =truck.FindChild("Tyre_Colliders").transform.FindChild("left_col").GetComponent<WheelCollider>();
						WheelCollider front_right_col1_ = truck.FindChild("Tyre_Colliders").transform.FindChild("right_col").GetComponent<WheelCollider>(); 
					WheelCollider rear_left_col1_ =truck.FindChild("Tyre_Colliders").transform.FindChild("left_rearCol").GetComponent<WheelCollider>(); 
						WheelCollider rear_right_col1_ = truck.FindChild("Tyre_Colliders").transform.FindChild("right_rearCol").GetComponent<WheelCollider>(); 
					GameObject wheelFront_left1_ = truck.FindChild("Tyre_Transform").transform.FindChild("left_col").gameObject;
					GameObject wheelFront_right1_ = truck.FindChild("Tyre_Transform").transform.FindChild("right_col").gameObject;
					GameObject wheelRear_left1_ =  truck.FindChild("Tyre_Transform").transform.FindChild("left_rearCol").gameObject;
					GameObject wheelRear_right1_ =  truck.FindChild("Tyre_Transform").transform.FindChild("right_rearCol").gameObject;
					GameObject tcL = truck.FindChild("Tyre_Transform").transform.FindChild("Object005").gameObject;
					GameObject tcR = truck.FindChild("Tyre_Transform").transform.FindChild("Object004").gameObject;

						// Same speed formula and topSpeed cap as the car, with no torque boost.
						currentSpeed = 6f * front_left_col1_.radius * front_left_col1_.rpm * 60 / 1000;
						currentSpeed = Mathf.Round (currentSpeed);
						if(currentSpeed<topSpeed){
						front_left_col1_.motorTorque = motor_max * motor;
						front_right_col1_.motorTorque = motor_max * motor;
						}
						else{
						front_left_col1_.motorTorque = 0;
						front_right_col1_.motorTorque = 0;

						}
						front_left_col1_.brakeTorque = brake_max * brake;
						front_right_col1_.brakeTorque = brake_max * brake;

						front_rotation = steer_max * wheelrotate.GetAngle ();
						speed = front_left_col1_.motorTorque;
				
						front_left_col1_.steerAngle = steer_max * wheelrotate.GetAngle ();
						front_right_col1_.steerAngle = steer_max * wheelrotate.GetAngle ();
			
						// All truck meshes, including tcL and tcR, spin about X by the front-left
						// rpm, negated.
						wheelFront_left1_.transform.Rotate (-front_left_col1_.rpm * Time.deltaTime, 0, 0);
						wheelFront_right1_.transform.Rotate (-front_left_col1_.rpm * Time.deltaTime, 0, 0);
						wheelRear_left1_.transform.Rotate (-front_left_col1_.rpm * Time.deltaTime, 0, 0);
						wheelRear_right1_.transform.Rotate (-front_left_col1_.rpm * Time.deltaTime, 0, 0);
					tcL.transform.Rotate (-front_left_col1_.rpm * Time.deltaTime, 0, 0);
					tcR.transform.Rotate (-front_left_col1_.rpm * Time.deltaTime, 0, 0);
				}
		}


		void OnCollisionEnter (Collision coll)
		{
			
	}
		/// <summary>
		/// Both branches do the same work; in level 1 the press is ignored while the help prompt is
		/// visible. The press clears drag on both bodies, starts the looped engine clip and picks
		/// the forward or reverse ramp from isReverse.
		/// </summary>
		void speedBtn()
	{
		if (manager.currentLevel == 1 && helpPrompt2.activeSelf==false) {
			truck.rigidbody.drag = 0;
			audio.clip = speedSound;
			audio.Play ();
			audio.loop = true;
			audio.pitch = 0.1f;
			playerCar1.rigidbody.drag = 0;
			isbtnReleased = false;
			if (isReverse == true) {
				isSpeedReverse = true;
				isSpeedDirect = false;
			} else if (isReverse == false) {
				isSpeedReverse = false;
				isSpeedDirect = true;
			}
		} else if (manager.currentLevel != 1) {
			truck.rigidbody.drag = 0;
			audio.clip = speedSound;
			audio.Play ();
			audio.loop = true;
			audio.pitch = 0.1f;
			playerCar1.rigidbody.drag = 0;
			isbtnReleased = false;
			if (isReverse == true) {
				isSpeedReverse = true;
				isSpeedDirect = false;
			} else if (isReverse == false) {
				isSpeedReverse = false;
				isSpeedDirect = true;
			}
		}

	}
	/// <summary>
	/// Motor drops to 0 at once and both ramps stop; the released flag makes FixedUpdate add drag
	/// until the next press.
	/// </summary>
	void speedBtnRelease()
	{
			SoundHandler.audioInLoop = false;
			SoundHandler.isCarMoving = false;
			isbtnReleased = true;
			motor = 0;
			isSpeedDirect = false;
			isSpeedReverse = false;
	
	}

		/// <summary>
		/// Full braking applies on the next physics step, with no ramp from zero.
		/// </summary>
		void breakBtnPressed()
	{
			brake = 1;
			isBreak = true;
	}
		void breakBtnReleased()
	{
			isBreak = false;
			brake = 0;
	}
		/// <summary>
		/// Sets reverse without changing the gear sprite or the released flag; it takes effect at
		/// the next speedBtn.
		/// </summary>
		void reverseBtn()
	{
			motor=0;
			isReverse = true;
	}
			/// <summary>
			/// The sprite name holds the gear state: "gear-D" toggles to "gear-R" and back,
			/// resetting motor. Any other sprite name leaves everything unchanged, and in level 1
			/// the toggle is blocked while the help prompt is visible.
			/// </summary>
			void directBtn()
		{
				if (manager.currentLevel == 1 && helpPrompt2.activeSelf==false) {
						if (directBtnImg.GetComponent<UISprite> ().spriteName == "gear-D") {
								directBtnImg.GetComponent<UISprite> ().spriteName = "gear-R";
								isbtnReleased = false;
								motor = 0;
								isReverse = true;
						} else if (directBtnImg.GetComponent<UISprite> ().spriteName == "gear-R") {
								directBtnImg.GetComponent<UISprite> ().spriteName = "gear-D";
								isbtnReleased = false;
								motor = 0;
								isReverse = false;
						}
				} else if (manager.currentLevel != 1) {
						if (directBtnImg.GetComponent<UISprite> ().spriteName == "gear-D") {
								directBtnImg.GetComponent<UISprite> ().spriteName = "gear-R";
								isbtnReleased = false;
								motor = 0;
								isReverse = true;
						} else if (directBtnImg.GetComponent<UISprite> ().spriteName == "gear-R") {
								directBtnImg.GetComponent<UISprite> ().spriteName = "gear-D";
								isbtnReleased = false;
								motor = 0;
								isReverse = false;
						}
				}
		}
}
