/*
 * Runs the tutorial drive for the player car. Start hides the control hints and starts a chain of
 * coroutines that shows them one at a time. The button handlers, and FixedUpdate's steering check,
 * each hide the current hint and queue the next, so the hints come in a fixed order: accelerate,
 * brake, steer, gear, then camera, health, destination and map. The same handlers set the shared
 * motor, brake and direction flags. FixedUpdate turns those into front wheel-collider torque,
 * turns the steering value from wheelrotate.GetAngle() into steer angle, and spins the visible
 * tyre meshes. Update keeps the minimap aimed at the car.
 */
using UnityEngine;
using System.Collections;


public class helpCar : MonoBehaviour {

	private WheelCollider front_left_col;
	private WheelCollider front_right_col;
	private WheelCollider rear_left_col;
	private WheelCollider rear_right_col;

	private GameObject wheelFront_left;
	private GameObject wheelFront_right;
	private GameObject wheelRear_left;
	private GameObject wheelRear_right;

	public float maxSteerAngle = 45F;
	public float maxMotorTorque = 100;
	public float maxBrakeTorque = 20;
	/// <summary>
	/// These scale the normalized inputs in FixedUpdate: full motor gives 8 torque, full brake
	/// gives 100, and a steering value of 1 gives 12 degrees.
	/// </summary>
	private int steer_max = 12;
	private int motor_max = 8;
	private int brake_max = 100;

	private Transform playerCar1;

	private bool isSpeedDirect;
	private bool isSpeedReverse;
	private bool isBreak;
	public static bool isReverse;
	private bool isbtnReleased;
	public static bool isLevelFailed;

	private float wheelInitialAngle;
	private float	front_rotation;
	private float	motor_value;
	private float timeInHours;
	public static float totalDistance;
	private int countEnemiesCollision;

	private GameObject directBtnImg;

	#region playerCar
	private WheelCollider car1_left_col;
	private WheelCollider car1_right_col;
	private WheelCollider car1_rear_left_col;
	private WheelCollider car_rear_right_col; 
	private GameObject car1_left_tyre; 
	private GameObject car1_right_tyre; 
	private GameObject car1_leftRear_tyre; 
	private GameObject car1_rightRear_tyre;

	#endregion
	private GameObject acc, brk,str,rev,changCam,hlth,des,map_ind;
	private GameObject help_prompt;
	private GameObject KGFMapSystem;
	AudioClip speedSound;

	/// <summary>
	/// motor ramps within -1 to 1 and brake within 0 to 1, so the scales above are their maximums.
	/// </summary>
	private float steer, motor,brake,pitchOffset;

	void Start () {
		speedSound = Resources.Load<AudioClip>("CanEngine");
		help_prompt = GameObject.Find ("helpPrompt");
		KGFMapSystem = GameObject.Find ("KGFMapSystem");
		brk = GameObject.Find("brk");
		str = GameObject.Find("str");
		acc = GameObject.Find("acc");
		rev = GameObject.Find("rev");
		changCam = GameObject.Find ("camChange");
		hlth = GameObject.Find("car_health");
		des = GameObject.Find("desArrow");
		map_ind = GameObject.Find ("map_ind");

		help_prompt.SetActive (true);
		str.SetActive (false);
		acc.SetActive (false);
		brk.SetActive (false);
		rev.SetActive (false);
		changCam.SetActive (false);
		des.SetActive (false);
		hlth.SetActive (false);
		map_ind.SetActive (false);
		// Starts the hint chain; the accelerate hint appears 0.5 s later.
		StartCoroutine ("help_acc");
				
		playerCar1 = GameObject.Find ("playing_Car").transform;

		isBreak = false;
		isReverse = false;
		isSpeedDirect = false;
		isLevelFailed=false;
		isbtnReleased = false;

		directBtnImg = GameObject.Find ("direct");

		#region
		// Colliders and tyre meshes are matched by the same child names under two different parent
		// nodes; only the two front colliders are written to in FixedUpdate.
		car1_left_col = playerCar1.FindChild("Tyre_Colliders").transform.FindChild("wheel_1_yellow_car").GetComponent<WheelCollider>();
		car1_right_col = playerCar1.FindChild("Tyre_Colliders").transform.FindChild("wheel_2_yellow_car").GetComponent<WheelCollider>();
		car1_rear_left_col = playerCar1.FindChild("Tyre_Colliders").transform.FindChild("wheel_3_yellow_car").GetComponent<WheelCollider>();
		car_rear_right_col = playerCar1.FindChild("Tyre_Colliders").transform.FindChild("wheel_4_yellow_car").GetComponent<WheelCollider>();

		car1_left_tyre = playerCar1.FindChild ("Tyre_Transform").transform.FindChild ("wheel_1_yellow_car").gameObject;
		car1_right_tyre = playerCar1.FindChild ("Tyre_Transform").transform.FindChild ("wheel_2_yellow_car").gameObject;
		car1_leftRear_tyre = playerCar1.FindChild ("Tyre_Transform").transform.FindChild ("wheel_3_yellow_car").gameObject;
		car1_rightRear_tyre = playerCar1.FindChild ("Tyre_Transform").transform.FindChild ("wheel_4_yellow_car").gameObject;
		#endregion


	}
	void Update()
	{

		if (KGFMapSystem != null) {
			// Set every frame so the minimap follows the car, with north set to the car's yaw plus
			// 90 degrees.
			KGFMapSystem.GetComponent<KGFMapSystem> ().itsDataModuleMinimap.itsGlobalSettings.itsTarget = playerCar1.gameObject;
			KGFMapSystem.GetComponent<KGFMapSystem> ().itsDataModuleMinimap.itsGlobalSettings.itsStaticNorth = playerCar1.transform.eulerAngles.y+90;
		}

	}


	void FixedUpdate () {

		// Engine pitch is 0.2 plus pitchOffset. Below, pitchOffset moves 0.01 per physics step, so
		// pitch climbs to about 0.8 under forward torque above 6 and settles back toward 0.2 when
		// torque is between 0 and 4.
		audio.pitch = 0.2f + pitchOffset;

		if (car1_left_col.motorTorque > 6 && audio.pitch < 0.8f) {
			pitchOffset += 0.01f;
		}
		if (car1_left_col.motorTorque < 4 && car1_left_col.motorTorque >= 0 && audio.pitch > 0.2f) {
			pitchOffset -= 0.01f;
		}
		// Reverse torque below -4 sets pitchOffset to 0.2, which fixes the pitch near 0.4.
		if (car1_left_col.motorTorque < -4 && audio.pitch != 0.4f) {
			pitchOffset = 0.2f;
		}

		// The first steering input while the steer hint is visible hides it and queues the gear
		// hint 3 s later.
		if (wheelrotate.GetAngle () != 0 && str.activeSelf) {
			str.SetActive (false);
			StartCoroutine ("help_rev");
		}

		#region speed
		if (isSpeedDirect) {
			if (motor < 1f) {
				// Ramps by the fixed step, so holding the pedal from 0 reaches full motor in about
				// one second (50 steps at 0.02 s), then clamps at 1.
				motor += Time.deltaTime ;
			} else if (motor >= 1f) {
				motor = 1f;
			}
	
		}
		// Same ramp toward -1 when the reverse gear is selected.
		if (isSpeedReverse) {
			if (motor > -1f) {
				motor -= Time.deltaTime;
			} else if (motor <= -1f) {
				motor = -1f;
			}
		}
		#endregion
		// breakBtnPressed already sets brake to 1, so while the button is held this branch only
		// keeps it clamped at 1.
		if (isBreak) {
			if (brake < 1f) {
				brake += Time.deltaTime*4f;
			} else if (brake >= 1f) {
				brake = 1f;
			}
			
		}



		// While coasting after release, drag rises by 0.25 per second of fixed time; speedBtn
		// resets it to 0.
		if (isbtnReleased) {
		
			playerCar1.rigidbody.drag += Time.deltaTime / 4f;
		
		}



		// A unit up vector always has y >= -1, so this rights the car whenever it lies on its side
		// or roof.
		if (playerCar1.up.y >= -1) {
			if(playerCar1.up.y <=0)
				playerCar1.up = new Vector3(0f,1f, 0f);
		}
				
		// Example: motor 0.5 gives 4 torque on each front wheel, and a held brake gives 100.
		car1_left_col.motorTorque = motor_max * motor;
		car1_right_col.motorTorque = motor_max * motor;
		car1_left_col.brakeTorque = brake_max * brake;
		car1_right_col.brakeTorque = brake_max * brake;
		front_rotation = (steer_max *wheelrotate.GetAngle());
		wheelInitialAngle = playerCar1.rotation.eulerAngles.y;

		if (wheelrotate.GetAngle () != 0) {
			// While steering, each mesh's Euler angles are rebuilt from the car's yaw and roll,
			// with the front pair offset by front_rotation. The mesh is then rolled by rpm.
			car1_left_tyre.transform.eulerAngles = new Vector3 (270, (front_rotation) + wheelInitialAngle, playerCar1.rotation.eulerAngles.z);
			car1_right_tyre.transform.eulerAngles = new Vector3 (270, (front_rotation) + wheelInitialAngle, playerCar1.rotation.eulerAngles.z);

			car1_leftRear_tyre.transform.eulerAngles = new Vector3 (270, playerCar1.rotation.eulerAngles.y, playerCar1.rotation.eulerAngles.z);
			car1_rightRear_tyre.transform.eulerAngles = new Vector3 (270, playerCar1.rotation.eulerAngles.y, playerCar1.rotation.eulerAngles.z);


			if (!isbtnReleased) {
				// Roll is rpm * dt * 220 degrees; for rpm 60 at dt 0.02 that is 264 degrees. The
				// rear meshes reuse the front colliders' rpm.
				car1_left_tyre.transform.Rotate (0, (car1_left_col.rpm * Time.deltaTime) *16*(55f/4f), 0);
				car1_right_tyre.transform.Rotate (0, (car1_right_col.rpm * Time.deltaTime) *16*(55f/4f), 0);

				car1_leftRear_tyre.transform.Rotate (0, (car1_left_col.rpm * Time.deltaTime) * 16*(55f/4f), 0);
				car1_rightRear_tyre.transform.Rotate (0, (car1_right_col.rpm * Time.deltaTime) * 16*(55f/4f), 0);

			} else if (isbtnReleased) {

				// After the pedal is released, the roll direction is negated.
				car1_left_tyre.transform.Rotate (0f, (-car1_left_col.rpm * Time.deltaTime) * 16*(55f/4f), 0);
				car1_right_tyre.transform.Rotate (0f, (-car1_right_col.rpm * Time.deltaTime) * 16*(55f/4f), 0);

				car1_leftRear_tyre.transform.Rotate (0f, (-car1_left_col.rpm * Time.deltaTime) * 16*(55f/4f), 0);
				car1_rightRear_tyre.transform.Rotate (0f, (-car1_right_col.rpm * Time.deltaTime) * 16*(55f/4f), 0);
			}

		} else {
			// Without steering, the meshes are not rebuilt, only rolled by rpm * dt degrees,
			// without the 220 factor.
			car1_left_tyre.transform.Rotate (0, car1_left_col.rpm * Time.deltaTime, 0);
			car1_right_tyre.transform.Rotate (0f, car1_right_col.rpm * Time.deltaTime, 0);

			car1_leftRear_tyre.transform.Rotate (0f, car1_left_col.rpm * Time.deltaTime, 0);
			car1_rightRear_tyre.transform.Rotate (0f, car1_right_col.rpm * Time.deltaTime, 0);
		}

		// The physical steer angle uses the same 12 scale as the visible front tyres.
		car1_left_col.steerAngle =steer_max*wheelrotate.GetAngle();
		car1_right_col.steerAngle = steer_max*wheelrotate.GetAngle();

	}

	#region methods

	/// <summary>
	/// Restarts the looping engine clip. The pitch of 0.1 is overwritten on the next physics step
	/// by 0.2 plus pitchOffset. The first press while the accelerate hint is shown queues the brake
	/// hint 4 s later.
	/// </summary>
	void speedBtn()
	{
		audio.clip = speedSound;
		audio.Play ();
		audio.loop = true;
		audio.pitch = 0.1f;
		if (acc.activeSelf==true) {
			acc.SetActive (false);

			StartCoroutine("help_brk");
		}

		SoundHandler.isCarMoving = true;
		SoundHandler.audioInLoop = true;
		isbtnReleased = false;
		playerCar1.rigidbody.drag = 0;

		// isReverse, set by the gear button, picks which ramp runs while the pedal is held.
		if (isReverse) {
			isSpeedReverse=true;
			isSpeedDirect=false;

		} else if(!isReverse){
			isSpeedReverse=false;
			isSpeedDirect=true;
		}
	}
	/// <summary>
	/// Drops motor to 0 at once rather than ramping it down; slowing then comes from the growing
	/// drag.
	/// </summary>
	void speedBtnRelease()
	{
		SoundHandler.audioInLoop = false;
		SoundHandler.isCarMoving = false;
		isbtnReleased= true;
		motor = 0.0f;
		isSpeedDirect = false;
		isSpeedReverse = false;
	}
	/// <summary>
	/// The first press while the brake hint is shown queues the steer hint 4 s later.
	/// </summary>
	void breakBtnPressed()
	{
		if (brk.activeSelf==true) {
			brk.SetActive (false);
			StartCoroutine("help_str");
		}
		brake = 1f;
		isBreak = true;
	}
	void breakBtnReleased()
	{
		isBreak = false;
		brake = 0f;
	}

	/// <summary>
	/// Only changes direction; the new direction takes effect on the next speedBtn press.
	/// </summary>
	void reverseBtn()
	{
		isbtnReleased = false;
		motor = 0.0f;
		isReverse = true;
	}
	
	/// <summary>
	/// The first press while the gear hint is shown starts the final help_health sequence.
	/// </summary>
	void directBtn()
	{
		if (rev.activeSelf==true) {
			rev.SetActive (false);
			StartCoroutine ("help_health");
		}
	
		// The sprite name holds the gear state. If it is neither gear-D nor gear-R, nothing
		// changes.
		if (directBtnImg.GetComponent<UISprite> ().spriteName=="gear-D") {
			directBtnImg.GetComponent<UISprite> ().spriteName = "gear-R";
			isbtnReleased = false;
			motor = 0.0f;
			isReverse = true;

		}else if (directBtnImg.GetComponent<UISprite> ().spriteName=="gear-R"){
			directBtnImg.GetComponent<UISprite> ().spriteName = "gear-D";
			isbtnReleased = false;
			motor = 0.0f;
			isReverse = false;
		}
		
	}
	#endregion

	/// <summary>
	/// Each hint coroutine waits, then shows its hint; the next step starts from the matching input
	/// handler.
	/// </summary>
	IEnumerator help_acc()
	{
		yield return new WaitForSeconds(0.5f);
		acc.SetActive (true);
		StopCoroutine ("help_acc");
	}

	IEnumerator help_brk()
	{
		yield return new WaitForSeconds(4f);
		brk.SetActive (true);
		StopCoroutine ("help_brk");
	}

	IEnumerator help_str()
	{
		yield return new WaitForSeconds(4f);
		str.SetActive (true);
		StopCoroutine ("help_str");
	}
	IEnumerator help_rev()
	{
		yield return new WaitForSeconds(3f);
		rev.SetActive (true);
		StopCoroutine ("help_rev");
	}

	/// <summary>
	/// The steps run 3, 3, 4, 4 and 4 seconds, about 18 s in all, ending by hiding the help prompt.
	/// </summary>
	IEnumerator help_health()
	{
		yield return new WaitForSeconds(3f);
		changCam.SetActive (true);
		yield return new WaitForSeconds(3f);
		hlth.SetActive (true);
		changCam.SetActive (false);
		yield return new WaitForSeconds(4f);
		hlth.SetActive (false);
		des.SetActive (true);
		yield return new WaitForSeconds(4f);
		des.SetActive (false);
		map_ind.SetActive (true);
		// The car is frozen while the map hint shows, then released 4 s later.
		playerCar1.rigidbody.isKinematic = true;
		yield return new WaitForSeconds(4f);
		playerCar1.rigidbody.isKinematic = false;
		map_ind.SetActive (false);
		help_prompt.SetActive (false);
		StopCoroutine ("help_health");
	}
}
