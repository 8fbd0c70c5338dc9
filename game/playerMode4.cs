/*
 * Handles the player's health bar and crash effects. The player is in either a car (health1) or a
 * truck (health2), as chosen by mode4_gameController.isTruck. Start loads both healths from
 * PlayerPrefs and starts a repeating drain coroutine, and Update recolours the bar by health band.
 * Enemy collisions spawn particles, vibrate the device, briefly widen the camera's field of view
 * and subtract health. The UISlider on progress_bar shows whichever health is active, and the
 * collision code reads health back from it.
 */
using UnityEngine;
using System.Collections;

public class playerMode4 : MonoBehaviour {
		private GameObject level_completePrompt;
		private GameObject prompt_inGame;
		private GameObject levelFailedPrompt;
		public Transform COM;
		GameObject playerLife;
		Transform mainCamera;
		public static bool isLevelFailed = false;
		public static int countEnemyTruck = 0;

		GameObject progressBar,bg;
		/// <summary>
		/// Car health as a fraction where 1 is full; Update gives no band to values outside 0 to 1.
		/// </summary>
		public static float health1 = 1 ;
		public static float healthTruck;
		public static float health2 = 1 ;
		GameObject GameController;

		// Use this for initialization
		void Start () {
				bg = GameObject.Find ("SoundController/BG");
				bg.GetComponent<AudioSource>().volume = 0.18f;
				GameController = GameObject.Find ("gameController");

				mainCamera = GameObject.Find ("Main Camera2").transform;
				// Rigidbody centerOfMass is in the body's local space, and it is set here to COM's
				// localPosition.
				GetComponent<Rigidbody>().centerOfMass = COM.localPosition;
				isLevelFailed = false;
				progressBar = GameObject.Find ("progress_bar");
				// PlayerPrefs.GetFloat returns 0 when the key is absent, which gives a bar
				// starting at zero.
				manager.carHealth = PlayerPrefs.GetFloat ("CarHealth");
				health1 = manager.carHealth;
				// The slider starts at car health; health2 only reaches the slider when a hit or
				// the drain writes it.
				progressBar.GetComponent<UISlider> ().value = manager.carHealth;
				health2 = PlayerPrefs.GetFloat ("TruckHealth");

				playerLife = GameObject.Find ("life");
				level_completePrompt = GameObject.Find ("level_completePrompt");
				prompt_inGame = GameObject.Find ("InGame_btns");
				levelFailedPrompt = GameObject.Find ("level_failedPrompt");
				// Started by name so the coroutine can restart itself the same way at the end of
				// each cycle.
				StartCoroutine ("progressBar_");
		}
	
		// Update is called once per frame
		void Update () {

				// The camera is looked up again every frame, so hit effects act on whichever
				// camera iscam1 selects.
				if (mode4_gameController.iscam1) {
						mainCamera = GameObject.Find ("Main Camera").transform;
				} else {
						mainCamera = GameObject.Find ("Main Camera2").transform;
				}

				if (mode4_gameController.isTruck == false) {
						// Bands: [0.75, 1] green, [0.5, 0.75) light green, [0.25, 0.5) yellow, [0,
						// 0.25) the plain health-bar sprite. For example, health1 = 0.6 picks
						// light green. Values above 1 or below 0 leave the current sprite in
						// place.
						if (health1 <= 1 && health1 >= 0.75) {
								progressBar.transform.FindChild ("Foreground").gameObject.GetComponent<UISprite> ().spriteName = "health-bar-green";
						} else if (health1 < 0.75 && health1 >= 0.5) {
								progressBar.transform.FindChild ("Foreground").gameObject.GetComponent<UISprite> ().spriteName = "health-bar-light-green";
						}else if (health1 < 0.5 && health1 >= 0.25) {
								progressBar.transform.FindChild ("Foreground").gameObject.GetComponent<UISprite> ().spriteName = "health-bar-yellow";
						}else if (health1 < 0.25 && health1 >= 0) {
								progressBar.transform.FindChild ("Foreground").gameObject.GetComponent<UISprite> ().spriteName = "health-bar";
						}
				} else if (mode4_gameController.isTruck == true) {
						if (health2 <= 1 && health2 >= 0.75) {
								progressBar.transform.FindChild ("Foreground").gameObject.GetComponent<UISprite> ().spriteName = "health-bar-green";
						} else if (health2 < 0.75 && health2 >= 0.5) {
								progressBar.transform.FindChild ("Foreground").gameObject.GetComponent<UISprite> ().spriteName = "health-bar-light-green";
						}  else if (health2 < 0.5 && health2 >= 0.25) {
								progressBar.transform.FindChild ("Foreground").gameObject.GetComponent<UISprite> ().spriteName = "health-bar-yellow";
						}  else if (health2 < 0.25 && health2 >= 0) {
								progressBar.transform.FindChild ("Foreground").gameObject.GetComponent<UISprite> ().spriteName = "health-bar";
						}
				}
		}
		void OnCollisionEnter( Collision coll) {
				
				if(coll.gameObject.tag == "enemies" )
				{
						// Lowers the controller's audio pitch and widens the field of view to 42;
						// mainCam sets it to 40 about 0.01 seconds later.
						GameController.GetComponent<AudioSource>().pitch = 0.1f;
						mainCamera.GetComponent<Camera>().fieldOfView = 42f;
						StartCoroutine("mainCam");
						// Effects are placed at the first contact point of this collision.
						ContactPoint contact = coll.contacts[0];
						Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
						Vector3 position = contact.point;
						// Spawns the particalObj prefab from Resources, plays a particle system
						// found in it, and destroys the whole object after 0.5 seconds.
						GameObject newObj = Instantiate(Resources.Load("particalObj")) as GameObject;
						newObj.transform.position = position;
								
						ParticleSystem particle = newObj.GetComponentInChildren<ParticleSystem>();

						particle.Play();
						Destroy(newObj, 0.5f);
						Handheld.Vibrate ();
						if(mode4_gameController.isTruck == false)
						{
								// Health is read back from the slider before subtracting, so the
								// slider holds the running total. A car at 0.8 drops to 0.7, while
								// a truck loses 0.2 per hit.
								health1 = progressBar.GetComponent<UISlider>().value;
								health1 = health1 - 0.1f;
								progressBar.GetComponent<UISlider>().value = health1;
						}
						else if(mode4_gameController.isTruck == true)
						{
								health2 = progressBar.GetComponent<UISlider>().value;
								health2 = health2 - 0.2f;
								progressBar.GetComponent<UISlider>().value = health2;
						}
				}
				// Car-type enemies hurt only while mode3_gameController.isCar is true, and they
				// always take 0.1 from health1.
				if (coll.gameObject.tag == "enemiesCar" && mode3_gameController.isCar == true) {
						mainCamera.GetComponent<Camera>().fieldOfView = 42f;
						StartCoroutine("mainCam");
						ContactPoint contact = coll.contacts[0];
						Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
						Vector3 position = contact.point;

						GameObject newObj = Instantiate(Resources.Load("particalObj")) as GameObject;
						newObj.transform.position = position;

						ParticleSystem particle = newObj.GetComponentInChildren<ParticleSystem>();

						particle.Play();
						Destroy(newObj, 0.5f);
						Handheld.Vibrate ();
						health1 = progressBar.GetComponent<UISlider>().value;
						health1 = health1 - 0.1f;
						progressBar.GetComponent<UISlider>().value = health1;

				}
		}

		/// <summary>
		/// Every 4 seconds, if the body moves at 0.2 or faster, drains 0.005 from the active static
		/// health and shows it on the slider. At that rate, full health lasts 200 drains, about 800
		/// seconds of driving. It then starts a new copy of itself rather than looping.
		/// </summary>
		IEnumerator progressBar_() {

				yield return new WaitForSeconds(4);
				if (this.GetComponent<Rigidbody>().velocity.magnitude >= 0.2f ) {
						if(mode4_gameController.isTruck == false)
						{
								health1 = health1 - 0.005f;
								progressBar.GetComponent<UISlider>().value = health1;
						}
						else if(mode4_gameController.isTruck == true)
						{
								health2 = health2 - 0.005f;
								progressBar.GetComponent<UISlider>().value = health2;
						}
				}
				StartCoroutine("progressBar_");
		}


		/// <summary>
		/// Sets the field of view back to 40 shortly after a hit widened it to 42.
		/// </summary>
		IEnumerator mainCam()
		{
				yield return new WaitForSeconds(0.01f);
				mainCamera.GetComponent<Camera>().fieldOfView = 40f;
				StopCoroutine("mainCam");
		}
}
