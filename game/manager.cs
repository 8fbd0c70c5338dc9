/*
 * Runs the level-select and garage screen. On scene start it loads persisted progress, currency
 * and vehicle health from PlayerPrefs, or seeds them on first run, then caches UI objects and
 * draws lock and star states on ten level buttons for each of four modes. UI callbacks spend cash
 * or stars to restore car or truck health: an OK handler takes the price and starts a countdown
 * coroutine that sets health to 1 when it ends, and two stars finish it at once. Most handlers
 * reread total_money, total_stars and the health keys from PlayerPrefs before acting and write
 * back at once, mirroring the result into the static home counters and the labels. A level button
 * records the level and a per-mode flag, and the next button checks health against home.modeNumber
 * before fading and loading the level scene.
 */
using UnityEngine;
using System.Collections;

public class manager : MonoBehaviour {
	/// <summary>
	/// Stars earned per level for each mode, indexed 0 to 9 and persisted under NoOfStars_1 to
	/// NoOfStars_4; the button drawing in Start treats 1, 2 and 3 as lit stars and any other value
	/// as none.
	/// </summary>
	public static int[] starM1=new int[10];
	public static int[] starM2=new int[10];
	public static int[] starM3=new int[10];
	public static int[] starM4=new int[10];

	/// <summary>
	/// Per-level unlock flags for each mode, persisted under isLevelUnockMode1 to 4; Start makes
	/// level 0 unlocked only for a fresh install, and the stored array wins when present.
	/// </summary>
	public static bool[] isUnlockMode1;
	public static bool[] isUnlockMode2;
	public static bool[] isUnlockMode3;
	public static bool[] isUnlockMode4;
	/// <summary>
	/// Inspector-assigned level buttons; Start indexes 0 to 9 and expects each button to have
	/// "lock" and "stars" children, so each array needs at least ten entries.
	/// </summary>
	public GameObject[] levelBtnMode1;
	public GameObject[] levelBtnMode2;
	public GameObject[] levelBtnMode3;
	public GameObject[] levelBtnMode4;
	/// <summary>
	/// Set by the per-mode level button handlers and read and cleared by Load_LevelScene, which
	/// loads a mode scene only when the flag matches home.modeNumber.
	/// </summary>
	public static bool isLevelBtnPressed_mode1=false;
	public static bool isLevelBtnPressed_mode2=false;
	public static bool isLevelBtnPressed_mode3=false;
	public static bool isLevelBtnPressed_mode4=false;
	/// <summary>
	/// Level number parsed from the pressed button's name; it is appended to the mode prefix to
	/// build the scene name, so level 3 in mode 2 loads "mode2_toy3".
	/// </summary>
	public static int currentLevel=0;
	GameObject totalStars;
	GameObject totalCash;
	GameObject carBar;
	GameObject truckBar;
	GameObject truck_service_pg;
	GameObject upgradation_pg;
	GameObject sec;
	GameObject mints;
	GameObject milisec;
	GameObject service_panel;
	GameObject next_prompt;
	GameObject servicePanelLbl;
	GameObject nextLbl;
	GameObject truck_serviceLbl;

	GameObject buyCashPompt;
	GameObject buyStarPrompt;
	GameObject sorryPrompt;
	GameObject success_prompt;
	GameObject SorryPrompt2;
	GameObject SorryPrompt3;
	/// <summary>
	/// Health runs from 0 to 1; the PlayerPrefs keys CarHealth and TruckHealth hold the saved
	/// value, and most code reads the key rather than these fields.
	/// </summary>
	public static float carHealth=1.0f;
	public static float truckHealth=1.0f;
	/// <summary>
	/// Countdown state for the upgrade timer: ticks within a second, seconds and minutes, reset to
	/// 60, 60 and 2 before each paid service starts.
	/// </summary>
	int secCount=60,mintCount=2,miliSecCount=60;
	int m1,m2,m3,m4;
	GameObject cashSprite,cashSpriteT;
	public static bool isWheelDis=false;
	/// <summary>
	/// Set when the star shop is opened from the upgrade countdown, so that closing the shop, a
	/// purchase or a sorry prompt brings the countdown page back.
	/// </summary>
	bool IsgetStar=false;
	/// <summary>
	/// Which vehicle the countdown or the two-star shortcut restores; IsCarService is checked
	/// first, and each service button clears the other vehicle's flag.
	/// </summary>
	bool IsCarService=false;
	bool isTruckService=false;
	public static int highest_Score=0;

	void Start()
	{
		// The presence of the key alone marks ads as removed; its value is not read.
		if ((PlayerPrefs.HasKey ("isRemoveAds"))) 
		{
			StoreManagerScript.isRemoveAds = true;
		}
		var skus = new string[] {
			"crazygames.games.ct.pack1",
			"crazygames.games.ct.pack2",
			"crazygames.games.ct.pack3",
			"crazygames.games.ct.pack4",
			"crazygames.games.ct.pack5",
			"crazygames.games.ct.removeads",
		};
		IsgetStar=false;
		isWheelDis=false;
		IsCarService=false;
		isTruckService=false;
		// Each block below follows one pattern: write the default on first run, otherwise load the
		// saved value. Defaults are a score of 0, 10 stars, 1000 cash and full health.
		if(!PlayerPrefs.HasKey("highest_Score"))
		{
			highest_Score=0;
			PlayerPrefs.SetInt("highest_Score",highest_Score);
		}
		else{
			highest_Score=PlayerPrefs.GetInt("highest_Score");
		}
		if(!PlayerPrefs.HasKey("total_stars"))
		{
			home.starCount=10;
			PlayerPrefs.SetInt("total_stars",home.starCount);
		}
		else
		{
			home.starCount=PlayerPrefs.GetInt("total_stars");
		}
		if(!PlayerPrefs.HasKey("total_money"))
		{
			home.moneyCount=1000;
			PlayerPrefs.SetInt("total_money",home.moneyCount);
		}
		else
		{
			home.moneyCount=PlayerPrefs.GetInt("total_money");
		}
		if(!PlayerPrefs.HasKey("CarHealth"))
		{
			PlayerPrefs.SetFloat("CarHealth",carHealth);
		}
		else
		{
			carHealth=PlayerPrefs.GetFloat("CarHealth");
		}
		if(!PlayerPrefs.HasKey("TruckHealth"))
		{
			PlayerPrefs.SetFloat("TruckHealth",truckHealth);
		}
		else
		{
			truckHealth=PlayerPrefs.GetFloat("TruckHealth");
		}

		// PlayerPrefs.HasKey is used to detect the array; this relies on PlayerPrefsX storing it
		// under the same key name.
		if(!PlayerPrefs.HasKey("NoOfStars_1"))
		{
			PlayerPrefsX.SetIntArray("NoOfStars_1",starM1);
		}
		else
		{
			starM1=PlayerPrefsX.GetIntArray("NoOfStars_1");	
		}
		if(!PlayerPrefs.HasKey("NoOfStars_2"))
		{
			PlayerPrefsX.SetIntArray("NoOfStars_2",starM2);
		}
		else
		{
			starM2=PlayerPrefsX.GetIntArray("NoOfStars_2");	
		}
		if(!PlayerPrefs.HasKey("NoOfStars_3"))
		{
			PlayerPrefsX.SetIntArray("NoOfStars_3",starM3);
		}
		else
		{
			starM3=PlayerPrefsX.GetIntArray("NoOfStars_3");	
		}
		if(!PlayerPrefs.HasKey("NoOfStars_4"))
		{
			PlayerPrefsX.SetIntArray("NoOfStars_4",starM4);
		}
		else
		{
			starM4=PlayerPrefsX.GetIntArray("NoOfStars_4");	
		}

		// Fresh arrays are built with only level 0 unlocked, and they are saved only when no saved
		// array exists, so the default reaches storage once.
		isUnlockMode1=new bool[10];
		isUnlockMode2=new bool[10];
		isUnlockMode3=new bool[10];
		isUnlockMode4=new bool[10];

		isUnlockMode1[0]=true;
		
		isUnlockMode2[0]=true;

		isUnlockMode3[0]=true;
		
		isUnlockMode4[0]=true;
		if(!PlayerPrefs.HasKey("isLevelUnockMode1"))
		{
			PlayerPrefsX.SetBoolArray("isLevelUnockMode1",isUnlockMode1);
		}
		else
		{
			isUnlockMode1=PlayerPrefsX.GetBoolArray("isLevelUnockMode1");	
		}
		if(!PlayerPrefs.HasKey("isLevelUnockMode2"))
		{
			PlayerPrefsX.SetBoolArray("isLevelUnockMode2",isUnlockMode2);
		}
		else
		{
			isUnlockMode2=PlayerPrefsX.GetBoolArray("isLevelUnockMode2");	
		}
		if(!PlayerPrefs.HasKey("isLevelUnockMode3"))
		{
			PlayerPrefsX.SetBoolArray("isLevelUnockMode3",isUnlockMode3);
		}
		else
		{
			isUnlockMode3=PlayerPrefsX.GetBoolArray("isLevelUnockMode3");	
		}
		if(!PlayerPrefs.HasKey("isLevelUnockMode4"))
		{
			PlayerPrefsX.SetBoolArray("isLevelUnockMode4",isUnlockMode4);
		}
		else
		{
			isUnlockMode4=PlayerPrefsX.GetBoolArray("isLevelUnockMode4");	
		}
		// GameObject.Find only returns active objects, so every prompt and page is looked up while
		// still active and deactivated afterwards; once hidden, they can only be reached through
		// these cached fields.
		cashSprite=GameObject.Find("cashSprite");
		cashSpriteT=GameObject.Find("cashSpriteT");
		SorryPrompt2=GameObject.Find("SorryPrompt2");
		SorryPrompt3=GameObject.Find("SorryPrompt3");
		SorryPrompt3.SetActive(false);
		// The counters are taken from PlayerPrefs again here, so the labels below show the stored
		// totals.
		home.starCount=PlayerPrefs.GetInt("total_stars");
		home.moneyCount=PlayerPrefs.GetInt("total_money");
		totalCash=GameObject.Find("TotalCash");
		totalStars=GameObject.Find("TotalStars");
		nextLbl=GameObject.Find("nextLbl");
		servicePanelLbl=GameObject.Find("servicePanelLbl");
		service_panel=GameObject.Find ("service_pg");
		next_prompt=GameObject.Find ("next_prompt");
		mints=GameObject.Find ("mints");
		sec=GameObject.Find ("sec");
		milisec=GameObject.Find ("miliSec");
		upgradation_pg=GameObject.Find("upgradation_pg");
		upgradation_pg.SetActive(false);
		next_prompt.SetActive (false);
		service_panel.SetActive (false);
		totalCash.GetComponent<UILabel> ().text = home.moneyCount.ToString ();
		totalStars.GetComponent<UILabel> ().text = home.starCount.ToString ();
		carBar=GameObject.Find ("progress_barCAr");
		truckBar=GameObject.Find ("progress_bartruck");
		truck_serviceLbl=GameObject.Find("truck_serviceLbl");
		truck_service_pg=GameObject.Find ("truck_service_pg");
		truck_service_pg.SetActive (false);
		// The sliders take the stored health directly, so a value of 0.4 fills the bar to 40
		// percent.
		carBar.GetComponent<UISlider>().value=PlayerPrefs.GetFloat("CarHealth");
		truckBar.GetComponent<UISlider>().value=PlayerPrefs.GetFloat("TruckHealth");
		buyCashPompt=GameObject.Find("buyCash_prompt");
		buyStarPrompt=GameObject.Find("buyStar_prompt");
		sorryPrompt=GameObject.Find("SorryPrompt");
		success_prompt=GameObject.Find ("successFully_upgraded");
		buyCashPompt.SetActive(false);
		buyStarPrompt.SetActive(false);
		sorryPrompt.SetActive(false);
		success_prompt.SetActive(false);
		SorryPrompt2.SetActive(false);
		// Locked levels get their collider disabled so they cannot be clicked, and the lock
		// overlay is shown; unlocked levels get the reverse.
		for(m1=0;m1<10;m1++)
		{
			if(!isUnlockMode1[m1])
			{
				levelBtnMode1[m1].GetComponent<BoxCollider>().enabled=false;
				levelBtnMode1[m1].transform.FindChild("lock").gameObject.SetActive(true);
			}
			else if(isUnlockMode1[m1]){
				levelBtnMode1[m1].GetComponent<BoxCollider>().enabled=true;
				levelBtnMode1[m1].transform.FindChild("lock").gameObject.SetActive(false);
			}
		}
		for(int x=0;x<10;x++){
			if(!isUnlockMode2[x])
			{
				levelBtnMode2[x].GetComponent<BoxCollider>().enabled=false;
				levelBtnMode2[x].transform.FindChild("lock").gameObject.SetActive(true);
			}
			else if(isUnlockMode2[x]){
				levelBtnMode2[x].GetComponent<BoxCollider>().enabled=true;
				levelBtnMode2[x].transform.FindChild("lock").gameObject.SetActive(false);
			}
		}
		for(int x=0;x<10;x++){
			if(!isUnlockMode3[x])
			{
				levelBtnMode3[x].GetComponent<BoxCollider>().enabled=false;
				levelBtnMode3[x].transform.FindChild("lock").gameObject.SetActive(true);
			}
			else if(isUnlockMode3[x]){
				levelBtnMode3[x].GetComponent<BoxCollider>().enabled=true;
				levelBtnMode3[x].transform.FindChild("lock").gameObject.SetActive(false);
			}
		}
		for(int x=0;x<10;x++){
			if(!isUnlockMode4[x])
			{
				levelBtnMode4[x].GetComponent<BoxCollider>().enabled=false;
				levelBtnMode4[x].transform.FindChild("lock").gameObject.SetActive(true);
			}
			else if(isUnlockMode4[x]){
				levelBtnMode4[x].GetComponent<BoxCollider>().enabled=true;
				levelBtnMode4[x].transform.FindChild("lock").gameObject.SetActive(false);
			}
		}
		// A star value of 3 lights all three shine sprites, 2 lights the first two and 1 lights
		// the first; 0 or any out-of-range value hides all three.
		for(int x=0;x<10;x++)
		{
			if(starM1[x]==3)
			{
				levelBtnMode1[x].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(true);
				levelBtnMode1[x].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(true);
				levelBtnMode1[x].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(true);
			}
			else if(starM1[x]==2)
			{
				levelBtnMode1[x].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(true);
				levelBtnMode1[x].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(true);
				levelBtnMode1[x].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(false);
			}
			else if(starM1[x]==1)
			{
				levelBtnMode1[x].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(true);
				levelBtnMode1[x].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(false);
				levelBtnMode1[x].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(false);
			}
			else{
				levelBtnMode1[x].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(false);
				levelBtnMode1[x].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(false);
				levelBtnMode1[x].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(false);
			}
		}
		for(int i=0;i<10;i++)
		{
			if(starM2[i]==3)
			{
				levelBtnMode2[i].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(true);
				levelBtnMode2[i].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(true);
				levelBtnMode2[i].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(true);
			}
			else if(starM2[i]==2)
			{
				levelBtnMode2[i].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(true);
				levelBtnMode2[i].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(true);
				levelBtnMode2[i].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(false);
			}
			else if(starM2[i]==1)
			{
				levelBtnMode2[i].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(true);
				levelBtnMode2[i].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(false);
				levelBtnMode2[i].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(false);
			}
			else{
				levelBtnMode2[i].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(false);
				levelBtnMode2[i].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(false);
				levelBtnMode2[i].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(false);
			}
		}
		for(int x=0;x<10;x++)
		{
			if(starM3[x]==3)
			{
				levelBtnMode3[x].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(true);
				levelBtnMode3[x].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(true);
				levelBtnMode3[x].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(true);
			}
			else if(starM3[x]==2)
			{
				levelBtnMode3[x].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(true);
				levelBtnMode3[x].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(true);
				levelBtnMode3[x].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(false);
			}
			else if(starM3[x]==1)
			{
				levelBtnMode3[x].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(true);
				levelBtnMode3[x].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(false);
				levelBtnMode3[x].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(false);
			}
			else{
				levelBtnMode3[x].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(false);
				levelBtnMode3[x].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(false);
				levelBtnMode3[x].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(false);
			}
		}
		for(int x=0;x<10;x++)
		{
			if(starM4[x]==3)
			{
				levelBtnMode4[x].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(true);
				levelBtnMode4[x].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(true);
				levelBtnMode4[x].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(true);
			}
			else if(starM4[x]==2)
			{
				levelBtnMode4[x].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(true);
				levelBtnMode4[x].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(true);
				levelBtnMode4[x].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(false);
			}
			else if(starM4[x]==1)
			{
				levelBtnMode4[x].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(true);
				levelBtnMode4[x].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(false);
				levelBtnMode4[x].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(false);
			}
			else{
				levelBtnMode4[x].transform.FindChild("stars").gameObject.transform.FindChild("s1_shine").gameObject.SetActive(false);
				levelBtnMode4[x].transform.FindChild("stars").gameObject.transform.FindChild("s2_shine").gameObject.SetActive(false);
				levelBtnMode4[x].transform.FindChild("stars").gameObject.transform.FindChild("s3_shine").gameObject.SetActive(false);
			}
		}
	}
	// Update is called once per frame
	void Update () {
	// The flag is cleared first so the prompt opens once per transaction; every other panel is
	// hidden so that only SorryPrompt3 is visible.
	if(Prime31.GoogleIABEventListener.isTransactionAlreadyDone)
		{
			Prime31.GoogleIABEventListener.isTransactionAlreadyDone=false;
			SorryPrompt3.SetActive(true);
			buyCashPompt.SetActive(false);
			buyStarPrompt.SetActive(false);
			sorryPrompt.SetActive(false);
			success_prompt.SetActive(false);
			SorryPrompt2.SetActive(false);
			upgradation_pg.SetActive(false);
			next_prompt.SetActive (false);
			service_panel.SetActive (false);
			truck_service_pg.SetActive (false);
		}
		// Picks up cash credited by the store: the pending ActualCash amount is added to the
		// total, then the key is deleted so the next flag cannot add it twice. For example, 1000
		// cash plus a pending 5000 gives 6000, which is saved and shown.
		if(StoreManagerScript.isOnceUpdateValue)
		{
			StoreManagerScript.isOnceUpdateValue=false;
			if(PlayerPrefs.HasKey("ActualCash"))
			{
				home.moneyCount+=PlayerPrefs.GetInt("ActualCash");
				PlayerPrefs.DeleteKey("ActualCash");
				PlayerPrefs.SetInt("total_money",home.moneyCount);
				totalCash.GetComponent<UILabel>().text=home.moneyCount.ToString();
				StoreManagerScript.ActualCash=0;
				if(StoreManagerScript.isRemoveAds)
				{
					// The Java class and its static activity object are wrapped in using blocks so
					// their native references are released after the hideAds call.
					using( var pluginClass = new AndroidJavaClass( "com.games.apps.main.MainPanelActivity" ) )
					{
						using( var obj_Activity = pluginClass.GetStatic<AndroidJavaObject>( "ctx" ) )
						{
							obj_Activity.Call( "hideAds",true);
						}
					}
				}
			}
		}

		// Health colour bands run every frame: 0.75 to 1 is green, 0.5 up to 0.75 is light green,
		// 0.25 up to 0.5 is yellow and below 0.25 is the plain bar. A value of 0.6 shows light
		// green; a value above 1 matches no band and keeps the last sprite.
		if(PlayerPrefs.GetFloat("CarHealth")<= 1.0f && PlayerPrefs.GetFloat("CarHealth")>=0.75)
		{
			carBar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>().spriteName="health-bar-green";
		}
		else if(PlayerPrefs.GetFloat("CarHealth")<0.75 && PlayerPrefs.GetFloat("CarHealth")>=0.5)
		{
			carBar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>().spriteName="health-bar-light-green";
		}
		else if(PlayerPrefs.GetFloat("CarHealth")<0.5 && PlayerPrefs.GetFloat("CarHealth")>=0.25)
		{
			carBar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>().spriteName="health-bar-yellow";
		}
		else if(PlayerPrefs.GetFloat("CarHealth")<0.25)
		{
			carBar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>().spriteName="health-bar";
		}
		if(PlayerPrefs.GetFloat("TruckHealth")<= 1.0f && PlayerPrefs.GetFloat("TruckHealth")>=0.75)
		{
			truckBar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>().spriteName="health-bar-green";
		}
		else if(PlayerPrefs.GetFloat("TruckHealth")<0.75 && PlayerPrefs.GetFloat("TruckHealth")>=0.5)
		{
			truckBar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>().spriteName="health-bar-light-green";
		}
		else if(PlayerPrefs.GetFloat("TruckHealth")<0.5 && PlayerPrefs.GetFloat("TruckHealth")>=0.25)
		{
			truckBar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>().spriteName="health-bar-yellow";
		}
		else if(PlayerPrefs.GetFloat("TruckHealth")<0.25)
		{
			truckBar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>().spriteName="health-bar";
		}
	}
	/// <summary>
	/// Each mode handler parses the clicked button's name as the level number, so int.Parse throws
	/// a FormatException if a button name is not numeric; it then raises that mode's pressed flag
	/// for Load_LevelScene.
	/// </summary>
	void OnMode1_LevelBtnClick(){
		
		SoundController.Static.btnSound();
		currentLevel=int.Parse(UISprite.BtnName);
		isLevelBtnPressed_mode1=true;
	}

	void OnMode2_LevelBtnClick(){
		SoundController.Static.btnSound();
		currentLevel=int.Parse(UISprite.BtnName);
		isLevelBtnPressed_mode2=true;
	}
	void OnMode3_LevelBtnClick(){
		SoundController.Static.btnSound();
		currentLevel=int.Parse(UISprite.BtnName);
		isLevelBtnPressed_mode3=true;
	}
	void OnMode4_LevelBtnClick(){
		SoundController.Static.btnSound();
		currentLevel=int.Parse(UISprite.BtnName);
		isLevelBtnPressed_mode4=true;
	}
	/// <summary>
	/// Blocks the level start while a needed vehicle is at 0.25 or below: modes 1 and 2 check only
	/// the car, and modes 3 and 4 check both. The combined check comes first so that both being low
	/// gives one message; in mode 3, a car at 0.2 and a truck at 0.5 gives "Please Upgrade Your
	/// Car".
	/// </summary>
	void serviceNextBtn()
	{
		SoundController.Static.btnSound();
		if(home.modeNumber==3||home.modeNumber==4)
		{
			if(PlayerPrefs.GetFloat("TruckHealth")<=0.25&&PlayerPrefs.GetFloat("CarHealth")<=0.25)
			{
				nextLbl.GetComponent<UILabel>().text="Please Upgrade Your Truck and Car";
				next_prompt.SetActive (true);
				return;
			}
		}
		if(home.modeNumber==1||home.modeNumber==2)
		{
			if(PlayerPrefs.GetFloat("CarHealth")<=0.25)
			{
				nextLbl.GetComponent<UILabel>().text="Please Upgrade Your Car";
				next_prompt.SetActive (true);
				return;
			}
		}
		if(home.modeNumber==3||home.modeNumber==4)
		{
			if(PlayerPrefs.GetFloat("CarHealth")<=0.25)
			{
				nextLbl.GetComponent<UILabel>().text="Please Upgrade Your Car";
				next_prompt.SetActive (true);
				return;
			}
		}		
		if(home.modeNumber==3||home.modeNumber==4)
		{
			if(PlayerPrefs.GetFloat("TruckHealth")<=0.25)
			{
				nextLbl.GetComponent<UILabel>().text="Please Upgrade Your Truck";
				next_prompt.SetActive (true);
				return;
			}
		}
		// The fade starts at once, and the scene load is delayed by the coroutine until the fade
		// time has passed.
		Controller_Fading.BeginFade(1);
		StartCoroutine("Load_LevelScene");
	}
	IEnumerator Load_LevelScene()
	{
		// Waits the fade duration so the screen is dark before the scene changes; the flag is
		// cleared before loading so it does not carry over.
		yield return new WaitForSeconds(Controller_Fading.fadespeed);
		if(isLevelBtnPressed_mode1&&home.modeNumber==1)
		{
			isLevelBtnPressed_mode1=false;
			Application.LoadLevel("mode1_toy"+currentLevel.ToString());
		}
		else if(isLevelBtnPressed_mode2&&home.modeNumber==2){
			isLevelBtnPressed_mode2=false;
			Application.LoadLevel("mode2_toy"+currentLevel.ToString());
		}
		else if(isLevelBtnPressed_mode3&&home.modeNumber==3){
			isLevelBtnPressed_mode3=false;
			Application.LoadLevel("mode3_toy"+currentLevel.ToString());
		}
		else if(isLevelBtnPressed_mode4&&home.modeNumber==4){
			isLevelBtnPressed_mode4=false;
			Application.LoadLevel("mode4_toy"+currentLevel.ToString());
		}
		else{
			// Reached when no pressed flag matches the current mode, and loads the scene named by
			// toy_gameController.name.
			Application.LoadLevel(toy_gameController.name);
		}
	}
	/// <summary>
	/// Opens the car service panel and clears isTruckService so a later countdown restores the car.
	/// Health exactly equal to 1.0 counts as full and hides the price; anything lower arms
	/// IsCarService.
	/// </summary>
	void service_btn_fn()
	{
		isTruckService=false;
		SoundController.Static.btnSound();
		service_panel.SetActive (true);
		if(PlayerPrefs.GetFloat("CarHealth")==1.0f)
		{
			cashSprite.SetActive(false);
			servicePanelLbl.GetComponent<UILabel>().text="Already Fully Upgraded";
		}
		else {
			cashSprite.SetActive(true);
			IsCarService=true;
			servicePanelLbl.GetComponent<UILabel>().text="To Upgrade Your Car Spend 200";
		}
	}
	/// <summary>
	/// Resets the countdown to 2:60:60 and then charges 200 if the stored cash covers it and the
	/// car is not full. With 150 cash and health 0.5, neither of the first two branches applies and
	/// the sorry prompt opens.
	/// </summary>
	void serviceOkBtn_fn()
	{
		SoundController.Static.btnSound();
		secCount=60;
		mintCount=2;
		miliSecCount=60;
		milisec.GetComponent<UILabel>().text=secCount.ToString();
		sec.GetComponent<UILabel>().text=secCount.ToString();
		mints.GetComponent<UILabel>().text=mintCount.ToString();
		if(PlayerPrefs.GetInt("total_money")>=200 && PlayerPrefs.GetFloat("CarHealth")<1.0f)
		{
			// Cash is reread from PlayerPrefs before subtracting, so the stored value, not the
			// static counter, is what gets charged.
			home.moneyCount=PlayerPrefs.GetInt("total_money");
			home.moneyCount-=200;
			PlayerPrefs.SetInt("total_money",home.moneyCount);
			totalCash.GetComponent<UILabel>().text=home.moneyCount.ToString();
			upgradation_pg.SetActive(true);
			StartCoroutine("upGradation_");
			service_panel.SetActive (false);
		}
		else if(PlayerPrefs.GetFloat("CarHealth")==1.0f)
		{
			IsCarService=false;
			service_panel.SetActive (false);
		}
		else if(PlayerPrefs.GetInt("total_money")<200)
		{
			service_panel.SetActive (false);
			sorryPrompt.SetActive(true);
		}
	}
	/// <summary>
	/// One tick of the upgrade countdown, about 1/60 second. Each tick starts the next one while
	/// ticks remain, so 60 ticks make a second, and each second decrements the seconds and then the
	/// minutes. Starting at 2 minutes and 60 seconds, the minutes reach -1 after 181 seconds, at
	/// the nominal rate.
	/// </summary>
	IEnumerator upGradation_()
	{
		yield return new WaitForSeconds(0.0167f);
		if(miliSecCount>0)
		{
			miliSecCount--;
			milisec.GetComponent<UILabel>().text=miliSecCount.ToString();
			StartCoroutine("upGradation_");
		}
		// When the ticks run out they reset to 60 for the next second; the instance started just
		// above keeps the chain going.
		if(miliSecCount==0)
		{
			miliSecCount=60;
			if(secCount>0)
			{
				secCount--;
				if(secCount<10)
				{
					sec.GetComponent<UILabel>().text="0"+secCount.ToString();
					Debug.Log("sec"+sec.GetComponent<UILabel>().text);
				}
				else 
				{
					sec.GetComponent<UILabel>().text=secCount.ToString();
				}
			}
			else if(secCount==0)
			{
				// When the seconds hit 0 the minute rolls over and the seconds show 59, because
				// they are reset to 60 and decremented in the same step.
				secCount=60;
				mintCount--;
				secCount--;
				sec.GetComponent<UILabel>().text=secCount.ToString();
				mints.GetComponent<UILabel>().text=mintCount.ToString();
			}
		}
		// End of the countdown: the chosen vehicle is restored to full health and saved.
		// StopCoroutine by name also stops the tick started earlier in this same call, which ends
		// the chain.
		if(mintCount==-1)
		{
			if(IsCarService)
			{
				carHealth=PlayerPrefs.GetFloat("CarHealth");
				carHealth=1f;
				PlayerPrefs.SetFloat("CarHealth",carHealth);
				carBar.GetComponent<UISlider>().value=PlayerPrefs.GetFloat("CarHealth");
			}
			else if(isTruckService)
			{
				truckHealth=PlayerPrefs.GetFloat("TruckHealth");
				truckHealth=1f;
				PlayerPrefs.SetFloat("TruckHealth",truckHealth);
				truckBar.GetComponent<UISlider>().value=PlayerPrefs.GetFloat("TruckHealth");
			}
			upgradation_pg.SetActive(false);
			success_prompt.SetActive(true);
			StopCoroutine("upGradation_");
		}
	}
	/// <summary>
	/// Spends two stars to finish the upgrade at once: it restores the vehicle chosen by
	/// IsCarService or isTruckService and stops the countdown. With fewer than two stars stored,
	/// SorryPrompt2 opens instead; for example, 5 stars become 3 with health set to 1.
	/// </summary>
	void use2StarBtn_()
	{
		SoundController.Static.btnSound();
		home.starCount=PlayerPrefs.GetInt("total_stars");
		if(PlayerPrefs.GetInt("total_stars")>=2)
		{
			home.starCount-=2;
			PlayerPrefs.SetInt("total_stars",home.starCount);
			totalStars.GetComponent<UILabel>().text=home.starCount.ToString();
			if(IsCarService)
			{
				carHealth=PlayerPrefs.GetFloat("CarHealth");
				carHealth=1f;
				PlayerPrefs.SetFloat("CarHealth",carHealth);
				carBar.GetComponent<UISlider>().value=PlayerPrefs.GetFloat("CarHealth");
			}
			else if(isTruckService)
			{
				truckHealth=PlayerPrefs.GetFloat("TruckHealth");
				truckHealth=1f;
				PlayerPrefs.SetFloat("TruckHealth",truckHealth);
				truckBar.GetComponent<UISlider>().value=PlayerPrefs.GetFloat("TruckHealth");
			}
			upgradation_pg.SetActive(false);
			success_prompt.SetActive(true);
			StopCoroutine("upGradation_");
		}
		else if(PlayerPrefs.GetInt("total_stars")<2)
		{
			sorryPrompt.SetActive(false);
			SorryPrompt2.SetActive(true);
			success_prompt.SetActive(false);
		}
	}
	/// <summary>
	/// Cancels the running countdown and hides its page. Health is not restored here, and the cash
	/// taken by the OK handler stays spent; the tick counter is reset by the next OK handler.
	/// </summary>
	void UpGradeCrossBtn()
	{
		SoundController.Static.btnSound();
		secCount=60;
		mintCount=2;
		StopCoroutine("upGradation_");
		upgradation_pg.SetActive(false);
	}
	void successOkBtn()
	{
		SoundController.Static.btnSound();
		success_prompt.SetActive(false);
	}
	/// <summary>
	/// Closes the car service panel and stops any countdown started under that name, resetting
	/// seconds and minutes.
	/// </summary>
	void cross_btn()
	{
		secCount=60;
		mintCount=2;
		StopCoroutine("upGradation_");
		service_panel.SetActive(false);
	}
	void next_Ok_fn()
	{
		SoundController.Static.btnSound();
		next_prompt.SetActive (false);
	}
	void truckServicePanelCrossBtn()
	{
		truck_service_pg.SetActive (false);
	}
	/// <summary>
	/// Mirrors service_btn_fn for the truck at a price of 500, and clears IsCarService so the
	/// countdown restores the truck; isTruckService itself is set only once the payment succeeds.
	/// </summary>
	void truck_ServiceBtn()
	{
		SoundController.Static.btnSound();
		IsCarService=false;
		SoundController.Static.btnSound();
		truck_service_pg.SetActive (true);
		if(PlayerPrefs.GetFloat("TruckHealth")==1.0f)
		{
			cashSpriteT.SetActive(false);
			truck_serviceLbl.GetComponent<UILabel>().text="Already Fully Upgraded";
		}
		else {
			cashSpriteT.SetActive(true);
			truck_serviceLbl.GetComponent<UILabel>().text="To Upgrade Your Truck Spend 500";
		}
	}
	/// <summary>
	/// Same flow as serviceOkBtn_fn with a price of 500, checked against the stored cash and truck
	/// health.
	/// </summary>
	void truckService_OkBtn()
	{
		SoundController.Static.btnSound();
		secCount=60;
		mintCount=2;
		miliSecCount=60;
		milisec.GetComponent<UILabel>().text=secCount.ToString();
		sec.GetComponent<UILabel>().text=secCount.ToString();
		mints.GetComponent<UILabel>().text=mintCount.ToString();
		if(PlayerPrefs.GetInt("total_money")>=500 && PlayerPrefs.GetFloat("TruckHealth")<1.0f)
		{
			home.moneyCount=PlayerPrefs.GetInt("total_money");
			home.moneyCount-=500;
			PlayerPrefs.SetInt("total_money",home.moneyCount);
			totalCash.GetComponent<UILabel>().text=home.moneyCount.ToString();
			truck_service_pg.SetActive (false);
			upgradation_pg.SetActive(true);
			StartCoroutine("upGradation_");
			service_panel.SetActive (false);
			// Setting isTruckService after StartCoroutine is enough because the first tick only
			// checks the flag after its wait.
			isTruckService=true;	
		}
		else if(PlayerPrefs.GetFloat("TruckHealth")==1.0f)
		{
			isTruckService=false;
			truck_service_pg.SetActive (false);
		}
		else if(PlayerPrefs.GetInt("total_money")<500)
		{
			truck_service_pg.SetActive (false);
			sorryPrompt.SetActive(true);
		}
	}
	void StarBuy_btn()
	{
		SoundController.Static.btnSound();
		buyStarPrompt.SetActive(true);
	}
	/// <summary>
	/// Closing the star shop returns to the countdown page when the shop was opened from there
	/// through getStarBtn.
	/// </summary>
	void star_CrossBtn()
	{
		SoundController.Static.btnSound();
		buyStarPrompt.SetActive(false);
		if(IsgetStar)
		{
			IsgetStar=false;
			upgradation_pg.SetActive(true);
		}
	}
	/// <summary>
	/// Exchanges cash for stars, read from and saved back to PlayerPrefs. The rates are 5000 for
	/// 10, and buyS2 to buyS5 use 10000 for 20, 22000 for 50, 50000 for 100 and 100000 for 200.
	/// With 12000 cash, buyS2 leaves 2000 and adds 20 stars.
	/// </summary>
	void buyS1()
	{
		SoundController.Static.btnSound();
		if(PlayerPrefs.GetInt("total_money")>=5000)
		{
			home.moneyCount=PlayerPrefs.GetInt("total_money");
			home.moneyCount-=5000;
			PlayerPrefs.SetInt("total_money",home.moneyCount);
			home.starCount=PlayerPrefs.GetInt("total_stars");
			home.starCount+=10;
			PlayerPrefs.SetInt("total_stars",home.starCount);
			buyStarPrompt.SetActive(false);
			totalCash.GetComponent<UILabel>().text=home.moneyCount.ToString();
			totalStars.GetComponent<UILabel>().text=home.starCount.ToString();
			if(IsgetStar)
			{
				IsgetStar=false;
				upgradation_pg.SetActive(true);
			}
		}
		else if(PlayerPrefs.GetInt("total_money")<5000)
		{
			buyStarPrompt.SetActive(false);
			sorryPrompt.SetActive(true);
		}
	}
	void buyS2()
	{
		SoundController.Static.btnSound();
		buyStarPrompt.SetActive(false);
		if(PlayerPrefs.GetInt("total_money")>=10000)
		{
			home.moneyCount=PlayerPrefs.GetInt("total_money");
			home.moneyCount-=10000;
			PlayerPrefs.SetInt("total_money",home.moneyCount);
			home.starCount=PlayerPrefs.GetInt("total_stars");
			home.starCount+=20;
			PlayerPrefs.SetInt("total_stars",home.starCount);
			buyStarPrompt.SetActive(false);
			totalCash.GetComponent<UILabel>().text=home.moneyCount.ToString();
			totalStars.GetComponent<UILabel>().text=home.starCount.ToString();
			if(IsgetStar)
			{
				IsgetStar=false;
				upgradation_pg.SetActive(true);
			}
		}
		else if(PlayerPrefs.GetInt("total_money")<10000)
		{
			sorryPrompt.SetActive(true);
			buyStarPrompt.SetActive(false);
		}
	}
	void buyS3()
	{
		SoundController.Static.btnSound();
		buyStarPrompt.SetActive(false);
		if(PlayerPrefs.GetInt("total_money")>=22000)
		{
			home.moneyCount=PlayerPrefs.GetInt("total_money");
			home.moneyCount-=22000;
			PlayerPrefs.SetInt("total_money",home.moneyCount);
			home.starCount=PlayerPrefs.GetInt("total_stars");
			home.starCount+=50;
			PlayerPrefs.SetInt("total_stars",home.starCount);
			buyStarPrompt.SetActive(false);
			totalCash.GetComponent<UILabel>().text=home.moneyCount.ToString();
			totalStars.GetComponent<UILabel>().text=home.starCount.ToString();
			if(IsgetStar)
			{
				IsgetStar=false;
				upgradation_pg.SetActive(true);
			}
		}
		else if(PlayerPrefs.GetInt("total_money")<22000)
		{
			sorryPrompt.SetActive(true);
			buyStarPrompt.SetActive(false);
		}
	}
	void buyS4()
	{
		SoundController.Static.btnSound();
		buyStarPrompt.SetActive(false);
		if(PlayerPrefs.GetInt("total_money")>=50000)
		{
			home.moneyCount=PlayerPrefs.GetInt("total_money");
			home.moneyCount-=50000;
			PlayerPrefs.SetInt("total_money",home.moneyCount);
			home.starCount=PlayerPrefs.GetInt("total_stars");
			home.starCount+=100;
			PlayerPrefs.SetInt("total_stars",home.starCount);
			buyStarPrompt.SetActive(false);
			totalCash.GetComponent<UILabel>().text=home.moneyCount.ToString();
			totalStars.GetComponent<UILabel>().text=home.starCount.ToString();
			if(IsgetStar)
			{
				IsgetStar=false;
				upgradation_pg.SetActive(true);
			}
		}
		else if(PlayerPrefs.GetInt("total_money")<50000)
		{
			sorryPrompt.SetActive(true);
			buyStarPrompt.SetActive(false);
		}
	}
	void buyS5()
	{
		SoundController.Static.btnSound();
		buyStarPrompt.SetActive(false);
		if(PlayerPrefs.GetInt("total_money")>=100000)
		{
			home.moneyCount=PlayerPrefs.GetInt("total_money");
			home.moneyCount-=100000;
			PlayerPrefs.SetInt("total_money",home.moneyCount);
			home.starCount=PlayerPrefs.GetInt("total_stars");
			home.starCount+=200;
			PlayerPrefs.SetInt("total_stars",home.starCount);
			buyStarPrompt.SetActive(false);
			totalCash.GetComponent<UILabel>().text=home.moneyCount.ToString();
			totalStars.GetComponent<UILabel>().text=home.starCount.ToString();
			if(IsgetStar)
			{
				IsgetStar=false;
				upgradation_pg.SetActive(true);
			}
		}
		else if(PlayerPrefs.GetInt("total_money")<100000)
		{
			sorryPrompt.SetActive(true);
			buyStarPrompt.SetActive(false);
		}
	}

	/// <summary>
	/// Closes all three sorry prompts and, as with the other close handlers, reopens the countdown
	/// page when the star shop flow hid it.
	/// </summary>
	void sryCrossBtn()
	{
		sorryPrompt.SetActive(false);
		SorryPrompt2.SetActive(false);
		SorryPrompt3.SetActive(false);
		if(IsgetStar)
		{
			IsgetStar=false;
			upgradation_pg.SetActive(true);
		}
	}
	void buyCashBtn_fn()
	{
		SoundController.Static.btnSound();
		 buyCashPompt.SetActive(true);
	}
	void buyCashCrossBtn_fn()
	{
		buyCashPompt.SetActive(false);
		if(IsgetStar)
		{
			IsgetStar=false;
			upgradation_pg.SetActive(true);
		}
	}
	/// <summary>
	/// Sends the player from the not-enough-cash prompt straight to the cash purchase prompt.
	/// </summary>
	void getCashBtn()
	{
		SoundController.Static.btnSound();
		sorryPrompt.SetActive(false);
		buyCashPompt.SetActive(true);
	}
	/// <summary>
	/// Hides the countdown page behind the star shop and raises IsgetStar so the shop's close, buy
	/// and sorry handlers can restore that page later.
	/// </summary>
	void getStarBtn()
	{
		SoundController.Static.btnSound();
		IsgetStar=true;
		SorryPrompt2.SetActive(false);
		upgradation_pg.SetActive(false);
		buyStarPrompt.SetActive(true);
	}

	/// <summary>
	/// Each cash button consumes all known products and then requests one purchase through
	/// GoogleIAB. The credit appears later, when Update sees StoreManagerScript.isOnceUpdateValue
	/// and the ActualCash key.
	/// </summary>
	void buyCash1()
	{
		SoundController.Static.btnSound();
		ConsumeMultipleProducts();
		Prime31.GoogleIAB.purchaseProduct("crazygames.games.ct.pack1","payload that gets stored and returned");
	}
	void buyCash2()
	{
		SoundController.Static.btnSound();
		ConsumeMultipleProducts();
		Prime31.GoogleIAB.purchaseProduct("crazygames.games.ct.pack2","payload that gets stored and returned");
	}
	void buyCash3()
	{
		SoundController.Static.btnSound();
		ConsumeMultipleProducts();
		Prime31.GoogleIAB.purchaseProduct("crazygames.games.ct.pack3","payload that gets stored and returned");
	}
	void buyCash4()
	{
		SoundController.Static.btnSound();
		ConsumeMultipleProducts();
		Prime31.GoogleIAB.purchaseProduct("crazygames.games.ct.pack4","payload that gets stored and returned");
	}
	void buyCash5()
	{
		SoundController.Static.btnSound();
		ConsumeMultipleProducts();
		Prime31.GoogleIAB.purchaseProduct("crazygames.games.ct.pack5","payload that gets stored and returned");
		
	}
	/// <summary>
	/// Same sequence as the cash packs, for the product tied to removing ads; Update calls hideAds
	/// when StoreManagerScript.isRemoveAds is set at the time of a credit.
	/// </summary>
	void buyCash6()
	{
		SoundController.Static.btnSound();
		ConsumeMultipleProducts();
		{
			Prime31.GoogleIAB.purchaseProduct("crazygames.games.ct.removeads","payload that gets stored and returned");
		}
	}
	//Consume all purchased products.
	//Note that this is for testing, for production you should recored these purchases on your server
	void ConsumeMultipleProducts()
	{
		// These identifiers match the ones passed to purchaseProduct in the buyCash handlers, so
		// each product bought can be consumed before the next purchase request.
		var skus = new string[] {
			"crazygames.games.ct.pack1",
			"crazygames.games.ct.pack2",
			"crazygames.games.ct.pack3",
			"crazygames.games.ct.pack4",
			"crazygames.games.ct.pack5",
			"crazygames.games.ct.removeads",
		};
		Prime31.GoogleIAB.consumeProducts( skus );
	}

	
}
