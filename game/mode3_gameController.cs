/*
 * Runs one level of a car-and-truck parking mode: the player drives a car onto a truck, switches
 * to driving the truck, and parks it, then gets money and stars from the remaining health of both
 * vehicles. Start looks up every scene object by name and sets up the first screen. Update then
 * runs the level each frame, driven by static flags that collision and player scripts elsewhere
 * set, such as mode3_parkingArea, mode4_truckParkingArea and playerMode3. The remaining methods
 * are UI button handlers and coroutines that show prompts, pause, reload or advance levels, and
 * animate stars and the money label.
 */
using UnityEngine;
using System.Collections;

public class mode3_gameController : MonoBehaviour {

	
	/// <summary>
	/// Static so other scripts can read which vehicle is driven; Start resets these each level
	/// because statics survive scene loads.
	/// </summary>
	public static  bool isCar;
	public static  bool isTruck;
	/// <summary>
	/// True from the moment the car lands on the truck's loading area until the truck reaches its
	/// parking area.
	/// </summary>
	public static  bool isCarPlaced;
	public static  int carCount;
	
	/// <summary>
	/// Set only on levels 7 to 10, once the loaded truck is parked, and cleared when the car
	/// reaches its final spot, which ends the level.
	/// </summary>
	bool halfParked;
	
	GameObject select_btn;
	Transform car;
	Transform truck;
	
	GameObject sorryPrompt;
	GameObject continuePrompt;
	GameObject pausedPrompt;
	GameObject pause_btn;
	public static bool isPause;
	GameObject progressBar;
	GameObject Truck_trigger;
	GameObject truckParking;
	GameObject carParking;
	GameObject carParking2;
	
	GameObject star1;
	GameObject star2;
	GameObject star3;
	int starCount;
	int moneyCount;
	
	GameObject moneyLbl;
	int currentMoney;
	int currentStar;
	int currentLevel;
	float Cars_health;
	bool isLevelFailed;

	GameObject level_completePrompt;
	GameObject prompt_inGame;
	GameObject levelFailedPrompt;
	float truck_health;
	
	GameObject map;
	GameObject wheel;
	
	GameObject arrowDir1;
	GameObject arrowdir2;

	GameObject cam1;
	GameObject cam2;
	
	GameObject help_prompt;
	GameObject help2;
	public static bool iscam1;
	GameObject rightSmoke;
	GameObject leftSmoke;
	
	GameObject triggerMain;
	public static bool yesTap;
	/// <summary>
	/// Sent with the score to the Android activity's submitScoreOnGBoard method when a new highest
	/// score is set.
	/// </summary>
	string leaderboardname="Best Score";
	
	/// <summary>
	/// The value the money label counts up from; moneyIncerment raises it one step at a time toward
	/// currentMoney.
	/// </summary>
	private int shownMoney=1;
	/// <summary>
	/// One-shot guard so the second help prompt opens only the first time the truck parks on levels
	/// 7 to 10.
	/// </summary>
	private int h2=1;
	void Start () {
		// Calls hideAds with true on the Android activity held in the static ctx field when the
		// level starts; the pause and level-end code call it with false.
		using(AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using(AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("ctx"))
			{
				activity.Call("hideAds",true);
			}
		}
		
		
		
		
		// GameObject.Find only returns active objects, so every lookup happens here before any of
		// these objects are deactivated further down.
		arrowDir1 = GameObject.Find("ArrowCamera");
		arrowdir2 = GameObject.Find("ArrowCamera2");
		triggerMain = GameObject.Find("trigerMain");
		leftSmoke = GameObject.Find("leftSmoke");
		rightSmoke = GameObject.Find("rightSmoke");
		
		yesTap=false;
		
		truckParking = GameObject.Find("truckParkingArea");
		carParking= GameObject.Find("parking_areaYellow");
		Truck_trigger = GameObject.Find("triger");
		
		iscam1 = false;
		
		map = GameObject.Find("KGFMapSystem");
		wheel = GameObject.Find("wheel");
		cam1 = GameObject.Find("Main Camera").gameObject;
		cam2 = GameObject.Find("Main Camera2").gameObject;
		// Resets cross-script flags left over from an earlier level, because static fields keep
		// their values across scene loads.
		test.isTruckParked = false;
		halfParked=false;
		
		isCar=true;
		isTruck=false;
		test.testIsTruck=false;
		isCarPlaced=false;
		
		truck = GameObject.Find("trailer").transform;
		car = GameObject.Find("playing_Car").transform;
		
		select_btn = GameObject.Find("selectionBtn");
		
		currentMoney=0;
		currentStar=0;
		
		isPause=false;
		isLevelFailed=false;
		
		moneyLbl = GameObject.Find("moneyLbl");
		progressBar = GameObject.Find("progress_bar");
		
		pausedPrompt = GameObject.Find("level_pausedPrompt");
		pause_btn = GameObject.Find("pauseBtn");
		continuePrompt = GameObject.Find("level_repairPrompt");
		// Hidden only after they have been found, since a hidden object could no longer be fetched
		// by name.
		pausedPrompt.SetActive(false);
		continuePrompt.SetActive(false);
		
		star1= GameObject.Find("s1_in");
		star2= GameObject.Find("s2_in");
		star3= GameObject.Find("s3_in");
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);
		
		sorryPrompt = GameObject.Find("sorry_prompt");
		level_completePrompt = GameObject.Find("level_completePrompt");
		prompt_inGame = GameObject.Find("InGame_btns");
		levelFailedPrompt = GameObject.Find("level_failedPrompt");
		
		prompt_inGame.SetActive(true);
		// help_prompt2 is looked up only on level 7 and above, so help2 stays null on lower levels
		// and help2Ok is only usable there.
		if(manager.currentLevel>=7){
			help2 =GameObject.Find("help_prompt2");
			help2.SetActive(false);
		}
		// Levels 1 and 7 open with a help prompt and keep the wheel and arrows hidden;
		// tapToStr_btn shows them once the prompt is dismissed.
		if(manager.currentLevel==1 || manager.currentLevel==7)
		{
			help_prompt= GameObject.Find("help_prompt");
			help_prompt.SetActive(true);
			
			levelFailedPrompt.SetActive(false);
			level_completePrompt.SetActive(false);
			sorryPrompt.SetActive(false);
			
			wheel.SetActive(false);
			
			arrowDir1.SetActive(false);
			arrowdir2.SetActive(false);
			
			cam1.SetActive(false);
			
			arrowDir1.SetActive(false);
			arrowdir2.SetActive(false);
		}
		else
		{
			levelFailedPrompt.SetActive(false);
			level_completePrompt.SetActive(false);
			sorryPrompt.SetActive(false);
			map.SetActive(true);
			wheel.SetActive(true);
			
			arrowDir1.SetActive(true);
			arrowdir2.SetActive(true);
			
			// cam1 starts off, so cam2 is the first active view and cameraHandleBtn switches from
			// it.
			cam1.SetActive(false);
			
			arrowDir1.SetActive(true);
			arrowdir2.SetActive(true);
		}
		
	}
	void Update()
	{
		
		// Only levels 7 to 10 have a second car parking area. It is looked up every frame, and on
		// other levels carParking2 stays null.
		if(manager.currentLevel==7 ||manager.currentLevel==8 ||manager.currentLevel==9 ||manager.currentLevel==10)
		{
			carParking2=GameObject.Find("parking_areaYellow2");
		}
		
		// Chooses the map marker to show. While the truck is driven, the truck's parking spot is
		// shown. While the car is driven and the truck is not yet parked, the loading spot on the
		// truck is shown. After the truck has parked, the car's final spot is shown. isTruckParked
		// is set true only by the levels 7 to 10 branch below, so carParking2 is set whenever it
		// is used.
		if(test.testIsTruck)
		{
			truckParking.transform.FindChild("truckParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
			
			truck.transform.FindChild("carParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
			
			if(manager.currentLevel==7 ||manager.currentLevel==8 ||manager.currentLevel==9 ||manager.currentLevel==10)
			{
				carParking2.transform.FindChild("carParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
			}
		}
		else if(!test.testIsTruck)
		{
			if(test.isTruckParked)
			{
				truckParking.transform.FindChild("truckParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
				truck.transform.FindChild("carParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
				carParking2.transform.FindChild("carParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
			}
			else if(!test.isTruckParked)
			{
				truckParking.transform.FindChild("truckParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
				truck.transform.FindChild("carParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
				if(manager.currentLevel==7 ||manager.currentLevel==8 ||manager.currentLevel==9 ||manager.currentLevel==10)
				{
					carParking2.transform.FindChild("carParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
				}
			}
		}
		
		// Keeps the map indicator on whichever vehicle is being driven.
		if(isCar)
		{
			car.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
			truck.transform.FindChild("truckIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
		}
		else if(isTruck)
		{
			car.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
			truck.transform.FindChild("truckIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
		}
		
		// While the car has not been loaded and the truck is selected, a car above that height is
		// moved to the trigger's x and z at a fixed height, so it does not float away from the
		// truck.
		if(!isCarPlaced)
		{
			if(car.transform.position.y>-1.8f && isTruck)
			{
				car.transform.position = new Vector3(Truck_trigger.transform.position.x,-2.31065f,Truck_trigger.transform.position.z);
			}
		}
		
		test.InGameCurrentLevel = manager.currentLevel;
		// The car has reached the loading area. The flag is consumed here so this runs once. The
		// car becomes a kinematic child of the truck with almost no mass, so it rides along
		// without weighing the truck down, and control switches to the truck.
		if(mode3_parkingArea.isCarOnParkingArea)
		{
			mode3_parkingArea.isCarOnParkingArea = false;
			isCar=false;
			isCarPlaced=true;
			isTruck=true;
			test.testIsTruck=true;
			
			car.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
			truck.transform.FindChild("truckIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
			
			car.parent=truck;
			car.rigidbody.isKinematic=true;
			car.GetComponent<Rigidbody>().mass=0.01f;
			select_btn.GetComponent<UISprite>().spriteName="truck-selection-button";
			// isCar was just set false, so only the truck branch can run here, and the health bar
			// shows the truck's health.
			if(isCar)
			{
				car.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
				truck.transform.FindChild("truckIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
				progressBar.GetComponent<UISlider>().value = playerMode3.health1;
			}
			else if(isTruck)
			{
				car.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
				truck.transform.FindChild("truckIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
				progressBar.GetComponent<UISlider>().value = playerMode3.health2;
			}
		}
		// The trigger object is on only while the car is driven, and the smoke effects only while
		// the truck is driven.
		if(isTruck)
		{
			triggerMain.SetActive(false);
			rightSmoke.SetActive(true);
			leftSmoke.SetActive(true);
		}
		else
		{
			triggerMain.SetActive(true);
			rightSmoke.SetActive(false);
			leftSmoke.SetActive(false);
			
		}
		
		
		
		// On levels other than 7 to 10, the level is won as soon as the truck reaches its parking
		// area with the car loaded; both flags are cleared so this block runs only once.
		if(manager.currentLevel!=7 && manager.currentLevel!=8 && manager.currentLevel!=9 && manager.currentLevel!=10){
			if(mode4_truckParkingArea.isTruckOnparkingArea && isCarPlaced)
			{
				SoundController.Static.PlayGameOver();
				SoundHandler.audioInLoop = false;
				truck.rigidbody.isKinematic=true;
				manager.isWheelDis= true;
				isCarPlaced=false;
				mode4_truckParkingArea.isTruckOnparkingArea = false;
				gamelogic_engine.show_fulladscounter++;
				if(!StoreManagerScript.isRemoveAds){
					using(AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
					{
						using(AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("ctx"))
						{
							activity.Call("hideAds",false);
						}
					}
				}
				
				// The loop only matches while currentLevel is 0 to 9. It unlocks the slot at index
				// currentLevel, which for a 1-based level is the next level's slot, so on level 10
				// nothing is unlocked.
				for(int i=0; i<10;i++)
				{
					if(i==manager.currentLevel)
					{
						manager.isUnlockMode3[manager.currentLevel]=true;
						PlayerPrefsX.SetBoolArray("isLevelUnockMode3",manager.isUnlockMode3);
					}
				}
				
				Cars_health = playerMode3.health1;
				
				manager.carHealth=PlayerPrefs.GetFloat("CarHealth");
				manager.carHealth=Cars_health;
				PlayerPrefs.SetFloat("CarHealth",manager.carHealth);
				
				truck_health=playerMode3.health2;
				PlayerPrefs.SetFloat("TruckHealth",truck_health);
				
				// 100 base coins plus each vehicle's health times 100, truncated. With car health
				// 0.5 and truck health 0.75 that is 100 + 50 + 75 = 225.
				currentMoney = 100 +(int)(Cars_health*100)+(int)(truck_health*100);
				
				home.moneyCount = PlayerPrefs.GetInt("total_money");
				home.moneyCount+=currentMoney;
				PlayerPrefs.SetInt("total_money",home.moneyCount);
				
				// Stars depend on the combined health, which is at most 2. A sum of at least 1.4
				// gives 3 stars, at least 0.8 gives 2, and below that 1. With 0.5 and 0.75 the sum
				// is 1.25, so 2 stars are added to the saved total and star1_ and star2_ start.
				if(Cars_health+truck_health>=1.4)
				{
					home.starCount = PlayerPrefs.GetInt("total_stars");
					home.starCount+=3;
					currentStar = 3;
					PlayerPrefs.SetInt("total_stars",home.starCount);
					StartCoroutine("star1_");
					StartCoroutine("star2_");
					StartCoroutine("star3_");
				}
				if(Cars_health+truck_health<1.4 && Cars_health+truck_health>=0.8)
				{
					home.starCount = PlayerPrefs.GetInt("total_stars");
					home.starCount+=2;
					currentStar = 2;
					PlayerPrefs.SetInt("total_stars",home.starCount);
					StartCoroutine("star1_");
					StartCoroutine("star2_");
				}
				if(Cars_health+truck_health<=0.8)
				{
					home.starCount = PlayerPrefs.GetInt("total_stars");
					home.starCount++;
					currentStar = 1;
					PlayerPrefs.SetInt("total_stars",home.starCount);
					StartCoroutine("star1_");
				}
				
				// The best star count per level is stored at index currentLevel - 1 and is only
				// overwritten when the new count is higher.
				for(int i=0;i<10;i++)
				{
					if(i==(manager.currentLevel-1)){
						if(currentStar> manager.starM3[i]){
							manager.starM3 = PlayerPrefsX.GetIntArray("NoOfStars_3");
							manager.starM3[i]=currentStar;
							PlayerPrefsX.SetIntArray("NoOfStars_3",manager.starM3);
						}
					}
				}
				levelFailedPrompt.SetActive(false);
				level_completePrompt.SetActive(true);
				prompt_inGame.SetActive(false);
				wheel.SetActive(false);
				map.SetActive(false);
				arrowDir1.SetActive(false);
				arrowdir2.SetActive(false);
				pausedPrompt.SetActive(false);
				
				// The run's money doubles as its score; only a new best is saved and submitted to
				// the leaderboard.
				manager.highest_Score = PlayerPrefs.GetInt("highest_Score");
				if(currentMoney>manager.highest_Score)
				{
					manager.highest_Score = currentMoney;
					PlayerPrefs.SetInt("highest_Score",manager.highest_Score);
					int score = PlayerPrefs.GetInt("highest_Score");
					using(AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
					{
						using(AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("ctx"))
						{
							activity.Call("submitScoreOnGBoard",score,leaderboardname);
						}
					}
				}
			}
		}
		else if(manager.currentLevel == 7 || manager.currentLevel == 8 || manager.currentLevel == 9 || manager.currentLevel == 10)
		{
			// On levels 7 to 10, parking the loaded truck is only the first stage. It sets
			// halfParked and isTruckParked, which moves the map marker to the car's final spot,
			// and the player must then drive the car there.
			if(mode4_truckParkingArea.isTruckOnparkingArea && isCarPlaced)
			{
				halfParked=true;
				isCarPlaced=false;
				test.isTruckParked=true;
				if(h2==1)
				{
					h2=2;
					help2.SetActive(true);
				}
			}
		}
		
		// The second stage on levels 7 to 10 is done when the car reports reaching its final spot.
		// The rewards match the single-stage case: the same unlock, money formula, star thresholds
		// and best-score submission.
		if(halfParked && mode3_parkingArea.isCarOnFinal)
		{
			SoundController.Static.PlayGameOver();
			SoundHandler.audioInLoop = false;
			truck.rigidbody.isKinematic=true;
			halfParked=false;
			mode3_parkingArea.isCarOnFinal = false;
			gamelogic_engine.show_fulladscounter++;
			if(!StoreManagerScript.isRemoveAds){
				using(AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
				{
					using(AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("ctx"))
					{
						activity.Call("hideAds",false);
					}
				}
			}
			manager.isWheelDis= true;
			isCarPlaced=false;
			mode4_truckParkingArea.isTruckOnparkingArea = false;
			for(int i=0; i<10;i++)
			{
				if(i==manager.currentLevel)
				{
					manager.isUnlockMode3[manager.currentLevel]=true;
					PlayerPrefsX.SetBoolArray("isLevelUnockMode3",manager.isUnlockMode3);
				}
			}
			
			Cars_health = playerMode3.health1;
			
			manager.carHealth=PlayerPrefs.GetFloat("CarHealth");
			manager.carHealth=Cars_health;
			PlayerPrefs.SetFloat("CarHealth",manager.carHealth);
			
			truck_health=playerMode3.health2;
			PlayerPrefs.SetFloat("TruckHealth",truck_health);
			
			currentMoney = 100 +(int)(Cars_health*100)+(int)(truck_health*100);
			
			home.moneyCount = PlayerPrefs.GetInt("total_money");
			home.moneyCount+=currentMoney;
			PlayerPrefs.SetInt("total_money",home.moneyCount);
			
			if(Cars_health+truck_health>=1.4)
			{
				home.starCount = PlayerPrefs.GetInt("total_stars");
				home.starCount+=3;
				currentStar = 3;
				PlayerPrefs.SetInt("total_stars",home.starCount);
				StartCoroutine("star1_");
				StartCoroutine("star2_");
				StartCoroutine("star3_");
			}
			if(Cars_health+truck_health<1.4 && Cars_health+truck_health>=0.8)
			{
				home.starCount = PlayerPrefs.GetInt("total_stars");
				home.starCount+=2;
				currentStar = 2;
				PlayerPrefs.SetInt("total_stars",home.starCount);
				StartCoroutine("star1_");
				StartCoroutine("star2_");
			}
			if(Cars_health+truck_health<=0.8)
			{
				home.starCount = PlayerPrefs.GetInt("total_stars");
				home.starCount++;
				currentStar = 1;
				PlayerPrefs.SetInt("total_stars",home.starCount);
				StartCoroutine("star1_");
			}
			
			for(int i=0;i<10;i++)
			{
				if(i==(manager.currentLevel-1)){
					if(currentStar> manager.starM3[i]){
						manager.starM3 = PlayerPrefsX.GetIntArray("NoOfStars_3");
						manager.starM3[i]=currentStar;
						PlayerPrefsX.SetIntArray("NoOfStars_3",manager.starM3);
					}
				}
			}
			levelFailedPrompt.SetActive(false);
			level_completePrompt.SetActive(true);
			prompt_inGame.SetActive(false);
			wheel.SetActive(false);
			map.SetActive(false);
			arrowDir1.SetActive(false);
			arrowdir2.SetActive(false);
			pausedPrompt.SetActive(false);
			
			manager.highest_Score = PlayerPrefs.GetInt("highest_Score");
			if(currentMoney>manager.highest_Score)
			{
				manager.highest_Score = currentMoney;
				PlayerPrefs.SetInt("highest_Score",manager.highest_Score);
				int score = PlayerPrefs.GetInt("highest_Score");
				using(AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
				{
					using(AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("ctx"))
					{
						activity.Call("submitScoreOnGBoard",score,leaderboardname);
					}
				}
			}
		}
		// Runs every frame while either vehicle's health is zero or below. Both bodies stay frozen
		// and the wheel is disabled. The continue prompt is shown again each frame until
		// continueNo_btn sets isLevelFailed, or until continueYes_btn refills the health.
		if(playerMode3.health1<=0f || playerMode3.health2<=0f)
		{
			
			manager.isWheelDis= true;
			SoundHandler.audioInLoop = false;
			car.rigidbody.isKinematic=true;
			truck.rigidbody.isKinematic=true;
			
			if(!isLevelFailed)
			{
				
				Cars_health = playerMode3.health1;
				
				manager.carHealth=PlayerPrefs.GetFloat("CarHealth");
				manager.carHealth=Cars_health;
				PlayerPrefs.SetFloat("CarHealth",manager.carHealth);
				
				// Only this path also copies truck health into manager.truckHealth.
				manager.truckHealth = playerMode3.health2;
				truck_health=playerMode3.health2;
				PlayerPrefs.SetFloat("TruckHealth",truck_health);
				continuePrompt.SetActive(true);
				levelFailedPrompt.SetActive(false);
				level_completePrompt.SetActive(false);
				prompt_inGame.SetActive(false);
				wheel.SetActive(false);
				map.SetActive(false);		
				arrowDir1.SetActive(false);
				arrowdir2.SetActive(false);
				pausedPrompt.SetActive(false);
				
			}
		}
		
		
		
	}
	/// <summary>
	/// Closes the second help prompt that Update opens the first time the truck parks on levels 7
	/// to 10.
	/// </summary>
	void help2Ok(){
		help2.SetActive(false);
	}
	
	/// <summary>
	/// The select button's sprite name serves as the record of which vehicle is driven, and each
	/// press switches to the other one. The driven vehicle gets a non-kinematic body and the other
	/// is frozen. The car's mass is 4000 when it is driven and 0.01 when it is not. Nothing happens
	/// while mode3_CarController reports a help prompt.
	/// </summary>
	void selectBtn()
	{
		if(mode3_CarController.ishelpPrompt == false)
		{
			if(select_btn.GetComponent<UISprite>().spriteName=="car-selection-button")
			{
				test.testIsTruck=true;
				isTruck=true;
				isCar=false;
				car.rigidbody.isKinematic=true;
				truck.rigidbody.isKinematic=false;
				car.GetComponent<Rigidbody>().mass=0.01f;
				
				car.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
				truck.transform.FindChild("truckIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
				
				select_btn.GetComponent<UISprite>().spriteName="truck-selection-button";
			}
			else if(select_btn.GetComponent<UISprite>().spriteName=="truck-selection-button")
			{
				test.testIsTruck=false;
				isTruck=false;
				isCar=true;
				car.rigidbody.isKinematic=false;
				truck.rigidbody.isKinematic=true;
				car.GetComponent<Rigidbody>().mass=4000f;
				select_btn.GetComponent<UISprite>().spriteName="car-selection-button";
				
				
				
				car.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
				truck.transform.FindChild("truckIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
				
			}
			
			// The health bar is refreshed to the newly selected vehicle's health.
			if(isCar)
			{
				progressBar.GetComponent<UISlider>().value = playerMode3.health1;
			}
			else if(isTruck)
			{
				progressBar.GetComponent<UISlider>().value = playerMode3.health2;
			}
		}
	}
	/// <summary>
	/// Dismisses the opening help prompt on levels 1 and 7 and shows the driving controls that
	/// Start hid. yesTap is raised only on level 1.
	/// </summary>
	void tapToStr_btn()
	{
		if(manager.currentLevel==1)
		{
			yesTap=true;
		}
		help_prompt.SetActive(false);
		
		levelFailedPrompt.SetActive(false);
		level_completePrompt.SetActive(false);
		prompt_inGame.SetActive(true);
		sorryPrompt.SetActive(false);
		map.SetActive(true);
		wheel.SetActive(true);
		arrowDir1.SetActive(true);
		arrowdir2.SetActive(true);
		cam1.SetActive(false);
		arrowDir1.SetActive(true);
		arrowdir2.SetActive(true);
	}
	/// <summary>
	/// Swaps between the two cameras, so exactly one stays active. iscam1 records whether cam1 is
	/// the one now showing. Ignored while a help prompt is open.
	/// </summary>
	void cameraHandleBtn(){
		if(mode3_CarController.ishelpPrompt == false)
		{
			if(cam1.activeSelf){
				iscam1 = false;
				cam1.SetActive(false);
				cam2.SetActive(true);
				
			}
			else if(cam2.activeSelf){
				iscam1 = true;
				cam2.SetActive(false);
				cam1.SetActive(true);
			}
		}
	}
	
	
	/// <summary>
	/// Setting Time.timeScale to 0 stops physics and scaled-time waits such as WaitForSeconds until
	/// resumeBtn sets it back to 1.
	/// </summary>
	void pauseBtn(){
		if(!StoreManagerScript.isRemoveAds){
			using(AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
			{
				using(AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("ctx"))
				{
					activity.Call("hideAds",false);
				}
			}
		}
		SoundController.Static.btnSound();
		wheel.SetActive(false);
		map.SetActive(false);
		
		arrowDir1.SetActive(false);
		arrowdir2.SetActive(false);
		
		manager.isWheelDis =true;
		isPause = true;
		Time.timeScale = 0;
		pause_btn.SetActive(false);
		pausedPrompt.SetActive(true);
		
	}
	
	/// <summary>
	/// Undoes pauseBtn. It calls hideAds with true whether or not ads were removed.
	/// </summary>
	void resumeBtn(){
		using(AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using(AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("ctx"))
			{
				activity.Call("hideAds",true);
			}
		}
		
		SoundController.Static.btnSound();
		wheel.SetActive(true);
		map.SetActive(true);
		
		arrowDir1.SetActive(true);
		arrowdir2.SetActive(true);
		
		manager.isWheelDis =false;
		isPause = false;
		Time.timeScale = 1;
		pause_btn.SetActive(true);
		pausedPrompt.SetActive(false);
	}
	
	
	/// <summary>
	/// Time.timeScale is global and is not reset by loading a scene, so it is set back to 1 before
	/// going to the home scene.
	/// </summary>
	void main_btn_fn()
	{
		
		SoundController.Static.btnSound();
		manager.isWheelDis=false;
		isPause= false;
		Time.timeScale =1;
		Application.LoadLevel("home");
	}
	
	/// <summary>
	/// Stores the current scene's name on toy_gameController and raises inGameService before
	/// loading the home scene.
	/// </summary>
	void reload_btn()
	{
		
		SoundController.Static.btnSound();
		manager.isWheelDis=false;
		isPause= false;
		toy_gameController.inGameService =true;
		Time.timeScale =1;
		toy_gameController.name = Application.loadedLevelName;
		Application.LoadLevel("home");
	}
	
	/// <summary>
	/// Reloads the scene that is currently loaded. Application.LoadLevel switches scenes at the end
	/// of the frame, so the statement after it still runs.
	/// </summary>
	void replayPauseBtn()
	{
		
		SoundController.Static.btnSound();
		
		isPause =false;
		Time.timeScale = 1;
		name = Application.loadedLevelName;
		Application.LoadLevel(name);
		
		manager.isWheelDis =false;
	}
	
	/// <summary>
	/// Raises the level number before the fade. The coroutine waits for the fade to finish and then
	/// loads the scene named after the new level, for example level 3 leads to "mode3_toy4".
	/// </summary>
	void next_btn()
	{
		SoundController.Static.btnSound();
		manager.isWheelDis=false;
		isPause= false;
		Time.timeScale =1;
		manager.currentLevel+=1;
		Controller_Fading.BeginFade(1);
		StartCoroutine("Load_LevelSceneNext");
	}
	
	IEnumerator Load_LevelSceneNext()
	{
		yield return new WaitForSeconds(Controller_Fading.fadespeed);
		Application.LoadLevel("mode3_toy" +manager.currentLevel);
	}
	
	
	
	
	/// <summary>
	/// Continuing costs 10 stars. It refills each dead vehicle, driven or not, and restores
	/// control.
	/// </summary>
	void continueYes_btn()
	{
		
		SoundController.Static.btnSound();
		
		// The cost is checked against the saved star total in PlayerPrefs, not the in-memory
		// home.starCount.
		if(PlayerPrefs.GetInt("total_stars")>=10)
		{
			home.starCount = PlayerPrefs.GetInt("total_stars");
			home.starCount-=10;
			PlayerPrefs.SetInt("total_stars",home.starCount);
			
			// Each dead vehicle is refilled. The bar follows only the one being driven.
			if(playerMode3.health1<=0f)
			{
				manager.carHealth=PlayerPrefs.GetFloat("CarHealth",manager.carHealth); 
				manager.carHealth = 1f;
				PlayerPrefs.SetFloat("CarHealth",manager.carHealth);
				playerMode3.health1 = 1f;
				if(isCar)
					progressBar.GetComponent<UISlider>().value = playerMode3.health1;
			}
			if(playerMode3.health2<=0f)
			{
				playerMode3.health2 = 1f;
				truck_health =playerMode3.health2;
				PlayerPrefs.SetFloat("TruckHealth",truck_health);
				if(isTruck)
					progressBar.GetComponent<UISlider>().value = playerMode3.health2;
			}
			continuePrompt.SetActive(false);
			levelFailedPrompt.SetActive(false);
			level_completePrompt.SetActive(false);
			prompt_inGame.SetActive(true);
			wheel.SetActive(true);
			map.SetActive(true);
			
			arrowDir1.SetActive(true);
			arrowdir2.SetActive(true);
			
			manager.isWheelDis =false;
			// The health check froze both bodies. The car stays frozen while the truck is driven, as
			// selectBtn leaves it, so a car on the truck bed keeps riding it.
			car.rigidbody.isKinematic=isTruck;
			truck.rigidbody.isKinematic=false;
			
		}
		else if(PlayerPrefs.GetInt("total_stars")<10)
		{
			
			manager.isWheelDis =true;
			sorryPrompt.SetActive(true);
			continuePrompt.SetActive(false);
			levelFailedPrompt.SetActive(false);
			level_completePrompt.SetActive(false);
			
			prompt_inGame.SetActive(false);
			wheel.SetActive(false);
			map.SetActive(false);			
			arrowDir1.SetActive(false);
			arrowdir2.SetActive(false);
			
		}
	}
	
	/// <summary>
	/// Declines to continue. isLevelFailed stops Update from reopening the continue prompt while
	/// the health stays at zero, and the level-failed prompt is shown.
	/// </summary>
	void continueNo_btn()
	{
		
		SoundController.Static.btnSound();
		gamelogic_engine.show_fulladscounter++;
		if(!StoreManagerScript.isRemoveAds){
			using(AndroidJavaClass activityClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
			{
				using(AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("ctx"))
				{
					activity.Call("hideAds",false);
				}
			}
		}
		manager.isWheelDis=true;
		isLevelFailed = true;
		continuePrompt.SetActive(false);
		levelFailedPrompt.SetActive(true);
		level_completePrompt.SetActive(false);
		
		prompt_inGame.SetActive(false);
		wheel.SetActive(false);
		map.SetActive(false);
		
		arrowDir1.SetActive(false);
		arrowdir2.SetActive(false);
		pausedPrompt.SetActive(false);
	}
	void sorryOkBtn()
	{
		
		SoundController.Static.btnSound();
		sorryPrompt.SetActive(false);
	}
	
	/// <summary>
	/// The star coroutines wait 0.5, 0.8 and 1.1 seconds, so the stars appear one after another.
	/// Only the coroutine for the last earned star, the one equal to currentStar, starts the money
	/// count-up, so counting begins once every star is shown.
	/// </summary>
	IEnumerator star1_(){
		yield return new WaitForSeconds(0.5f);
		SoundController.Static.playStars();
		star1.SetActive(true);
		ParticleSystem p = star1.GetComponentInChildren<ParticleSystem>();
		p.Play();
		if(currentStar==1)
		{
			StartCoroutine("moneyIncerment");
		}
		StopCoroutine("star1_");
	}
	
	IEnumerator star2_(){
		yield return new WaitForSeconds(0.8f);
		SoundController.Static.playStars();
		star2.SetActive(true);
		ParticleSystem p = star2.GetComponentInChildren<ParticleSystem>();
		p.Play();
		if(currentStar==2)
		{
			StartCoroutine("moneyIncerment");
		}
		StopCoroutine("star2_");
	}
	
	IEnumerator star3_(){
		yield return new WaitForSeconds(1.1f);
		SoundController.Static.playStars();
		star3.SetActive(true);
		ParticleSystem p = star3.GetComponentInChildren<ParticleSystem>();
		p.Play();
		if(currentStar==3)
		{
			StartCoroutine("moneyIncerment");
		}
		StopCoroutine("star3_");
	}
	
	
	/// <summary>
	/// Counts the coin label up by one roughly every 0.002 seconds, starting from shownMoney = 1,
	/// until it reaches currentMoney.
	/// </summary>
	IEnumerator moneyIncerment(){
		// These waits use scaled time, and they only run because the level-end code never sets
		// Time.timeScale to 0.
		yield return new WaitForSeconds(0.002f);
		// Each step adds 1, updates the label and starts a new copy of this coroutine before
		// ending the current one, so only one step is pending at a time. For 225 coins that is 224
		// steps, and each step takes at least one frame.
		if(shownMoney<currentMoney)
		{
			shownMoney+=1;
			moneyLbl.GetComponent<UILabel>().text = shownMoney.ToString();
			StartCoroutine("moneyIncerment");
			yield break;
		}
		else if(shownMoney>=currentMoney)
		{
			StopCoroutine("moneyIncerment");
		}
		yield return new WaitForSeconds(0.3f);
		StartCoroutine("moneyIncerment");
		
		
	}
}
