using UnityEngine;

/// <summary>
/// Health of the mode 3 car (health1) and truck (health2). A hit costs the driven one, as
/// mode3_gameController.isTruck says: 0.1 for the car, 0.2 for the truck.
/// </summary>
public class playerMode3 : MonoBehaviour {
	public static float health1 = 1;
	public static float health2 = 1;
	GameObject progressBar;

	void Start () {
		progressBar = GameObject.Find ("progress_bar");
		manager.carHealth = PlayerPrefs.GetFloat ("CarHealth");
		health1 = manager.carHealth;
		progressBar.GetComponent<UISlider> ().value = manager.carHealth;
		health2 = PlayerPrefs.GetFloat ("TruckHealth");
	}

	void OnCollisionEnter (Collision coll) {
		if (coll.gameObject.tag == "enemies") {
			if (mode3_gameController.isTruck == false) {
				health1 = progressBar.GetComponent<UISlider> ().value;
				health1 = health1 - 0.1f;
				progressBar.GetComponent<UISlider> ().value = health1;
			} else {
				health2 = progressBar.GetComponent<UISlider> ().value;
				health2 = health2 - 0.2f;
				progressBar.GetComponent<UISlider> ().value = health2;
			}
		}
	}
}
