/*
 * Runs the help scene's UI and flow. Start hides ads through the Android activity, resets the
 * static flags, hides the prompts and stars, shows the driving controls, and leaves the second
 * camera active. Update polls toy_parkingArea.isLevelComplete, and the button handlers pause,
 * resume, switch cameras or leave the scene. Pausing works through Time.timeScale and
 * AudioListener.volume, so every exit path restores both. The static iscam1 is read by
 * help_playerMode to pick the camera to shake.
 */
using UnityEngine;

public class helpGameController : MonoBehaviour {

	private GameObject level_completePrompt;
	private GameObject prompt_inGame;
	private GameObject levelFailedPrompt;
	private Transform car;

	private GameObject sorryPrompt;
	private GameObject continuePrompt;
	private GameObject pausedPrompt;
	private GameObject pause_btn;
	public static bool isPause;

	private GameObject progressBar;

	private GameObject star1;
	private GameObject star2;
	private GameObject star3;
	private int starCount;
        
	private int moneyCount;
	private GameObject moneyLbl;
	private int currentMoney;
	private int currentStar;
	private int currentLevel;
	private float Cars_health;
	public static bool inGameService;

	public static bool isLevelFailed;

	private GameObject map;
	private GameObject wheel;
	private GameObject arrowDir1;
	private GameObject arrowdir2;

	private GameObject cam1;
	private GameObject cam2;
	public static bool iscam1;
	private GameObject finalPrompt;

	public static bool isHelpDone;

	public static string name;
	private int shownMoney=1;
	// Use this for initialization
	void Start () {

		// Calls hideAds(true) on the activity's static ctx object; the using blocks dispose of
		// both Java references.
		using (AndroidJavaClass cls_UnityPlayerActivity = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject objActivity = cls_UnityPlayerActivity.GetStatic<AndroidJavaObject> ("ctx")) {
				objActivity.Call ("hideAds", true);
			}
		}

		isHelpDone = false;

		finalPrompt = GameObject.Find ("finalPrompt");
		finalPrompt.SetActive (false);

		arrowDir1 = GameObject.Find ("ArrowCamera");
		arrowdir2 = GameObject.Find ("ArrowCamera2");
		
		iscam1 = false;
		map = GameObject.Find ("KGFMapSystem");
		wheel = GameObject.Find ("wheel");

		inGameService = false;
		currentMoney = 0;
		currentStar = 0;
		isPause = false;
		isLevelFailed = false;
		moneyLbl = GameObject.Find ("moneyLbl");
        progressBar = GameObject.Find ("progress_bar");
	
		
		pausedPrompt = GameObject.Find ("level_pausedPrompt");
		pause_btn = GameObject.Find ("pauseBtn");

		continuePrompt = GameObject.Find ("level_repairPrompt");
		pausedPrompt.SetActive (false);
		continuePrompt.SetActive (false);

		star1 = GameObject.Find ("s1_in");
		star2 = GameObject.Find ("s2_in");
		star3 = GameObject.Find ("s3_in");
		star1.SetActive (false);
		star2.SetActive (false);
		star3.SetActive (false);


		sorryPrompt = GameObject.Find ("sorry_prompt");
		level_completePrompt = GameObject.Find ("level_completePrompt");
		prompt_inGame = GameObject.Find ("InGame_btns");
		levelFailedPrompt = GameObject.Find ("level_failedPrompt");
		
		levelFailedPrompt.SetActive (false);

		level_completePrompt.SetActive (false);
		prompt_inGame.SetActive (true);
		sorryPrompt.SetActive (false);

		map.SetActive (true);
		wheel.SetActive (true);
		arrowDir1.SetActive (true);
		arrowdir2.SetActive (true);

		cam1 = GameObject.Find ("Main Camera").gameObject;
		cam2 = GameObject.Find ("Main Camera2").gameObject;
		// Hiding cam1 leaves cam2 active, which matches iscam1 being false.
		cam1.SetActive (false);
	}

	void Update()
	{
		car = GameObject.Find("playing_Car").transform;
		if (toy_parkingArea.isLevelComplete) {
			wheel.SetActive(false);
			map.SetActive(false);

			// Clearing the flag shows the final prompt only once per completion.
			toy_parkingArea.isLevelComplete = false;
			finalPrompt.SetActive(true);
		}
	}

	void pauseBtn()
	{
		// Ads are shown while paused unless StoreManagerScript.isRemoveAds is set.
		if (!StoreManagerScript.isRemoveAds) {
						using (AndroidJavaClass cls_UnityPlayerActivity = new AndroidJavaClass ("com.games.apps.main.MainPanelActivity")) {
							using (AndroidJavaObject objActivity = cls_UnityPlayerActivity.GetStatic<AndroidJavaObject> ("ctx")) {
								objActivity.Call ("hideAds", false);
							}
						}
				}
		SoundController.Static.btnSound ();
		SoundHandler.audioInLoop = false;
		AudioListener.volume = 0.3f;
		manager.isWheelDis = true;
		isPause = true;
		// A time scale of 0 halts FixedUpdate and WaitForSeconds, so the car and any pending hint
		// coroutine freeze until a handler sets it back to 1.
		Time.timeScale = 0f;
		pause_btn.SetActive (false);
		pausedPrompt.SetActive (true);
		wheel.SetActive (false);
		map.SetActive (false);
		arrowDir1.SetActive (false);
		arrowdir2.SetActive (false);

	}

	void resumeBtn()
	{
		using (AndroidJavaClass cls_UnityPlayerActivity = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using (AndroidJavaObject objActivity = cls_UnityPlayerActivity.GetStatic<AndroidJavaObject> ("ctx")) {
				objActivity.Call ("hideAds", true);
			}
		}
		SoundController.Static.btnSound ();
		manager.isWheelDis = false;
		AudioListener.volume = 1f;
		isPause = false;
		
		Time.timeScale = 1f;
		pause_btn.SetActive (true);
		pausedPrompt.SetActive (false);
		wheel.SetActive (true);
		map.SetActive (true);
		arrowDir1.SetActive (true);
		arrowdir2.SetActive (true);
	}

	
	/// <summary>
	/// The time scale and volume are static across scene loads, so they are restored before
	/// leaving.
	/// </summary>
	void main_btn_fn()
	{
		SoundController.Static.btnSound ();
		AudioListener.volume = 1f;
		manager.isWheelDis = false;
		isPause = false;
		Time.timeScale = 1f;
        Application.LoadLevel("home");
	}
	/// <summary>
	/// Marks the tutorial finished for other scripts, then returns home.
	/// </summary>
	void tap_btn()
	{
		isHelpDone = true;
		Application.LoadLevel ("home");
	}

	/// <summary>
	/// Records the current scene name and the service flag on toy_gameController before going home.
	/// </summary>
	void reload_btn()
	{
		SoundController.Static.btnSound ();
		AudioListener.volume = 1f;
		manager.isWheelDis = false;
		isPause = false;
		toy_gameController.inGameService = true;
		
		Time.timeScale = 1f;

		toy_gameController.name = Application.loadedLevelName;
        Application.LoadLevel("home");
	}

	void replayPauseBtn()
	{
		SoundController.Static.btnSound ();
		AudioListener.volume = 1f;
		isPause = false;
		Time.timeScale = 1f;

		// Reloads the current scene directly instead of going through home.
		name = Application.loadedLevelName;
		Application.LoadLevel (name);
		manager.isWheelDis = false;

	}
	/// <summary>
	/// Swaps which camera is active and keeps iscam1 in step with it. If neither camera is active,
	/// nothing changes.
	/// </summary>
	void cameraHandleBtn()
	{
		if (cam1.activeSelf==true) {
			iscam1=false;
			cam1.SetActive (false);
			cam2.SetActive(true);
				} else if (cam2.activeSelf == true) {
			iscam1=true;

						cam2.SetActive (false);
			cam1.SetActive (true);

				}
	}
}
