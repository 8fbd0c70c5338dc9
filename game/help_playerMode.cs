using UnityEngine;
using System.Collections;

public class help_playerMode : MonoBehaviour {

	private GameObject level_completePrompt;
	private GameObject prompt_inGame;
	private GameObject levelFailedPrompt;
	public Transform COM;

	private GameObject playerLife;

	public static bool isLevelFailed;
	private GameObject progressBar;
	private Transform mainCamera;
	public static float health=1;

	private Transform playing_car;
	private GameObject enemy_prompt;
	private GameObject help_prompt;
	private int counter_;
	private GameObject GameController;
	private GameObject bg;

	// Use this for initialization
	void Start () {

		bg = GameObject.Find ("SoundController/BG");
		bg.GetComponent<AudioSource>().volume = 0.18f;

		GameController = GameObject.Find ("gameController");
		mainCamera = GameObject.Find ("Main Camera2").transform;
		playing_car = GameObject.Find("playing_Car").transform;
		enemy_prompt = GameObject.Find ("enemyP");
		help_prompt = GameObject.Find("helpPrompt");
		enemy_prompt.SetActive (false);
		isLevelFailed = false;
		progressBar = GameObject.Find ("progress_bar");
		manager.carHealth = PlayerPrefs.GetFloat ("CarHealth");
		health = manager.carHealth;

		progressBar.GetComponent<UISlider> ().value = manager.carHealth;
		playerLife = GameObject.Find ("life");
		
		level_completePrompt = GameObject.Find ("level_completePrompt");
		prompt_inGame = GameObject.Find ("InGame_btns");
		levelFailedPrompt = GameObject.Find ("level_failedPrompt");
		StartCoroutine("progressBar_");
		
	}

	void Update()
	{
		rigidbody.centerOfMass = COM.localPosition;
		if (helpGameController.iscam1 == true) {
						mainCamera = GameObject.Find ("Main Camera").transform;
				} else {
			mainCamera = GameObject.Find ("Main Camera2").transform;
				}
		if(health <=1 && health >=0.75)
		{
			progressBar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>().spriteName = "health-bar-green";
		}
		 else if(health < 0.75 && health >=0.5)
		{
			progressBar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>().spriteName = "health-bar-light-green";
		}
		else if(health < 0.5 && health >=0.25)
		{
			progressBar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>().spriteName = "health-bar-yellow";
		}
		else if(health <0.25 && health >=0)
		{
			progressBar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>().spriteName = "health-bar";
		}
	}

	void OnCollisionEnter(Collision coll)
	{
		if(coll.gameObject.tag == "enemies")
		{
						GameController.GetComponent<AudioSource>().pitch = 0.1f;
						counter_++;
						SoundHandler.isEnemyCollide = true;
						mainCamera.GetComponent<Camera> ().fieldOfView = 42;
			StartCoroutine("mainCam");

			ContactPoint contact = coll.contacts [0];
			Quaternion rot = Quaternion.FromToRotation (Vector3.up, contact.normal);
			Vector3 pos = contact.point;

			GameObject _instantiate = Instantiate (Resources.Load ("particalObj")) as GameObject;
			_instantiate.transform.position = pos;

			
			ParticleSystem _particleSystem = _instantiate.GetComponentInChildren<ParticleSystem> ();
			_particleSystem.Play ();
			Destroy (_instantiate, 0.5f);

			#if UNITY_ANDROID
			Handheld.Vibrate ();		
			#endif

			health = progressBar.GetComponent<UISlider>().value;
			health -= 0.1f;
			progressBar.GetComponent<UISlider>().value = health;
		}
	}

	IEnumerator progressBar_()
	{
		yield return new WaitForSeconds (4f);
		if (transform.rigidbody.velocity.magnitude >= 0.2 && health >0) {
						health = health;
						progressBar.GetComponent<UISlider> ().value = health;
				}
				StartCoroutine("progressBar_");
		
	}
	IEnumerator mainCam()
	{
		yield return new WaitForSeconds(0.01f);
		mainCamera.GetComponent<Camera> ().fieldOfView = 40;
		StopCoroutine ("mainCam");
	}
	
	IEnumerator obs()
	{
		yield return new WaitForSeconds(3f);
		playing_car.rigidbody.isKinematic = false;
		enemy_prompt.SetActive (false);
		StopCoroutine ("obs");
	}
}
