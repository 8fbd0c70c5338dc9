/*
 * Tracks the mode 2 car's health: Start copies the saved CarHealth into manager.carHealth, health1
 * and the progress_bar slider, and each hit by an object tagged enemies takes 0.1 off.
 */
using UnityEngine;

public class playermode2 : MonoBehaviour {
	public static float health1 = 1;
	GameObject progressBar;

	void Start () {
		progressBar = GameObject.Find ("progress_bar");
		manager.carHealth = PlayerPrefs.GetFloat ("CarHealth");
		health1 = manager.carHealth;
		progressBar.GetComponent<UISlider> ().value = health1;
	}

	void OnCollisionEnter (Collision coll) {
		if (coll.gameObject.tag == "enemies") {
			// Read back through the slider, which stops at 0.
			health1 = progressBar.GetComponent<UISlider> ().value;
			health1 = health1 - 0.1f;
			progressBar.GetComponent<UISlider> ().value = health1;
		}
	}
}
