/*
 * Runs one mode-2 parking level in which the player drives several cars in turn, each to its own
 * numbered parking area. Start looks up scene objects by name and counts the cars tagged "car".
 * Update then polls static state set by other classes: playermode2.health1 for failure, and
 * mode2_parkingArea's counters for arrivals and completion. From these it switches the active car,
 * the map markers and the prompts. Button handlers pause, resume, swap camera or car, buy a
 * continue with stars, or leave the scene; each scene-leaving handler resets Time.timeScale and
 * manager.isWheelDis first. Results are saved to PlayerPrefs: car health, money, stars, unlocked
 * levels and best score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mode2_gameController : MonoBehaviour {

    GameObject level_completePrompt, prompt_inGame, levelFailedPrompt;
    /// <summary>
    /// Assigned nowhere in the code shown here.
    /// </summary>
    Transform car;
    /// <summary>
    /// Filled once in Start and never refreshed, so cars retagged in Update stay in this array and
    /// are still iterated.
    /// </summary>
    GameObject[] allCars;

    /// <summary>
    /// Static so other classes can read the active car; Update copies currentCarNo into test.carNo
    /// each frame. Cars and parking areas are matched by the names "playing_Car" + n and
    /// "parking_area" + n, with n running from 1 to totalCars.
    /// </summary>
    public static int totalCars, currentCarNo;
    GameObject progressBar, sorryPrompt, continuePrompt, pausedPrompt;
    GameObject pause_btn;
    /// <summary>
    /// Static flag, set by pauseBtn and cleared by resume and the scene-leaving buttons.
    /// </summary>
    public static bool isPause;
    GameObject star1, star2, star3;
    int starCount, moneyCount;
    GameObject moneyLbl;
    int currentMoney, currentStar, currentLevel;
    float Cars_health;

    GameObject map, wheel, arrowDir1, arrowdir2, cam1, cam2, help_prompt, help_prompt2;
    /// <summary>
    /// Mirrors which of the two cameras cameraHandleBtn left active.
    /// </summary>
    public static bool iscam1;

    // Use this for initialization
    void Start () {
        // Asks the Android activity to hide ads while the level is played; this only works in an
        // Android build.
        using (AndroidJavaClass obj = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
        {
            using (AndroidJavaObject ctx = obj.GetStatic<AndroidJavaObject>("ctx"))
            {
                ctx.Call("hideAds", true);
            }
        }

        arrowDir1 = GameObject.Find("ArrowCamera");
        arrowdir2 = GameObject.Find("ArrowCamera2");
        // The statics are reset here because static values outlive the previous scene.
        currentCarNo = 1;
        totalCars = 0;
        iscam1 = false;

       

       
        map = GameObject.Find("KGFMapSystem");
        wheel = GameObject.Find("wheel");
        currentMoney = 0;
        currentStar = 0;
        isPause = false;
        isLevelFailed = false;


        moneyLbl = GameObject.Find("moneyLbl");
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
        levelFailedPrompt = GameObject.Find("level_failedPrompt");
      

        // Every car and parking area must have the children "carIndicator", "smoke" and
        // "destIndication". Update looks these up by name each frame and would throw if one is
        // missing.
        allCars = GameObject.FindGameObjectsWithTag("car");
        allParking = GameObject.FindGameObjectsWithTag("parkingArea");

        // totalCars ends up equal to allCars.Length.
        foreach (GameObject cars in allCars)
        {
            totalCars++;
        }
        cam1 = GameObject.Find("Main Camera").gameObject;
        cam2 = GameObject.Find("Main Camera2").gameObject;

        prompt_inGame.SetActive(true);

       

      
        
            // On level 1 the help prompt is shown and the driving controls stay hidden until
            // tapToStr_btn runs. help_prompt and help_prompt2 are looked up only in this branch.
            if (manager.currentLevel == 1)
                    {
                        help_prompt2 = GameObject.Find("help_prompt2");

                        help_prompt = GameObject.Find("help_prompt");
                        help_prompt.SetActive(true);
                        help_prompt2.SetActive(false);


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

        

    }
	
	// Update is called once per frame
	void Update () {

        // Runs every frame: only the parking area numbered currentCarNo shows its destination icon
        // on the map.
        foreach (GameObject areaActive in allParking)
        {
            if (areaActive.name == "parking_area" + currentCarNo)
            {
                areaActive.transform.FindChild("destIndication").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);

            }
            if (areaActive.name != "parking_area" + currentCarNo)
            {
                areaActive.transform.FindChild("destIndication").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
            }
        }

        // Likewise, only the active car shows its map indicator and smoke; every other car's are
        // hidden.
        foreach (GameObject carActive in allCars)
        {
            if (carActive.name != "playing_Car" + currentCarNo)
            {
                carActive.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
                carActive.transform.FindChild("smoke").gameObject.SetActive(false);

            }
            if (carActive.name == "playing_Car" + currentCarNo)
            {


                carActive.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
                carActive.transform.FindChild("smoke").gameObject.SetActive(true);
            }

        }

        test.carNo = currentCarNo;


        //checking for levelfail
        if (playermode2.health1 <= 0 && mode2_parkingArea.noOfCarsOnParkingArea != totalCars)
        {
            manager.isWheelDis = true;
            foreach (GameObject cars in allCars)
            {
                if (cars.name == "playing_Car" + currentCarNo)
                {
                    cars.transform.rigidbody.isKinematic = true;
                }
            }
            SoundHandler.audioInLoop = false;

            if (!isLevelFailed)
            {

                manager.carHealth = PlayerPrefs.GetFloat("CarHealth");


                // Health is read back from the UI slider and saved, so the slider value is the
                // source of the stored health.
                Cars_health = progressBar.GetComponent<UISlider>().value;
                manager.carHealth = Cars_health;
                PlayerPrefs.SetFloat("CarHealth", manager.carHealth);

                continuePrompt.SetActive(true);
                levelFailedPrompt.SetActive(false);
                level_completePrompt.SetActive(false);
                prompt_inGame.SetActive(false);
                pausedPrompt.SetActive(false);
                wheel.SetActive(false);
                map.SetActive(false);
                arrowDir1.SetActive(false);
                arrowdir2.SetActive(false);

            }
        }

        //destination reaching managment
        if (mode2_parkingArea.carOnParkingArea != 0)
        {
            currentCarNo = mode2_parkingArea.carOnParkingArea;
            mode2_parkingArea.carOnParkingArea = 0;
            foreach (GameObject cars in allCars)
            {
                if (cars.name == "playing_Car" + currentCarNo)
                {
                    // Retagging the parked car keeps it out of later "car" tag searches, and
                    // freezing it makes it inert.
                    cars.tag = "enemies";
                    cars.transform.rigidbody.isKinematic = true;
                    cars.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
                }
            }
            // Advances to the next car and wraps past the last one. For example, with 3 cars, car
            // 2 arriving selects car 3; car 3 arriving wraps to car 1. Only the newly selected car
            // is left non-kinematic.
            if (currentCarNo < totalCars)
            {
                currentCarNo++;
                foreach (GameObject cars in allCars)
                {
                    if (cars.name != "playing_Car" + currentCarNo)
                    {
                        cars.transform.rigidbody.isKinematic = true;
                    }
                    else if (cars.name == "playing_Car" + currentCarNo)
                    {
                        cars.transform.rigidbody.isKinematic = false;
                    }
                }
            }
            else if (currentCarNo >= totalCars)
            {
                currentCarNo = 1;
                foreach (GameObject cars in allCars)
                {
                    if (cars.name != "playing_Car" + currentCarNo)
                    {
                        cars.transform.rigidbody.isKinematic = true;
                    }
                    else if (cars.name == "playing_Car" + currentCarNo)
                    {
                        cars.transform.rigidbody.isKinematic = false;
                    }
                }

            }
        }

        //level complete managment
        if (mode2_parkingArea.noOfCarsOnParkingArea == totalCars)
        {


            manager.isWheelDis = true;
            SoundController.Static.PlayGameOver();
            SoundHandler.audioInLoop = false;
            mode2_parkingArea.noOfCarsOnParkingArea = 0;

            // A shared counter that is also bumped by continueNo_btn, presumably read elsewhere to
            // schedule full-screen ads.
            gamelogic_engine.show_fulladscounter++;

           

                if (StoreManagerScript.isRemoveAds == false)
                    {
                        using (AndroidJavaClass obj = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
                        {
                            using (AndroidJavaObject ctx = obj.GetStatic<AndroidJavaObject>("ctx"))
                            {
                                ctx.Call("hideAds", false);
                            }
                        }

                    }

			// Unlocks index manager.currentLevel, but only while it is within 0 to 9. Stars below
			// are stored at currentLevel - 1, so this index marks the following level.
			for (int x = 0; x < 10; x++)
			{
				if (x == manager.currentLevel)
				{
					manager.isUnlockMode2 [manager.currentLevel] = true;
					PlayerPrefsX.SetBoolArray ("isLevelUnockMode2", manager.isUnlockMode2);
				}
			}
          

            Cars_health = progressBar.GetComponent<UISlider>().value;


            manager.carHealth = PlayerPrefs.GetFloat("CarHealth");
            manager.carHealth = Cars_health;
            PlayerPrefs.SetFloat("CarHealth", manager.carHealth);


            // The level score grows with both health and car count. For example, health 0.75 with
            // 3 cars gives 200 + (int)225 = 425. The amount added to the saved total money does
            // not depend on the car count: 100 + (int)75 = 175 for the same health.
            currentMoney = 200+(int)((Cars_health * 100) * totalCars);
            home.moneyCount = PlayerPrefs.GetInt("total_money");
            home.moneyCount =home.moneyCount+ 100+(int)(Cars_health * 100);
            PlayerPrefs.SetInt("total_money", home.moneyCount);

            // Health at or above 0.8 earns 3 stars. The three star coroutines are staggered by
            // their own delays.
            if (Cars_health >= 0.8)
            {
            
                

                home.starCount = PlayerPrefs.GetInt("total_stars");
                home.starCount = home.starCount + 3;
                currentStar = 3;
                PlayerPrefs.SetInt("total_stars", home.starCount);
                StartCoroutine("star1_");
                StartCoroutine("star2_");
                StartCoroutine("star3_");

            }

            // A mid-range health earns 2 stars.
            if (Cars_health <= 0.8 && Cars_health >= 0.5)
            {
                

                home.starCount = PlayerPrefs.GetInt("total_stars");
                home.starCount = home.starCount + 2;
                currentStar = 2;
                PlayerPrefs.SetInt("total_stars", home.starCount);
                StartCoroutine("star1_");
                StartCoroutine("star2_");

            }

            // This block adds one star whenever health is below 0.5.
            if (Cars_health < 0.5)
            {
                
                home.starCount = PlayerPrefs.GetInt("total_stars");
                home.starCount = home.starCount + 1;
                currentStar = 1;
                PlayerPrefs.SetInt("total_stars", home.starCount);
                StartCoroutine("star1_");

            }
            // The best star count for level currentLevel is kept at index currentLevel - 1 and
            // only raised. The comparison uses the in-memory array, which is reloaded from prefs
            // just before the write.
            for (int x = 0; x < 10; x++)
            {
                if (x == manager.currentLevel-1)
                {
                    if (currentStar > manager.starM2[x])
                    {
                        manager.starM2 = PlayerPrefsX.GetIntArray("NoOfStars_2");
                        manager.starM2[x] = currentStar;
                        PlayerPrefsX.SetIntArray("NoOfStars_2", manager.starM2);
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

            // currentMoney, which here includes the car-count factor, is compared with the stored
            // best. A new best is saved and sent to the leaderboard through the Android activity.
            manager.highest_Score = PlayerPrefs.GetInt("highest_Score");

            if (currentMoney > manager.highest_Score)
            {
                manager.highest_Score = currentMoney;
                PlayerPrefs.SetInt("highest_Score", manager.highest_Score);
                int score = PlayerPrefs.GetInt("highest_Score");
                using (AndroidJavaClass obj = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
                {
                    using (AndroidJavaObject ctx = obj.GetStatic<AndroidJavaObject>("ctx"))
                    {
                        ctx.Call("submitScoreOnGBoard", score, leaderboardname);
                    }
                }
            }
        }
       
	}
    /// <summary>
    /// Leaderboard name passed with each best-score submission.
    /// </summary>
    string leaderboardname = "Best Score";


    /// <summary>
    /// Dismisses the level-1 help and enables the controls. It relies on the level-1 branch of
    /// Start having looked up help_prompt and help_prompt2.
    /// </summary>
    void tapToStr_btn()
    {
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
        StartCoroutine("switchBtnAnim");

    }
    /// <summary>
    /// Swaps between the two cameras. If neither camera is active, nothing changes.
    /// </summary>
    void cameraHandleBtn()
    {
        
            if (cam1.activeSelf)
            {
                //  for switching cam2
                iscam1 = false;
                cam1.SetActive(false);
                cam2.SetActive(true);
            }
            else if (cam2.activeSelf)
            {
                iscam1 = true;
                cam2.SetActive(false);
                cam1.SetActive(true);
            }
        
    }

    /// <summary>
    /// Cycles the controlled car manually with the same wrap rule as an arrival in Update. For
    /// example, with 3 cars, car 3 goes to car 1. Only the selected car is non-kinematic and shows
    /// its indicator.
    /// </summary>
    void CarSelectionBtn()
    {
        if (currentCarNo < totalCars)
        {
            currentCarNo++;
            foreach (GameObject cars in allCars)
            {
                if (cars.name != "playing_Car" + currentCarNo)
                {
                    cars.transform.rigidbody.isKinematic = true;
                    cars.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
                }
                else if (cars.name == "playing_Car" + currentCarNo)
                {
                    cars.transform.rigidbody.isKinematic = false;
                    cars.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
                }
            }
        }
        else if (currentCarNo >= totalCars)
        {
            currentCarNo = 1;
            foreach (GameObject cars in allCars)
            {
                if (cars.name != "playing_Car" + currentCarNo)
                {
                    cars.transform.rigidbody.isKinematic = true;
                    cars.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(false);
                }
                else if (cars.name == "playing_Car" + currentCarNo)
                {
                    cars.transform.rigidbody.isKinematic = false;
                    cars.transform.FindChild("carIndicator").gameObject.GetComponent<KGFMapIcon>().itsDataMapIcon.itsRepresentation.gameObject.SetActive(true);
                }
            }

        }
    }
    //button action
    void pauseBtn()
    {

        // Ads are shown on the pause screen unless ad removal was purchased.
        if (StoreManagerScript.isRemoveAds == false)
        {
            using (AndroidJavaClass obj = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
            {
                using (AndroidJavaObject ctx = obj.GetStatic<AndroidJavaObject>("ctx"))
                {
                    ctx.Call("hideAds", false);
                }
            }
        }


        SoundController.Static.btnSound();
        SoundHandler.audioInLoop = false;
        manager.isWheelDis = true;
        isPause = true;
        // A time scale of 0 stops physics and scaled-time waits, so WaitForSeconds coroutines also
        // stall until resumeBtn sets it back to 1.
        Time.timeScale = 0;
        pause_btn.SetActive(false);
        pausedPrompt.SetActive(true);
        wheel.SetActive(false);
        map.SetActive(false);
        arrowDir1.SetActive(false);
        arrowdir2.SetActive(false);

    }

    void resumeBtn()
    {


        using (AndroidJavaClass obj = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
        {
            using (AndroidJavaObject ctx = obj.GetStatic<AndroidJavaObject>("ctx"))
            {
                ctx.Call("hideAds", true);
            }
        }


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

    /// <summary>
    /// Time.timeScale and the statics persist across scene loads, so they are reset before
    /// returning home.
    /// </summary>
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
        // Flags toy_gameController with a request and the current scene name, then goes home
        // rather than reloading directly.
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
        // Assigning name renames this object to the scene name, which is then reloaded.
        name = Application.loadedLevelName;
        Application.LoadLevel(name);
        // This still runs after the load call. Since the flag is static, the reloaded scene sees
        // it cleared.
        manager.isWheelDis = false;
    }
    void next_btn()
    {
        SoundController.Static.btnSound();

        manager.isWheelDis = false;
        isPause = false;
        // The time scale must be 1 here, because Load_LevelSceneNext waits in scaled time and
        // would never finish at scale 0.
        Time.timeScale = 1;
        manager.currentLevel++;
        //To Handle Fades 
        Controller_Fading.BeginFade(+1);
        StartCoroutine("Load_LevelSceneNext");



    }
    /// <summary>
    /// Waits for the fade to finish, then loads the next level by number. For example, currentLevel
    /// 4 loads "mode2_toy4".
    /// </summary>
    IEnumerator Load_LevelSceneNext()
    {

        yield return new WaitForSeconds(Controller_Fading.fadespeed);
        Application.LoadLevel("mode2_toy" + manager.currentLevel);

    }


    /// <summary>
    /// A continue costs 10 stars. For example, 12 saved stars leave 2. Health is restored to 1 in
    /// prefs, on the slider and in playermode2.health1, which clears the failure condition in
    /// Update. The active car is then unfrozen.
    /// </summary>
    void continueYes_btn()
    {
        SoundController.Static.btnSound();

        if (PlayerPrefs.GetInt("total_stars") >= 10)
        {
            home.starCount = PlayerPrefs.GetInt("total_stars");
            home.starCount = home.starCount - 10;
            PlayerPrefs.SetInt("total_stars", home.starCount);
            //restore car health
            manager.carHealth = PlayerPrefs.GetFloat("CarHealth");
            manager.carHealth = 1;
            PlayerPrefs.SetFloat("CarHealth", manager.carHealth);
            progressBar.GetComponent<UISlider>().value = manager.carHealth;
            Cars_health = progressBar.GetComponent<UISlider>().value;
            playermode2.health1 = 1;
            manager.isWheelDis = false;
            continuePrompt.SetActive(false);
            levelFailedPrompt.SetActive(false);
            level_completePrompt.SetActive(false);
            prompt_inGame.SetActive(true);
            wheel.SetActive(true);
            arrowDir1.SetActive(true);
            arrowdir2.SetActive(true);

            map.SetActive(true);

            foreach (GameObject cars in allCars)
            {
                if (cars.name == "playing_Car" + currentCarNo)
                {

                    cars.transform.rigidbody.isKinematic = false;

                }
            }
            
        }
        else  if (PlayerPrefs.GetInt("total_stars") < 10)
        {
            manager.isWheelDis = true;
            sorryPrompt.SetActive(true);
            continuePrompt.SetActive(false);
            levelFailedPrompt.SetActive(false);
            level_completePrompt.SetActive(false);
            prompt_inGame.SetActive(false);
        }
    }

    void continueNo_btn()
    {
        SoundController.Static.btnSound();

        gamelogic_engine.show_fulladscounter++;

        if (StoreManagerScript.isRemoveAds == false)
        {


            using (AndroidJavaClass obj = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
            {
                using (AndroidJavaObject ctx = obj.GetStatic<AndroidJavaObject>("ctx"))
                {
                    ctx.Call("hideAds", false);
                }
            }

        }

        manager.isWheelDis = true;
        // Setting this stops Update from showing the continue prompt again while health stays at
        // 0.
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

    /// <summary>
    /// Every parking area in the scene, found by tag in Start and scanned each frame in Update.
    /// </summary>
    GameObject[] allParking;

    void sorryOkBtn()
    {
        SoundController.Static.btnSound();
        sorryPrompt.SetActive(false);
    }

    //stars animation    
    IEnumerator star1_()
    {
        yield return new WaitForSeconds(0.5f);
        SoundController.Static.playStars();
        star1.SetActive(true);
        ParticleSystem star1_ = star1.GetComponentInChildren<ParticleSystem>();
        star1_.Play();
        if (currentStar == 1)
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
        ParticleSystem star2_ = star2.GetComponentInChildren<ParticleSystem>();
        star2_.Play();
        if (currentStar == 2)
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
        ParticleSystem star3_ = star3.GetComponentInChildren<ParticleSystem>();
        star3_.Play();
        if (currentStar == 3)
        {
            StartCoroutine("moneyIncerment");
        }
        StopCoroutine("star3_");
    }
    int shownMoney = 1;
    /// <summary>
    /// WaitForSeconds resumes at most once per frame, so the label rises by about one per frame,
    /// not every 5 ms. shownMoney starts at 1 and is not reset within a scene.
    /// </summary>
    IEnumerator moneyIncerment()
    {
        // Each pass raises the label by one and starts a fresh copy of itself. For example, with
        // currentMoney 425 the label shows 2, 3, … up to 425.
        yield return new WaitForSeconds(0.005f);
        if (shownMoney < currentMoney)
        {
            shownMoney++;
            moneyLbl.GetComponent<UILabel>().text = shownMoney.ToString();
            StartCoroutine("moneyIncerment");
            yield break;
        }
        else if (shownMoney >= currentMoney)
        {
            StopCoroutine("moneyIncerment");
        }


        // Reached only once shownMoney has caught up to currentMoney.
        yield return new WaitForSeconds(0.3f);
        StartCoroutine("moneyIncerment");
    }
    /// <summary>
    /// Static, reset to false in Start so a failure does not carry into the next scene.
    /// </summary>
    public static bool isLevelFailed;


    /// <summary>
    /// Shows the second help prompt two seconds after the controls appear, then hides it four
    /// seconds later.
    /// </summary>
    IEnumerator switchBtnAnim()
    {
        yield return new WaitForSeconds(2.00f);
        help_prompt2.SetActive(true);
        yield return new WaitForSeconds(4.00f);
        help_prompt2.SetActive(false);
        StopCoroutine("switchBtnAnim");
    }
}
