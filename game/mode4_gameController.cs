using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class mode4_gameController : MonoBehaviour {

//----------------------Variables----------------

	//-------BUTTONS--------

	private GameObject level_completePrompt;
	private GameObject prompt_inGame;
	private GameObject levelFailedPrompt;

	//-------ohters---------
	private Transform car;
	private Transform truck;
	private GameObject[] allCars;
	public static int totalCars;
	public static int currentCarNo;
	public static bool isTruck;

	//--------prompt---------
	 private GameObject progressBar;
	 private GameObject select_btn;
	 private GameObject sorryPrompt;
	 private GameObject continuePrompt;
	 private GameObject pausedPrompt;
	 private GameObject pause_btn;
	 public static bool isPause;

	//----stars and money------
	 private GameObject star1;
	 private GameObject star2 ;
	 private GameObject star3;
	 private int starCount;
	 private int moneyCount;
	 private GameObject moneyLbl;
	 private int currentMoney;
	 private int currentStar;
	 private int currentLevel;
	 private float Cars_health;
	 private bool isLevelFailed;
	 private float truck_health;
	 private int shownMoney=1;
	//-------------
	private GameObject map;
	private GameObject wheel;
	private GameObject arrowDir1;
	private GameObject arrowdir2;
	private GameObject cam1;
	private GameObject cam2;
	private GameObject help_prompt;
	public static bool iscam1;
	private GameObject playingCar1;
	private GameObject playingCar2;

	private bool halfParked=false;

	private GameObject triggerCol;
	private GameObject trigerLast;
	private GameObject upperColider;
	private GameObject truckParking;
	private GameObject carParking;
	private GameObject help2;
	private GameObject[] carParking2;
	private int h2=1;
	private GameObject rightSmoke;
	private GameObject leftSmoke;
	public static bool yesTap = false;
	private string leaderboardname="Best Score";

//------------------START----------------
	void Start () {
#if UNITY_ANDROID
		using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using(AndroidJavaObject ctx = jc.GetStatic<AndroidJavaObject>("ctx"))
			{
				ctx.Call("hideAds",true);
			}
		}
		
#endif
yesTap = false;
		totalCars = 0;

		if(manager.currentLevel >= 7)
		{
			help2 = GameObject.Find("help_prompt2");
			help2.SetActive(false);
		}

		triggerCol = GameObject.Find("trigercol");
		trigerLast = GameObject.Find("trigerMain");
		upperColider = GameObject.Find("upperCollider");
		arrowDir1 = GameObject.Find("ArrowCamera");
		arrowdir2 = GameObject.Find("ArrowCamera2");
		leftSmoke = GameObject.Find("leftSmoke");
		rightSmoke = GameObject.Find("rightSmoke");
		playingCar1 = GameObject.Find("playing_Car1");
		playingCar2 = GameObject.Find("playing_Car2");
		iscam1 = false;
		map = GameObject.Find("KGFMapSystem");
		wheel=GameObject.Find("wheel");
		cam1 = GameObject.Find("Main Camera").gameObject;
		cam2 = GameObject.Find("Main Camera2").gameObject;
		cam1.SetActive(false);
		test.isTruckParked = false;
		halfParked = false;
		currentCarNo = 1;
		isTruck = false;
		test.testIsTruck = false;
		currentMoney=0;
		currentStar=0;
		isPause = false;
		isLevelFailed = false;
		moneyLbl=GameObject.Find("moneyLbl");

		progressBar = GameObject.Find("progress_bar");
		pausedPrompt = GameObject.Find("level_pausedPrompt");
		pause_btn = GameObject.Find("pauseBtn");
		continuePrompt = GameObject.Find("level_repairPrompt");
		pausedPrompt.SetActive(false);
		continuePrompt.SetActive(false);
		star1 = GameObject.Find("s1_in");
		star2 = GameObject.Find("s2_in");
		star3 = GameObject.Find("s3_in");
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);


		sorryPrompt = GameObject.Find("sorry_prompt");

		level_completePrompt = GameObject.Find("level_completePrompt");
		prompt_inGame = GameObject.Find("InGame_btns");
		levelFailedPrompt=GameObject.Find("level_failedPrompt");
		select_btn=GameObject.Find("selectionBtn");
		allCars  = GameObject.FindGameObjectsWithTag("car");
		truck = GameObject.Find("trailer").transform;

		foreach (GameObject j in allCars) 
		{
			totalCars++;
		}
		prompt_inGame.SetActive(true);


		if (manager.currentLevel == 1 || manager.currentLevel == 7) 
		{
			help_prompt = GameObject.Find("help_prompt");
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
			cam1.SetActive(false);
			arrowDir1.SetActive(true);
			arrowdir2.SetActive(true);
		}	

		truckParking = GameObject.Find("truckParkingArea");
		carParking = GameObject.Find("parking_areaYellow");
	}
	

	//----------------------UPDATE----------------
	void Update () {

	

	
//----------extra for effects---------
		if(isTruck)
		{
			rightSmoke.SetActive(true);
			leftSmoke.SetActive(true);

		}
		else
		{
			rightSmoke.SetActive(false);
			leftSmoke.SetActive(false);
		}

//for put car on truck
	if(isTruck && playingCar1.transform.parent == null)
	{
			if(playingCar1.transform.position.y >= -2.0f)
			{
				playingCar1.transform.position = new Vector3(triggerCol.transform.position.x + 2.0f,-2.31065f, triggerCol.transform.position.z + 2.0f);
			}

	}

	if(isTruck && playingCar2.transform.parent == null)
	{
			if(playingCar2.transform.position.y >= -2.0f)
			{
				playingCar2.transform.position = new Vector3(triggerCol.transform.position.x + 3.0f,-2.31065f, triggerCol.transform.position.z + 1.0f);
			}
	}

//end for put car on truck





		if(manager.currentLevel == 7 ||manager.currentLevel == 8 ||manager.currentLevel == 9 ||manager.currentLevel == 10)
		{
			carParking2 = GameObject.FindGameObjectsWithTag("parkingArea");
		}

		if(test.testIsTruck)
		{
			truckParking.transform.FindChild("truckParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
			truck.transform.FindChild("carParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);

			if(manager.currentLevel == 7 ||manager.currentLevel == 8 ||manager.currentLevel == 9 ||manager.currentLevel == 10)
			{
				foreach(GameObject d in carParking2)
				{
					d.transform.FindChild("carParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
				}
			}
		}
		else if(!test.testIsTruck)
		{
			if(test.isTruckParked)
			{
				truckParking.transform.FindChild("truckParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
				truck.transform.FindChild("carParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
				foreach(GameObject d in carParking2)
				{
					if(d.name == "parking_area"+ currentCarNo)
					{
						d.transform.FindChild("carParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
					}

					if(d.name != "parking_area"+ currentCarNo)
					{
						d.transform.FindChild("carParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
					}
				}
			}
			else if(!test.isTruckParked)
			{
				truckParking.transform.FindChild("truckParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
				truck.transform.FindChild("carParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);

				if(manager.currentLevel == 7 ||manager.currentLevel == 8 ||manager.currentLevel == 9 ||manager.currentLevel == 10)
				{
					foreach(GameObject d in carParking2)
					{
						d.transform.FindChild("carParking").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
					}
				}
			}
		}

		 if(!isTruck)
		 {
			foreach (GameObject c in allCars)
			{
				if(c.name == "playing_Car" + currentCarNo)
				{
					c.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
				}
				if(c.name != "playing_Car" + currentCarNo)
				{
					c.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
				}
			}
			truck.transform.FindChild("truckIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
		 }
		 else if(isTruck)
		 {
			foreach (GameObject c in allCars)
			{
				c.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
			}
			truck.transform.FindChild("truckIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
		 }



		 if(isTruck)
		 {
			foreach(GameObject c in allCars)
			{
				c.transform.rigidbody.isKinematic = true;
				c.rigidbody.mass = 0.01f;
			}
		 }





		 if(isTruck)
		 {
			trigerLast.SetActive(false);
		 	upperColider.SetActive(false);
		 }
		 else
		 {
		 	trigerLast.SetActive(true);
		 	upperColider.SetActive(true);
		 }
		


		if(playerMode4.health1 <= 0.0f || playerMode4.health2 <= 0.0f)
		{
			
			foreach (GameObject c in allCars)
			{
				if(c.name == "playing_Car" + currentCarNo)
				{
					c.transform.rigidbody.isKinematic = true;
				}
			}
			truck.rigidbody.isKinematic = true;
			SoundHandler.audioInLoop = false;

			if(!isLevelFailed)
			{
				Cars_health = playerMode4.health1;

				manager.carHealth = PlayerPrefs.GetFloat("CarHealth");

				manager.carHealth = Cars_health;

				PlayerPrefs.SetFloat("CarHealth",manager.carHealth);
				manager.truckHealth = playerMode4.health2;
				truck_health = playerMode4.health2;
				PlayerPrefs.SetFloat("TruckHealth",manager.truckHealth);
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


		test.InGameCurrentLevel = manager.currentLevel;
		test.carNo = currentCarNo;


		if(mode4_parkingArea.carOnParkingArea != 0)
		{
			currentCarNo = mode4_parkingArea.carOnParkingArea;
			mode4_parkingArea.carOnParkingArea = 0;

			if(currentCarNo < totalCars)
			{

				isTruck = false;
				test.testIsTruck = false;

				foreach (GameObject c in allCars)
				{
					if(c.name == "playing_Car" + currentCarNo)
					{
						c.transform.parent = truck;
						c.rigidbody.mass = 0.01f;
						c.transform.rigidbody.isKinematic = true;
					}

					if(c.name == "playing_Car" + (currentCarNo+1))
					{
						c.rigidbody.mass = 4000.0f;
						c.transform.rigidbody.isKinematic = false;
					}
				}
				currentCarNo++;
				select_btn.GetComponent<UISprite>().spriteName = "car-selection-button";

			}

			else if(currentCarNo >= totalCars)
			{
				foreach (GameObject c in allCars)
				{
					if(c.name == "playing_Car" + currentCarNo)
					{
						c.transform.parent = truck;
						c.rigidbody.mass = 0.01f;
						c.transform.rigidbody.isKinematic = true;
					}
				}
				
				select_btn.GetComponent<UISprite>().spriteName = "truck-selection-button";
				isTruck = true;
				test.testIsTruck = true;
				currentCarNo = 0;
			}

			else if(currentCarNo > totalCars)
			{
				select_btn.GetComponent<UISprite>().spriteName = "truck-selection-button";
				isTruck = true;
				test.testIsTruck = true;
				currentCarNo = 0;
				foreach(GameObject c in allCars)
				{
					if(c.name != "playing_Car" + currentCarNo)
					{
						c.rigidbody.mass = 0.01f;
						c.transform.rigidbody.isKinematic = true;
					}
					else if(c.name == "playing_Car" + currentCarNo)
					{
						c.rigidbody.mass = 0.01f;
						c.transform.rigidbody.isKinematic = true;
                    }
				}
			}

			if(!isTruck)
			{
				progressBar.GetComponent<UISlider>().value = playerMode4.health1;
			}
			else if(isTruck)
			{
				progressBar.GetComponent<UISlider>().value = playerMode4.health2;
			}

		}

		if(manager.currentLevel != 7 && manager.currentLevel != 8 && manager.currentLevel != 9 && manager.currentLevel != 10)
		{
			//if all cars on parking.....
			if((mode4_parkingArea.noOfCarsOnParkingArea == totalCars) && mode4_truckParkingArea.isTruckOnparkingArea)
			{
				manager.isWheelDis = true;

				foreach (GameObject c in allCars)
				{
					if(c.name == "playing_Car" + currentCarNo)
					{
						c.transform.rigidbody.isKinematic = true;
					}
				}
				truck.transform.rigidbody.isKinematic = true;
				SoundController.Static.PlayGameOver();
				SoundHandler.audioInLoop = false;
				mode4_truckParkingArea.isTruckOnparkingArea = false;

				//show full screen ads
				gamelogic_engine.show_fulladscounter++;
				if(!StoreManagerScript.isRemoveAds)
				{
#if UNITY_ANDROID
					using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
						{
							using(AndroidJavaObject ctx = jc.GetStatic<AndroidJavaObject>("ctx"))
							{
								ctx.Call("hideAds",false);
							}
						}
#endif
				}


				
				mode4_parkingArea.noOfCarsOnParkingArea = 0;

				for(int i=0; i < 10; i++)
				{
					if(i == manager.currentLevel)
					{
						manager.isUnlockMode4 [manager.currentLevel] = true;

						PlayerPrefsX.SetBoolArray("isLevelUnockMode4",manager.isUnlockMode4);

						
					}
				}
				Cars_health = playerMode4.health1;
				manager.carHealth = PlayerPrefs.GetFloat("CarHealth");

				manager.carHealth = Cars_health;
				PlayerPrefs.SetFloat("CarHealth",manager.carHealth);
				truck_health = playerMode4.health2;
				PlayerPrefs.SetFloat("TruckHealth",truck_health);
				
				//money
				currentMoney = 200 + (int)(Cars_health * 100 * totalCars) + (int)(truck_health * 100);
				home.moneyCount = PlayerPrefs.GetInt("total_money");
				home.moneyCount = home.moneyCount + currentMoney;
				PlayerPrefs.SetInt("total_money",home.moneyCount);

				if(Cars_health+truck_health >= 1.4)
				{
					home.starCount = PlayerPrefs.GetInt("total_stars");
					home.starCount = home.starCount + 3;
					currentStar = 3;
					PlayerPrefs.SetInt("total_stars",home.starCount);

					StartCoroutine("star1_");
					StartCoroutine("star2_");
					StartCoroutine("star3_");

				}

				if(Cars_health+truck_health < 1.4 && Cars_health+truck_health >=0.8)
				{
					home.starCount = PlayerPrefs.GetInt("total_stars");
					home.starCount = home.starCount + 2;
					currentStar = 2;
					PlayerPrefs.SetInt("total_stars",home.starCount);

					StartCoroutine("star1_");
					StartCoroutine("star2_");
				}


				if(Cars_health + truck_health <= 0.8)
				{
					home.starCount = PlayerPrefs.GetInt("total_stars");
					home.starCount = home.starCount + 1;
					currentStar = 1;
					PlayerPrefs.SetInt("total_stars",home.starCount);
					StartCoroutine("star1_");
				}

				for(int i=0; i < 10; i++)
				{
					if(i == manager.currentLevel - 1)
					{
						if(currentStar > manager.starM4[i])
						{

							manager.starM4 = PlayerPrefsX.GetIntArray("NoOfStars_4");

							manager.starM4[i] = currentStar;

							PlayerPrefsX.SetIntArray("NoOfStars_4",manager.starM4);

						}

					}
				}
			
				levelFailedPrompt.SetActive(false);
				level_completePrompt.SetActive(true);
				prompt_inGame.SetActive(false);
				wheel.SetActive(false);
				map.SetActive(false);
				pausedPrompt.SetActive(false);
				arrowDir1.SetActive(false);
				arrowdir2.SetActive(false);

				manager.highest_Score = PlayerPrefs.GetInt("highest_Score");

				if(currentMoney > manager.highest_Score)
				{
					manager.highest_Score = currentMoney; 

					PlayerPrefs.SetInt("highest_Score",manager.highest_Score);

					int tempScore = PlayerPrefs.GetInt("highest_Score");
#if UNITY_ANDROID
					using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
					{
						using(AndroidJavaObject ctx = jc.GetStatic<AndroidJavaObject>("ctx"))
						{

							ctx.Call("submitScoreOnGBoard",tempScore,leaderboardname);
						}
					}
#endif
				}

			}



		}
		else if(manager.currentLevel == 7 ||manager.currentLevel == 8 ||manager.currentLevel == 9 ||manager.currentLevel == 10)
		{
			if((mode4_parkingArea.noOfCarsOnParkingArea == totalCars) && mode4_truckParkingArea.isTruckOnparkingArea)
			{
				halfParked = true;
				test.isTruckParked = true;

				if(h2==1)
				{
					h2=2;
					help2.SetActive(true);
				}
			}
		}

		if(halfParked && mode4_parkingArea.noOfCarsFinal == totalCars)
		{
			SoundController.Static.PlayGameOver();
			SoundHandler.audioInLoop = false;
			
			foreach (GameObject c in allCars)
			{
				if(c.name == "playing_Car" + currentCarNo)
				{
					c.transform.rigidbody.isKinematic = true;
				}
			}
			truck.transform.rigidbody.isKinematic = true;
			
			
			halfParked = false;
			manager.isWheelDis = true;
			mode4_truckParkingArea.isTruckOnparkingArea = false;

			//show full screen ads
					gamelogic_engine.show_fulladscounter++;
					if(!StoreManagerScript.isRemoveAds)
					{
#if UNITY_ANDROID
						using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
						{
							using(AndroidJavaObject ctx = jc.GetStatic<AndroidJavaObject>("ctx"))
							{
								ctx.Call("hideAds",false);
							}
						}
#endif
					}




			
			for(int i=0; i < 10; i++)
			{
				if(i == manager.currentLevel)
				{
					manager.isUnlockMode4 [manager.currentLevel] = true;

					PlayerPrefsX.SetBoolArray("isLevelUnockMode4",manager.isUnlockMode4);

					
				}
			}
			Cars_health = playerMode4.health1;
			manager.carHealth = PlayerPrefs.GetFloat("CarHealth");
			
			manager.carHealth = Cars_health;
			PlayerPrefs.SetFloat("CarHealth",manager.carHealth);
			truck_health = playerMode4.health2;
			PlayerPrefs.SetFloat("TruckHealth",truck_health);
			
			//money
			currentMoney = 200 + (int)(Cars_health * 100 * totalCars) + (int)(truck_health * 100);
			home.moneyCount = PlayerPrefs.GetInt("total_money");
			home.moneyCount = home.moneyCount + currentMoney;
			PlayerPrefs.SetInt("total_money",home.moneyCount);
			
			if(Cars_health+truck_health >= 1.4)
			{
				home.starCount = PlayerPrefs.GetInt("total_stars");
				home.starCount = home.starCount + 3;
				currentStar = 3;
				PlayerPrefs.SetInt("total_stars",home.starCount);


				StartCoroutine("star1_");
				StartCoroutine("star2_");
				StartCoroutine("star3_");
			}

			if(Cars_health+truck_health < 1.4 && Cars_health+truck_health >=0.8)
			{
				home.starCount = PlayerPrefs.GetInt("total_stars");
				home.starCount = home.starCount + 2;
				currentStar = 2;
				PlayerPrefs.SetInt("total_stars",home.starCount);

				StartCoroutine("star1_");
				StartCoroutine("star2_");
			}


			if(Cars_health + truck_health <= 0.8)
			{
				home.starCount = PlayerPrefs.GetInt("total_stars");
				home.starCount = home.starCount + 1;
				currentStar = 1;
				PlayerPrefs.SetInt("total_stars",home.starCount);
				StartCoroutine("star1_");
			}


			for(int i=0; i < 10; i++)
			{
				if(i == manager.currentLevel - 1)
				{
					if(currentStar > manager.starM4[i])
					{

						manager.starM4 = PlayerPrefsX.GetIntArray("NoOfStars_4");

						manager.starM4[i] = currentStar;

						PlayerPrefsX.SetIntArray("NoOfStars_4",manager.starM4);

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
			
			if(currentMoney > manager.highest_Score)
			{
				manager.highest_Score = currentMoney; 
				
				PlayerPrefs.SetInt("highest_Score",manager.highest_Score);

				int tempScore = PlayerPrefs.GetInt("highest_Score");
#if UNITY_ANDROID
				using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
				{
					using(AndroidJavaObject ctx = jc.GetStatic<AndroidJavaObject>("ctx"))
					{
						
						ctx.Call("submitScoreOnGBoard",tempScore,leaderboardname);
					}
				}
#endif
			}
			
		}

	}//-------update ends---------


	void help2Ok()
	{
		help2.SetActive(false);
	}

	void tapToStr_btn()
	{
		yesTap = true;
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

	void cameraHandleBtn()
	{
		if(!mode4_carController.ishelpPrompt)
		{
			if(cam1.activeSelf)
			{
				iscam1 = false;
				cam1.SetActive(false);
				cam2.SetActive(true);
			}
			else if(cam2.activeSelf)
			{
				iscam1 = true;
				cam2.SetActive(false);
				cam1.SetActive(true);
			}
		}
	}

	void CarSelectionBtn()
	{
		if(!mode4_carController.ishelpPrompt)
		{
			if(currentCarNo < totalCars)
			{
				
				select_btn.GetComponent<UISprite>().spriteName = "car-selection-button";

				isTruck = false;
				test.testIsTruck = false;
				currentCarNo++;
				foreach(GameObject c in allCars)
				{
					if(c.name != "playing_Car" + currentCarNo)
					{
						c.rigidbody.mass = 0.01f;
						c.transform.rigidbody.isKinematic = true;
					}
					else if(c.name == "playing_Car" + currentCarNo)
					{
						c.transform.rigidbody.isKinematic = false;
						c.rigidbody.mass = 4000.0f;
                    }
				}

			}

			else if(currentCarNo >= totalCars)
			{
				
		
				select_btn.GetComponent<UISprite>().spriteName = "truck-selection-button";
				isTruck = true;
				test.testIsTruck = true;
				currentCarNo = 0;
				foreach(GameObject c in allCars)
				{
					c.transform.rigidbody.isKinematic = true;
					c.rigidbody.mass = 0.01f;
				}
			}

			if(!isTruck)
			{
				progressBar.GetComponent<UISlider>().value = playerMode4.health1;
			}
			else if(isTruck)
			{
				progressBar.GetComponent<UISlider>().value = playerMode4.health2;
			}

		}
	}

//-------------------------pause screen----------------------
	void pauseBtn()
	{
		SoundController.Static.btnSound();

		SoundHandler.audioInLoop = false;

		if(!StoreManagerScript.isRemoveAds)
		{
#if UNITY_ANDROID
			using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
			{
				using(AndroidJavaObject ctx = jc.GetStatic<AndroidJavaObject>("ctx"))
				{
					ctx.Call("hideAds",false);
				}
			}
			
#endif
		
		}


		wheel.SetActive(false);
		arrowDir1.SetActive(false);
		arrowdir2.SetActive(false);
		map.SetActive(false);
		manager.isWheelDis = true;
		isPause = true;
		Time.timeScale = 0;
		pause_btn.SetActive(false);
		pausedPrompt.SetActive(true);
	}

	void resumeBtn()
	{

	#if UNITY_ANDROID
		using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		{
			using(AndroidJavaObject ctx = jc.GetStatic<AndroidJavaObject>("ctx"))
			{
				ctx.Call("hideAds",true);
			}
		}

#endif
		SoundController.Static.btnSound();
		wheel.SetActive(true);
		map.SetActive(true);
		arrowDir1.SetActive(true);
		arrowdir2.SetActive(true);
		manager.isWheelDis = false;
		isPause = false;
		Time.timeScale = 1;
		pause_btn.SetActive(true);
		pausedPrompt.SetActive(false);
	}

	void main_btn_fn()
	{
		SoundController.Static.btnSound();
		manager.isWheelDis = false;
		isPause = false;
		Time.timeScale = 1;
		Application.LoadLevel("home");

	}

	void reload_btn()
	{
		SoundController.Static.btnSound();
		
		manager.isWheelDis = false;
		isPause = false;

		toy_gameController.inGameService = true;

		Time.timeScale = 1;

		toy_gameController.name = Application.loadedLevelName; 

		Application.LoadLevel("home");

	}

	void replayPauseBtn()
	{
		SoundController.Static.btnSound();
		isPause = false;
		Time.timeScale = 1;
		name = Application.loadedLevelName; 
		Application.LoadLevel(name);
		manager.isWheelDis = false;
	}

	void next_btn()
	{
		SoundController.Static.btnSound();
		manager.isWheelDis = false;
		isPause = false;
		Time.timeScale = 1;
		manager.currentLevel = manager.currentLevel + 1;
		Controller_Fading.BeginFade (1);	
		StartCoroutine ("Load_LevelSceneNext");
		
	}

	IEnumerator Load_LevelSceneNext(){
		yield return new WaitForSeconds(Controller_Fading.fadespeed);
		
		Application.LoadLevel("mode4_toy" + manager.currentLevel);
	}

	void continueYes_btn()
	{
		SoundController.Static.btnSound();

		if(PlayerPrefs.GetInt("total_stars") >= 10)
		{
			home.starCount = PlayerPrefs.GetInt("total_stars");
			home.starCount = home.starCount - 10;
			PlayerPrefs.SetInt("total_stars",home.starCount);
			
			// Each dead vehicle is refilled. The bar follows only the one being driven.
			if(playerMode4.health1 <= 0.0f)
			{
				manager.carHealth = PlayerPrefs.GetFloat("CarHealth",manager.carHealth);
				
				manager.carHealth = 1.0f;
				
				PlayerPrefs.SetFloat("CarHealth",manager.carHealth);
				playerMode4.health1 = 1.0f;
				if(!isTruck)
					progressBar.GetComponent<UISlider>().value = playerMode4.health1;
			}
			
			if(playerMode4.health2 <= 0.0f)
			{
				playerMode4.health2 = 1f;
				truck_health = playerMode4.health2;
				PlayerPrefs.SetFloat("TruckHealth",truck_health);
				if(isTruck)
					progressBar.GetComponent<UISlider>().value = playerMode4.health2;
			}
			
			manager.isWheelDis = false;
			continuePrompt.SetActive(false);
			levelFailedPrompt.SetActive(false);
			level_completePrompt.SetActive(false);
			prompt_inGame.SetActive(true);
			wheel.SetActive(true);
			map.SetActive(true);
			arrowDir1.SetActive(true);
			arrowdir2.SetActive(true);
			
			foreach(GameObject c in allCars)
			{
				if(c.name == "playing_Car" + currentCarNo)
				{
					c.transform.rigidbody.isKinematic = false;
				}
			}
			
			truck.rigidbody.isKinematic = false;
		}

		else if(PlayerPrefs.GetInt("total_stars") < 10)
		{
			manager.isWheelDis = false;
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

	void continueNo_btn()
	{
		gamelogic_engine.show_fulladscounter++;
		if(!StoreManagerScript.isRemoveAds)
		{
#if UNITY_ANDROID
			using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
			{
				using(AndroidJavaObject ctx = jc.GetStatic<AndroidJavaObject>("ctx"))
				{
					ctx.Call("hideAds",false);
				}
			}
#endif
		}

		SoundController.Static.btnSound();

		manager.isWheelDis = false;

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

//--------star-----particle---
	IEnumerator star1_()
	{
		yield return new WaitForSeconds(0.5f);
		SoundController.Static.playStars();
		star1.SetActive(true); 
		ParticleSystem p = star1.GetComponentInChildren<ParticleSystem>();
		p.Play();
		
		if(currentStar == 1)
		{
			StartCoroutine("moneyIncerment");
		}
		StopCoroutine("star1_");
		
	}
	
	IEnumerator star2_()
	{
		yield return new WaitForSeconds(0.8f);
		SoundController.Static.playStars();
		star2.SetActive(true);
		ParticleSystem p = star2.GetComponentInChildren<ParticleSystem>();
		p.Play();
		
		if(currentStar == 2)
		{
			StartCoroutine("moneyIncerment");
		}
		StopCoroutine("star2_");
	}
	
	IEnumerator star3_()
	{
		yield return new WaitForSeconds(1.1f);
		SoundController.Static.playStars();
		star3.SetActive(true);
		ParticleSystem p = star3.GetComponentInChildren<ParticleSystem>();
		p.Play();
		
		if(currentStar == 3)
		{
			StartCoroutine("moneyIncerment");
		}
		StopCoroutine("star3_");
	}

	IEnumerator moneyIncerment()
	{
		yield return new WaitForSeconds(0.0003f);
		
		if(shownMoney < currentMoney)
		{
			shownMoney++;
			moneyLbl.GetComponent<UILabel>().text = shownMoney.ToString();
			StartCoroutine("moneyIncerment");
			yield break;
		}
		else if(shownMoney >= currentMoney)
		{
			StopCoroutine("moneyIncerment");
		}
		yield return new WaitForSeconds(0.3f);
		StartCoroutine("moneyIncerment");
	}


}//-----class end-------
