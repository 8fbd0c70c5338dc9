/*
 * Plays the button, game-over and stars clips once on this object's AudioSource; Awake stores the
 * instance in Static for callers such as home.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	public static SoundController Static;
	public AudioClip buttonClip;
	public AudioClip gameOverClip;
	public AudioClip starsClip;

	void Awake () {
		Static = this;
	}

	public void btnSound () {
		audio.PlayOneShot (buttonClip);
	}

	public void PlayGameOver () {
		audio.PlayOneShot (gameOverClip);
	}

	public void playStars () {
		audio.PlayOneShot (starsClip);
	}
}
