/*
 * Grants in-app store purchases by polling PlayerPrefs each frame for a "ProductID" string and
 * turning a matched product into saved cash, ad flags and one-time guard keys. Start restores the
 * ad flags from PlayerPrefs, asks the Android activity to hide ads if ad removal was already
 * granted, keeps the object alive across scenes and starts the Prime31 GoogleIAB billing calls.
 * Update calls CheckResponse, which hands the stored ID to SetPurchaseID. Once that matches,
 * CheckResponse deletes "ProductID" and lets CheckPurchasedID move one queued "ProductID_NN" value
 * into "ProductID" for a later frame. The public static fields hold the results of these grants
 * where other code can read them.
 */
using UnityEngine;

public class StoreManagerScript : MonoBehaviour {
	
	/// <summary>
	/// Set to 2 or 3 only by the mode-unlock branches of SetPurchaseID; nothing in this class
	/// resets it.
	/// </summary>
	public static int isModeUpdateValue = 0;
	/// <summary>
	/// Set true after any pack or ad-removal match, even when that grant was already given earlier;
	/// this class never clears it.
	/// </summary>
	public static bool isOnceUpdateValue = false;
	
	//PURCHASE ID HOLDS MAJOR PARAMETER FOR PERFORMING THE RETRIEVING OF PURCHASED ITEMS !!
	private string PurchaseId ="NA";
	
	/// <summary>
	/// Product IDs that SetPurchaseID tests in index order; ItemsPrice holds the amount for the
	/// same index, so the two arrays must stay aligned.
	/// </summary>
	private string[] Items = new string[]{
		"crazygames.games.ct.pack1","crazygames.games.ct.pack2","crazygames.games.ct.pack3","crazygames.games.ct.pack4","crazygames.games.ct.pack5","crazygames.games.ct.removeads"};
	
	/// <summary>
	/// Cash added per item: for example, index 2 adds 400000 to ActualCash the first time that
	/// product is granted.
	/// </summary>
	private int[] ItemsPrice = new int[]{
		100000,200000,400000,600000,900000,100000};
	
	/// <summary>
	/// Running total: each grant writes ActualCash plus the item's price to the "ActualCash" key
	/// and then reads the saved value back into this field.
	/// </summary>
	public static int ActualCash = 0;
	
	public static bool isRemoveAds = false;
	public static bool isInterestialAds = false;
	
	// Use this for initialization
	void Start () 
	{

        // Only the presence of the key matters here; its stored value is never read.
        if (PlayerPrefs.HasKey("isInterestialAds")) 
		{
			isInterestialAds = true;
		}
		
		if(PlayerPrefs.HasKey("isRemoveAds"))
		{
			isRemoveAds = true;

            // Fetches the static "ctx" object of the Java activity class and calls hideAds(true)
            // on it; the using blocks dispose the Java references afterwards.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("ctx"))
                {
                    jo.Call("hideAds", true);
                }
            }
		}
		
		
		// Keeps this object through scene loads so that the per-frame polling in Update goes on.
		DontDestroyOnLoad(this.gameObject);
		
		string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		Prime31.GoogleIAB.init(key);
		
		string[] consumables = {
			"crazygames.games.ct.pack1","crazygames.games.ct.pack2","crazygames.games.ct.pack3","crazygames.games.ct.pack4","crazygames.games.ct.pack5","crazygames.games.ct.removeads"
		};
		// Consumes every listed product, ad removal included, so the lasting record of ad removal
		// here is the "isRemoveAds" key that Start reads above.
		Prime31.GoogleIAB.consumeProducts(consumables);
		Prime31.GoogleIAB.queryInventory(consumables);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(CheckResponse () == false)
		{
			CheckResponse();
			
			// This branch runs only when no "ProductID" key exists. CheckPurchasedID may then
			// promote a queued slot into "ProductID", and CheckResponse picks it up on the next
			// frame.
			if(CheckPurchasedID(PurchaseId) == false)
			{
				CheckPurchasedID(PurchaseId);
			}
		}
	}
	
	
	
	// CHECKS WHETHER RESPONSE RETRIEVED WITH PURCHASED ITEM OR NOT..
	// ALSO RETRIEVES PURCHASED ITEM ID
	private bool CheckResponse()
	{
		// An ID that matches no item leaves "ProductID" in place and still returns true, so it is
		// read and tested again every frame.
		if(PlayerPrefs.HasKey("ProductID"))
		{
			PurchaseId = PlayerPrefs.GetString("ProductID");
			if(SetPurchaseID() == true)
			{
				// The delete must come before CheckPurchasedID, because that call may write a new
				// "ProductID" from a queued slot, and a later delete would wipe it.
				PlayerPrefs.DeleteKey("ProductID");
				
				// PurchaseId is still the ID just granted, so a queued slot holding exactly that
				// ID is dropped instead of being granted again.
				CheckPurchasedID(PurchaseId);
				
				//RESETING .....
				PurchaseId = "N.A.";
			}
			return true;
		}
		else
			return false;
	}
	
	/// <summary>
	/// Picks the first Items entry that PurchaseId contains, so branch order decides the winner
	/// when one ID holds another. The Equals check adds nothing, since an equal string also
	/// contains it. A match is granted once behind its guard key.
	/// </summary>
	private bool SetPurchaseID()
	{
		if(PurchaseId.Contains(Items[0]) || PurchaseId.Equals(Items[0]))
		{
			// The guard key both marks the grant and stores the price. Example: with ActualCash at
			// 50000, the first pack1 grant saves 150000, and any later pack1 purchase adds
			// nothing.
			if(PlayerPrefs.HasKey("1K") == false)
			{
				PlayerPrefs.SetInt("1K",ItemsPrice[0]);
				
				PlayerPrefs.SetInt("isInterestialAds",1);
				isInterestialAds = true;
				
				PlayerPrefs.SetInt("ActualCash",ActualCash + PlayerPrefs.GetInt("1K"));
				ActualCash = PlayerPrefs.GetInt("ActualCash");
			}
			isOnceUpdateValue = true;
			return true;
		}
		else if(PurchaseId.Contains(Items[1]) || PurchaseId.Equals(Items[1]))
		{
			if(PlayerPrefs.HasKey("2K") == false)
			{
				PlayerPrefs.SetInt("2K",ItemsPrice[1]);
				
				PlayerPrefs.SetInt("isInterestialAds",1);
				isInterestialAds = true;
				
				PlayerPrefs.SetInt("ActualCash",ActualCash + PlayerPrefs.GetInt("2K"));
				ActualCash = PlayerPrefs.GetInt("ActualCash");
			}
			isOnceUpdateValue = true;
			return true;
		}
		else if(PurchaseId.Contains(Items[2]) || PurchaseId.Equals(Items[2]))
		{
			if(PlayerPrefs.HasKey("5K") == false)
			{
				PlayerPrefs.SetInt("5K",ItemsPrice[2]);
				
				PlayerPrefs.SetInt("isInterestialAds",1);
				isInterestialAds = true;
				
				PlayerPrefs.SetInt("ActualCash",ActualCash + PlayerPrefs.GetInt("5K"));
				ActualCash = PlayerPrefs.GetInt("ActualCash");
			}
			isOnceUpdateValue = true;
			return true;
		}
		else if(PurchaseId.Contains(Items[3]) || PurchaseId.Equals(Items[3]))
		{
			if(PlayerPrefs.HasKey("10K") == false)
			{
				PlayerPrefs.SetInt("10K",ItemsPrice[3]);
				
				PlayerPrefs.SetInt("isInterestialAds",1);
				isInterestialAds = true;
				
				PlayerPrefs.SetInt("ActualCash",ActualCash + PlayerPrefs.GetInt("10K"));
				ActualCash = PlayerPrefs.GetInt("ActualCash");
			}
			isOnceUpdateValue = true;
			return true;
		}
		else if(PurchaseId.Contains(Items[4]) || PurchaseId.Equals(Items[4]))
		{
			if(PlayerPrefs.HasKey("20K") == false)
			{
				PlayerPrefs.SetInt("20K",ItemsPrice[4]);
				
				PlayerPrefs.SetInt("isInterestialAds",1);
				isInterestialAds = true;
				
				PlayerPrefs.SetInt("ActualCash",ActualCash + PlayerPrefs.GetInt("20K"));
				ActualCash = PlayerPrefs.GetInt("ActualCash");
			}	
			isOnceUpdateValue = true;
			return true;
		}
		else if(PurchaseId.Contains(Items[5]) || PurchaseId.Equals(Items[5]))
		{
			// Ad removal also adds ItemsPrice[5] to cash. Unlike the packs, it sets "isRemoveAds"
			// and hides ads at once through the Android activity, as Start does on later launches.
			if(PlayerPrefs.HasKey("50K") == false)
			{
				
				PlayerPrefs.SetInt("50K",ItemsPrice[5]);
				
				PlayerPrefs.SetInt("isInterestialAds",1);
				PlayerPrefs.SetInt("isRemoveAds",1);
				
				PlayerPrefs.SetInt("ActualCash",ActualCash + PlayerPrefs.GetInt("50K"));
				ActualCash = PlayerPrefs.GetInt("ActualCash");
				
				isInterestialAds = true;
				isRemoveAds = true;

                using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("ctx"))
                    {
                        jo.Call("hideAds", true);
                    }
                }
			}
			
			isOnceUpdateValue = true;
			return true;
		}
		else if(Items.Length > 6 && (PurchaseId.Contains(Items[6]) || PurchaseId.Equals(Items[6])))
		{
			if(PlayerPrefs.HasKey("Mode_2_Open") == false)
			{
				PlayerPrefs.SetInt("Mode_2_Open",1);
				
				PlayerPrefs.SetInt("isInterestialAds",1);
				isInterestialAds = true;
				
				isModeUpdateValue = 2;
			}
			return true;
		}
		else if(Items.Length > 7 && (PurchaseId.Contains(Items[7]) || PurchaseId.Equals(Items[7])))
		{
			if(PlayerPrefs.HasKey("Mode_3_Open") == false)
			{
				PlayerPrefs.SetInt("Mode_3_Open",1);
				
				PlayerPrefs.SetInt("isInterestialAds",1);
				isInterestialAds = true;
				
				isModeUpdateValue = 3;
			}
			return true;
		}
		
		// Reached for an ID that matches no entry; CheckResponse then keeps "ProductID" so it is
		// retried.
		return false;
	}
	
	
	// CHECKS THE PURCHASED ID AND RESETS THE ONE THAT IS IMAPIRED
	private bool CheckPurchasedID(string PID)
	{
		// Queued slots are checked from "ProductID_11" to "ProductID_99" in that order, and only
		// the first one present is handled per call. That slot is always deleted.
		if(PlayerPrefs.HasKey("ProductID_11"))
		{
			// Because Equals implies Contains, this test is false only when PID equals the stored
			// value exactly. Any other value is copied into "ProductID" and the method returns
			// true.
			if(PID.Contains(PlayerPrefs.GetString("ProductID_11")) == false ||
			   PID.Equals(PlayerPrefs.GetString("ProductID_11")) == false)
			{
				PlayerPrefs.SetString("ProductID",PlayerPrefs.GetString("ProductID_11"));
				PlayerPrefs.DeleteKey("ProductID_11");
				return true;
			}
			else
			{
				PlayerPrefs.DeleteKey("ProductID_11");
				return false;
			}
		}
		else if(PlayerPrefs.HasKey("ProductID_22"))
		{
			if(PID.Contains(PlayerPrefs.GetString("ProductID_22")) == false ||
			   PID.Equals(PlayerPrefs.GetString("ProductID_22")) == false)
			{
				PlayerPrefs.SetString("ProductID",PlayerPrefs.GetString("ProductID_22"));
				PlayerPrefs.DeleteKey("ProductID_22");
				return true;
			}
			
			else
			{
				PlayerPrefs.DeleteKey("ProductID_22");
				return false;
			}	
		}
		else if(PlayerPrefs.HasKey("ProductID_33"))
		{
			if(PID.Contains(PlayerPrefs.GetString("ProductID_33")) == false ||
			   PID.Equals(PlayerPrefs.GetString("ProductID_33")) == false)
			{
				PlayerPrefs.SetString("ProductID",PlayerPrefs.GetString("ProductID_33"));
				PlayerPrefs.DeleteKey("ProductID_33");
				return true;
			}
			
			else
			{
				PlayerPrefs.DeleteKey("ProductID_33");
				return false;
			}	
		}
		else if(PlayerPrefs.HasKey("ProductID_44"))
		{
			if(PID.Contains(PlayerPrefs.GetString("ProductID_44")) == false ||
			   PID.Equals(PlayerPrefs.GetString("ProductID_44")) == false)
			{
				PlayerPrefs.SetString("ProductID",PlayerPrefs.GetString("ProductID_44"));
				PlayerPrefs.DeleteKey("ProductID_44");
				return true;
			}
			
			else
			{
				PlayerPrefs.DeleteKey("ProductID_44");
				return false;
			}	
		}
		else if(PlayerPrefs.HasKey("ProductID_55"))
		{
			if(PID.Contains(PlayerPrefs.GetString("ProductID_55")) == false ||
			   PID.Equals(PlayerPrefs.GetString("ProductID_55")) == false)
			{
				PlayerPrefs.SetString("ProductID",PlayerPrefs.GetString("ProductID_55"));
				PlayerPrefs.DeleteKey("ProductID_55");
				return true;
			}
			
			else
			{
				PlayerPrefs.DeleteKey("ProductID_55");
				return false;
			}	
		}
		else if(PlayerPrefs.HasKey("ProductID_66"))
		{
			if(PID.Contains(PlayerPrefs.GetString("ProductID_66")) == false ||
			   PID.Equals(PlayerPrefs.GetString("ProductID_66")) == false)
			{
				PlayerPrefs.SetString("ProductID",PlayerPrefs.GetString("ProductID_66"));
				PlayerPrefs.DeleteKey("ProductID_66");
				return true;
			}
			
			else
			{
				PlayerPrefs.DeleteKey("ProductID_66");
				return false;
			}	
		}
		else if(PlayerPrefs.HasKey("ProductID_77"))
		{
			if(PID.Contains(PlayerPrefs.GetString("ProductID_77")) == false ||
			   PID.Equals(PlayerPrefs.GetString("ProductID_77")) == false)
			{
				PlayerPrefs.SetString("ProductID",PlayerPrefs.GetString("ProductID_77"));
				PlayerPrefs.DeleteKey("ProductID_77");
				return true;
			}
			
			else
			{
				PlayerPrefs.DeleteKey("ProductID_77");
				return false;
			}	
		}
		
		else if(PlayerPrefs.HasKey("ProductID_88"))
		{
			if(PID.Contains(PlayerPrefs.GetString("ProductID_88")) == false ||
			   PID.Equals(PlayerPrefs.GetString("ProductID_88")) == false)
			{
				PlayerPrefs.SetString("ProductID",PlayerPrefs.GetString("ProductID_88"));
				PlayerPrefs.DeleteKey("ProductID_88");
				return true;
			}
			
			else
			{
				PlayerPrefs.DeleteKey("ProductID_88");
				return false;
			}	
		}
		
		
		else if(PlayerPrefs.HasKey("ProductID_99"))
		{
			if(PID.Contains(PlayerPrefs.GetString("ProductID_99")) == false ||
			   PID.Equals(PlayerPrefs.GetString("ProductID_99")) == false)
			{
				PlayerPrefs.SetString("ProductID",PlayerPrefs.GetString("ProductID_99"));
				PlayerPrefs.DeleteKey("ProductID_99");
				return true;
			}
			
			else
			{
				PlayerPrefs.DeleteKey("ProductID_99");
				return false;
			}	
		}
		
		// No queued slot exists; Update keeps calling this method every frame for as long as
		// "ProductID" is absent.
		return false;
	}
}
