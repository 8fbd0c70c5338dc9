/*
 * Drives one vehicle each physics step from on-screen button state: the player car named by
 * mode4_gameController.currentCarNo or, when that number is 0, the trailer object. Button handlers
 * only set flags and the motor and brake inputs. FixedUpdate ramps those inputs, looks up the
 * active vehicle's wheel colliders and wheel meshes by child name, applies capped torque, brake
 * and steering, and spins the meshes. Update keeps the minimap aimed at the active vehicle and, on
 * level 1, shows or hides a help prompt and publishes its visibility in ishelpPrompt.
 */
using UnityEngine;

public class mode4_carController : MonoBehaviour {
	
		WheelCollider front_left_col;
		WheelCollider front_right_col;
		WheelCollider rear_left_col;
		WheelCollider rear_right_col;

		GameObject wheelFront_left;											
		GameObject wheelFront_right;											
		GameObject wheelRear_left;
		GameObject wheelRear_right;
		private Transform playerCar1;
		private Transform truck;
	
		bool isSpeedDirect;
		bool isSpeedReverse;
		bool isBreak;
		/// <summary>
		/// Selected gear; speedBtn reads it to decide whether a press drives forward or backward.
		/// </summary>
		public static bool isReverse;
		public static bool isLevelFailed;
		float wheelInitialAngle;

		public float maxSteerAngle = 45;
		public float maxMotorTorque = 10;
		public float maxBrakeTorque = 20;
		
		/// <summary>
		/// Overwritten every physics step with 6 (truck) or 8 (car), so the initial 10 only holds
		/// until the first FixedUpdate.
		/// </summary>
		public static int motor_max=10;
		private int brake_max=100;
		/// <summary>
		/// Steering degrees at full wheel angle, set each step to 12 for the truck or 15 for a car.
		/// </summary>
		private int steer_max;

		float front_rotation;
		float steer;
		/// <summary>
		/// Throttle input, ramped toward 1 or -1 and multiplied by motor_max to give torque; a ramp
		/// step can pass the limit once before the next step clamps it.
		/// </summary>
		float motor;
		float motor_value;
		float brake;
		float timeInHours;
		public static float totalDistance;
		float pitchOffset;
		/// <summary>
		/// Holds the last front-left motor torque, not a road speed; the engine pitch logic reads
		/// it.
		/// </summary>
		float speed;

		GameObject[] allCars;
		/// <summary>
		/// Set when the accelerator is released; FixedUpdate then keeps raising drag and flips the
		/// spin direction of the steered wheel meshes.
		/// </summary>
		bool isbtnReleased;
		GameObject directBtnImg;
		GameObject parkInTruck;
		GameObject KGFMapSystem;
		GameObject helpPrompt2;
		AudioClip speedSound;
		GameObject smoke;
		GameObject lower;
		GameObject upper;

		public static bool ishelpPrompt;
		float currentSpeed;
		float topSpeed;

		void Start () {
		speedSound=Resources.Load<AudioClip>("CanEngine");
		parkInTruck=GameObject.Find("yP");
		allCars=GameObject.FindGameObjectsWithTag("car");
		directBtnImg=GameObject.Find("direct");
		isBreak=false;
		isReverse=false;
		isSpeedDirect=false;
		isLevelFailed=false;
		isbtnReleased=false;
		ishelpPrompt=false;
		truck = GameObject.Find ("trailer").transform;
		KGFMapSystem=GameObject.Find("KGFMapSystem");
			// Prompt objects are only looked up on level 1, so every later use sits behind a
			// level-1 check.
			if(manager.currentLevel==1){
				helpPrompt2=GameObject.Find("help_prompt2");		
				lower=GameObject.Find("lower");
				upper=GameObject.Find("upper");
				helpPrompt2.SetActive(false);
			}
		topSpeed=20;
		}
		 
		void Update () { 

		if(KGFMapSystem!=null){
		if(!mode4_gameController.isTruck){
		playerCar1 = GameObject.Find ("playing_Car"+mode4_gameController.currentCarNo).transform;			//currentCarNo my be changed after car collision ,start playing from there.....
		KGFMapSystem.GetComponent<KGFMapSystem>().itsDataModuleMinimap.itsGlobalSettings.itsTarget=playerCar1.gameObject;
					// The minimap north follows the car's yaw plus 90 degrees; the truck branch
					// uses plus 180.
					KGFMapSystem.GetComponent<KGFMapSystem>().itsDataModuleMinimap.itsGlobalSettings.itsStaticNorth=playerCar1.transform.eulerAngles.y+90f;
					
		}
		else{
				KGFMapSystem.GetComponent<KGFMapSystem>().itsDataModuleMinimap.itsGlobalSettings.itsTarget=truck.gameObject;
				KGFMapSystem.GetComponent<KGFMapSystem>().itsDataModuleMinimap.itsGlobalSettings.itsStaticNorth=truck.transform.eulerAngles.y+180;
			}
		}
			// yesTap is cleared here so each tap opens the prompt only once.
			if(mode4_gameController.yesTap &&manager.currentLevel==1){
				mode4_gameController.yesTap=false;
				helpPrompt2.SetActive(true);
					lower.SetActive(true);
					upper.SetActive(false);
			}

				if(manager.currentLevel==1){
				if(helpPrompt2.activeSelf){
				ishelpPrompt=true;
				}else{
				ishelpPrompt=false;
				}
					}
				// Runs after the show step, so once trailerController.isStart is true the prompt
				// is hidden again in the same frame.
				if(manager.currentLevel==1 &&trailerController.isStart){
				helpPrompt2.SetActive(false);
					ishelpPrompt=false;
				}
	
		}

		void FixedUpdate(){	
			// Engine pitch is 0.2 plus pitchOffset. pitchOffset climbs 0.01 per step above speed 6
			// until pitch reaches 0.8, falls below speed 4, and is set to 0.2 (pitch 0.4) when
			// reversing harder than -4.
			audio.pitch=0.2f+pitchOffset;
			if(speed>6 &&audio.pitch<0.8f){
				pitchOffset+=0.01f;
			}
			if(speed<4 &&speed>=0 &&audio.pitch>0.2f){
				pitchOffset-=0.01f;
			}
			if(speed<-4 &&audio.pitch!=0.4f){
				pitchOffset=0.2f;
			}

		if(mode4_gameController.isTruck){
		steer_max=12;
		motor_max=6;
		}else{
		motor_max=8;
		steer_max=15;
		}
		// Drag grows by 2 per second with no cap until speedBtn resets it; after 3 s it is 6. In
		// truck mode the car's drag is zeroed so only the truck slows.
		if(isbtnReleased){
		if(!mode4_gameController.isTruck){
		playerCar1.rigidbody.drag+=Time.deltaTime*2.0f;
		}else{
		playerCar1.rigidbody.drag=0;
		truck.rigidbody.drag+=Time.deltaTime*2.0f;
		}
	}	
			// At these rates forward throttle reaches 1 after about 2 s, reverse reaches -1 after
			// about 1 s and the brake reaches 1 after about 0.25 s.
			if(isSpeedDirect){		//if direct
				if(motor<1)
					motor+=Time.deltaTime/2.0f;
				else if(motor>=1)
					motor=1;
			}
		
			if(isSpeedReverse){		//if reverse
				if(motor>-1)
					motor-=Time.deltaTime;
				else if(motor<=-1)
					motor=-1;
			}
	
			if(isBreak){
				if(brake<1)
					brake+=Time.deltaTime*4;
				else if(brake>=1)
					brake=1;
			}
		
			if(mode4_gameController.currentCarNo!=0){
				playerCar1 = GameObject.Find ("playing_Car"+mode4_gameController.currentCarNo).transform;			//currentCarNo my be changed after car collision ,start playing from there.....
					smoke=playerCar1.FindChild("smoke").gameObject;
							smoke.SetActive(true);
						// up.y of a unit vector is never below -1, so this acts as up.y <= 0, the
						// car on its side or roof, and resets its up axis to world up.
						if(playerCar1.up.y>=-1){
							if(playerCar1.up.y<=0){
								playerCar1.up=new Vector3(0,1);
							}
						}
			// The truck is held kinematic while a car is driven and released only in truck mode.
			truck.rigidbody.isKinematic=true;
			parkInTruck.SetActive(true);

			// Collider and mesh lookups repeat every step, so the active car can change between
			// steps without extra bookkeeping.
			front_left_col=((playerCar1.FindChild("Tyre_Colliders")).transform.FindChild("wheel_1_yellow_car")).GetComponent<WheelCollider>();
			front_right_col=((playerCar1.FindChild("Tyre_Colliders")).transform.FindChild("wheel_2_yellow_car")).GetComponent<WheelCollider>();
			rear_left_col=((playerCar1.FindChild("Tyre_Colliders")).transform.FindChild("wheel_3_yellow_car")).GetComponent<WheelCollider>();
			rear_right_col=((playerCar1.FindChild("Tyre_Colliders")).transform.FindChild("wheel_4_yellow_car")).GetComponent<WheelCollider>();

			wheelFront_left=((playerCar1.FindChild("Tyre_Transform")).transform.FindChild("wheel_1_yellow_car")).gameObject;
			wheelFront_right=((playerCar1.FindChild("Tyre_Transform")).transform.FindChild("wheel_2_yellow_car")).gameObject;
			wheelRear_left=((playerCar1.FindChild("Tyre_Transform")).transform.FindChild("wheel_3_yellow_car")).gameObject;
			wheelRear_right=((playerCar1.FindChild("Tyre_Transform")).transform.FindChild("wheel_4_yellow_car")).gameObject;

		// The boost triples front torque and skips the top speed cap below.
		if(upperPlane.IncreaseMotorMax){
			 front_left_col.motorTorque=motor_max*motor*3;
			 front_right_col.motorTorque=motor_max*motor*3;
			}
		
		// Wheel speed from radius and rpm; radius 0.5 and rpm 100 give 6*0.5*100*60/1000 = 18,
		// under topSpeed 20, so torque is applied.
		currentSpeed =
                    6*front_left_col.radius*front_left_col.rpm*60/1000;
		currentSpeed=Mathf.Round(currentSpeed);
		
		if(!upperPlane.IncreaseMotorMax && currentSpeed < topSpeed)
			{
				front_left_col.motorTorque=motor_max*motor;
			 front_right_col.motorTorque=motor_max*motor;
			
			}else if(!upperPlane.IncreaseMotorMax && currentSpeed >= topSpeed){
				front_left_col.motorTorque=0;
			 front_right_col.motorTorque=0;
			}
			// With a car at full throttle this is 8, above 6, so pitch rises; full reverse gives
			// -8, below -4, fixing pitch at 0.4.
			speed=front_left_col.motorTorque;
			
			// Only the front colliders brake, at 100 when brake is 1.
			front_left_col.brakeTorque=brake_max*brake;
			front_right_col.brakeTorque=brake_max*brake;
	       	// wheelrotate.GetAngle() scales steer_max; an angle of 0.5 on a car gives 7.5 degrees.
	       	front_rotation=steer_max*wheelrotate.GetAngle();
			wheelInitialAngle = playerCar1.transform.rotation.eulerAngles.y;				
			// While steering, mesh angles are rebuilt from the car's yaw (front meshes add the
			// steer angle) before spinning, unless the boost is on.
			if(wheelrotate.GetAngle()!= 0){
				if(!upperPlane.IncreaseMotorMax ){
				wheelFront_left.transform.eulerAngles=new Vector3(270,front_rotation+wheelInitialAngle,playerCar1.rotation.eulerAngles.z);
				wheelFront_right.transform.eulerAngles=new Vector3(270,front_rotation+wheelInitialAngle,playerCar1.rotation.eulerAngles.z);
				wheelRear_left.transform.eulerAngles=new Vector3(270,playerCar1.rotation.eulerAngles.y,playerCar1.rotation.eulerAngles.z);
				wheelRear_right.transform.eulerAngles=new Vector3(270,playerCar1.rotation.eulerAngles.y,playerCar1.rotation.eulerAngles.z);
				  }
				// Spin is scaled by 220 here and reversed once the accelerator is released.
				if(!isbtnReleased){
				wheelFront_left.transform.Rotate(0,front_left_col.rpm*Time.deltaTime*220f,0);
				wheelFront_right.transform.Rotate(0,front_right_col.rpm*Time.deltaTime*220f,0);
				// Rear meshes spin from the front colliders' rpm.
				wheelRear_left.transform.Rotate(0,front_left_col.rpm*Time.deltaTime*220f,0);
				wheelRear_right.transform.Rotate(0,front_right_col.rpm*Time.deltaTime*220f,0);
				
				}else if(isbtnReleased){
				wheelFront_left.transform.Rotate(0,-front_left_col.rpm*Time.deltaTime*220f,0);
				wheelFront_right.transform.Rotate(0,-front_right_col.rpm*Time.deltaTime*220f,0);
				wheelRear_left.transform.Rotate(0,-front_left_col.rpm*Time.deltaTime*220f,0);
				wheelRear_right.transform.Rotate(0,-front_right_col.rpm*Time.deltaTime*220f,0);
				}
				
			}else{
				// With no steering the meshes are only spun by rpm*deltaTime, without the 220
				// factor or any angle reset.
				wheelFront_left.transform.Rotate(0,front_left_col.rpm*Time.deltaTime,0);
				wheelFront_right.transform.Rotate(0,front_right_col.rpm*Time.deltaTime,0);
				wheelRear_left.transform.Rotate(0,front_left_col.rpm*Time.deltaTime,0);
				wheelRear_right.transform.Rotate(0,front_right_col.rpm*Time.deltaTime,0);
				}
			
			front_left_col.steerAngle=steer_max*wheelrotate.GetAngle();
			front_right_col.steerAngle=steer_max*wheelrotate.GetAngle();
			}else if(mode4_gameController.currentCarNo==0){
			foreach(GameObject carObj in allCars){
							carObj.transform.FindChild("smoke").gameObject.SetActive(false);
							
							}

					// A tipped truck is only logged here; no state changes.
					if(truck.up.y>=-1){
							if(truck.up.y<=0){
									NGUIDebug.Log("LevelFailed");
							}
						}

			parkInTruck.SetActive(false);
			truck.rigidbody.isKinematic=false;
			front_left_col=((truck.FindChild("Tyre_Colliders")).transform.FindChild("left_col")).GetComponent<WheelCollider>();
			front_right_col=((truck.FindChild("Tyre_Colliders")).transform.FindChild("right_col")).GetComponent<WheelCollider>();
			rear_left_col=((truck.FindChild("Tyre_Colliders")).transform.FindChild("left_rearCol")).GetComponent<WheelCollider>();
			rear_right_col=((truck.FindChild("Tyre_Colliders")).transform.FindChild("right_rearCol")).GetComponent<WheelCollider>();

			wheelFront_left=((truck.FindChild("Tyre_Transform")).transform.FindChild("left_col")).gameObject;
			wheelFront_right=((truck.FindChild("Tyre_Transform")).transform.FindChild("right_col")).gameObject;
			wheelRear_left=((truck.FindChild("Tyre_Transform")).transform.FindChild("left_rearCol")).gameObject;
			wheelRear_right=((truck.FindChild("Tyre_Transform")).transform.FindChild("right_rearCol")).gameObject;

			// Two extra truck meshes spin from the front colliders' rpm.
			GameObject wheelRole1=((truck.FindChild("Tyre_Transform")).transform.FindChild("Object005")).gameObject;
			GameObject wheelRole2=((truck.FindChild("Tyre_Transform")).transform.FindChild("Object004")).gameObject;
					currentSpeed =
				6*front_left_col.radius*front_left_col.rpm*60/1000;
					currentSpeed=Mathf.Round(currentSpeed);
		
				// The truck gets the top speed cap but no boost branch.
				if(currentSpeed < topSpeed)
					{
						front_left_col.motorTorque=motor_max*motor;
					 front_right_col.motorTorque=motor_max*motor;
					
					}else{
						front_left_col.motorTorque=0;
					 front_right_col.motorTorque=0;
					}
					speed=front_left_col.motorTorque;
			
			front_left_col.brakeTorque=brake_max*brake;
			front_right_col.brakeTorque=brake_max*brake;
			front_rotation=steer_max*wheelrotate.GetAngle();
				
			front_left_col.steerAngle=steer_max*wheelrotate.GetAngle();
			front_right_col.steerAngle=steer_max*wheelrotate.GetAngle();

			// Truck meshes spin about their x axis, negated, with no 220 factor.
			wheelFront_left.transform.Rotate(-front_left_col.rpm*Time.deltaTime,0,0);
			wheelFront_right.transform.Rotate(-front_right_col.rpm*Time.deltaTime,0,0);
			wheelRear_left.transform.Rotate(-front_left_col.rpm*Time.deltaTime,0,0);
			wheelRear_right.transform.Rotate(-front_right_col.rpm*Time.deltaTime,0,0);
			wheelRole1.transform.Rotate(-front_left_col.rpm*Time.deltaTime,0,0);
			wheelRole2.transform.Rotate(-front_right_col.rpm*Time.deltaTime,0,0);
			}
		}

		void OnCollisionEnter(Collision coll){

		}
		/// <summary>
		/// On level 1 a press does nothing while the help prompt is showing; the other levels share
		/// the same body.
		/// </summary>
		void speedBtn(){
		if(manager.currentLevel==1 &&!helpPrompt2.activeSelf){
		audio.clip=speedSound;
		audio.Play();
		audio.loop=true;
		// This pitch lasts only until the next FixedUpdate sets it to 0.2 plus pitchOffset.
		audio.pitch=0.1f;

		playerCar1.rigidbody.drag=0;
		truck.rigidbody.drag=0;
		isbtnReleased=false;

		// Direction is chosen once per press from isReverse, so a gear change takes effect on the
		// next press.
		if(isReverse){
				isSpeedReverse=true;
				isSpeedDirect=false;
			}
			else if(!isReverse){
				isSpeedReverse=false;
				isSpeedDirect=true;
			}
		}
		else if (manager.currentLevel!=1){
		audio.clip=speedSound;
		audio.Play();
		audio.loop=true;
		audio.pitch=0.1f;
		
		playerCar1.rigidbody.drag=0;
		truck.rigidbody.drag=0;
		isbtnReleased=false;

		if(isReverse){
				isSpeedReverse=true;
				isSpeedDirect=false;
			}
			else if(!isReverse){
				isSpeedReverse=false;
				isSpeedDirect=true;
			}
		
		}
		
		}

		
		/// <summary>
		/// Cuts throttle at once and starts the drag ramp; the engine audio is not stopped here.
		/// </summary>
		void speedBtnRelease(){
		truck.rigidbody.drag=0;
		SoundHandler.audioInLoop=false;
		SoundHandler.isCarMoving=false;
		isbtnReleased=true;
		motor=0;
		isSpeedDirect=false;
		isSpeedReverse=false;
		
		}
		/// <summary>
		/// Brake jumps straight to 1, so the FixedUpdate ramp only holds it there.
		/// </summary>
		void breakBtnPressed(){
		truck.rigidbody.drag=0;
		brake=1;
		isBreak=true;
		}
		void breakBtnReleased(){
		isBreak=false;
		brake=0;
		}
		
		/// <summary>
		/// Sets reverse without changing the gear sprite or the current direction flags; it applies
		/// from the next speedBtn press.
		/// </summary>
		void reverseBtn(){
		motor=0;
		truck.rigidbody.drag=0;

		isReverse=true;
		
		}

		/// <summary>
		/// The sprite name doubles as gear state: gear-D toggles to gear-R and reverse, gear-R back
		/// to drive; any other name leaves everything unchanged.
		/// </summary>
		void directBtn(){
		if(manager.currentLevel==1 &&!helpPrompt2.activeSelf){
			truck.rigidbody.drag=0;
			if(directBtnImg.GetComponent<UISprite>().spriteName=="gear-D"){
			directBtnImg.GetComponent<UISprite>().spriteName="gear-R";
			isbtnReleased=false;
			motor=0;
			isReverse=true;
			}else if(directBtnImg.GetComponent<UISprite>().spriteName=="gear-R"){
				directBtnImg.GetComponent<UISprite>().spriteName="gear-D";
				isbtnReleased=false;
				motor=0;
				isReverse=false;
			
			}
			}
			else if(manager.currentLevel!=1){
			truck.rigidbody.drag=0;
			if(directBtnImg.GetComponent<UISprite>().spriteName=="gear-D"){
			directBtnImg.GetComponent<UISprite>().spriteName="gear-R";
			isbtnReleased=false;
			motor=0;
			isReverse=true;
			}else if(directBtnImg.GetComponent<UISprite>().spriteName=="gear-R"){
				directBtnImg.GetComponent<UISprite>().spriteName="gear-D";
				isbtnReleased=false;
				motor=0;
				isReverse=false;
			
			}
			}
		}

		void reloadBtn(){
		}

		/// <summary>
		/// Stops physics steps and so all FixedUpdate driving; nothing in this class restores the
		/// time scale.
		/// </summary>
		void pauseBtn(){
		Time.timeScale=0.0f;
		}
}
