/*
 * Runs the game's front-end menu with Unity's immediate-mode GUI: a string field names the current
 * screen, and OnGUI draws that screen and switches screens by reassigning that field. Start loads
 * coins, unlocked levels and planes, per-plane upgrade levels and the Google Play services choice
 * from PlayerPrefs, writing a default for any missing key, and sets up OpenIAB billing so the Shop
 * can start purchases. Buying planes, levels and upgrades spends coins and saves the changed state
 * to PlayerPrefs at once, with unlock flags and upgrade levels stored as strings of single digits.
 * Store purchases finish asynchronously in purchaseSucceededEvent, which adds coins and, for the
 * unlock-all product, opens every plane and level. Picking a stage loads a scene.
 */
using UnityEngine;
public class MainMenu : MonoBehaviour {
    
    /// <summary>
    /// Mirrors the "AllUnlocked" pref: read in Start and set to 1 by the unlock-all purchase.
    /// </summary>
    private int allUnlocked = 0;
    
    /// <summary>
    /// Time.time of the last handled Escape press. Each screen's Escape check needs it to be more
    /// than 0.5 s old, so one key release is handled once even though OnGUI runs several times per
    /// frame. It starts at 0, so Escape works once the game has run for half a second.
    /// </summary>
    private float escapeButtonTime;

    /// <summary>
    /// Read from "FirstLaunch". A stored 0 makes Start open the Google Play services prompt and
    /// then write 1.
    /// </summary>
    private int firstLaunch;
    
    /// <summary>
    /// 0 until stage 1 is first started; while it is 0, the stage 1 button loads the tutorial scene
    /// instead of build index 1.
    /// </summary>
    private int firstGame;
    
    /// <summary>
    /// Whether Google Play Games is activated and the local user signed in; saved as 1 or 0 under
    /// "Social".
    /// </summary>
    private bool usingSocial;

    /// <summary>
    /// Set on the first plane purchase so the achievement report is sent once while this component
    /// lives; it is not written to PlayerPrefs.
    /// </summary>
    public bool planeBuyer = false;

    /// <summary>
    /// Product ids for the two in-app purchases. Start maps each one to the same id in the Google
    /// store, and purchaseSucceededEvent tells them apart by comparing purchase.Sku with these
    /// constants.
    /// </summary>
    private const string SKU_ALL = "unlock_all";
    private const string SKU_HALF = "fifty_tonns";
    /// <summary>
    /// Google Play license key, handed to OpenIAB through storeKeys in Start for purchase
    /// verification.
    /// </summary>
    private const string googleKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    /// <summary>
    /// Base GUI font size for this screen, picked in Start from smallFont or bigFont by screen
    /// height. The coin counter uses twice this size.
    /// </summary>
    private int fontSize;
    
    /// <summary>
    /// Plane prices. Only indices 1 and 2, the second and third planes, are read here.
    /// </summary>
    public int[] costPlane = new int[3];
    
    public int smallFont;
    
    public int bigFont;
    
    public GUISkin myGUISkin;
    
    /// <summary>
    /// Unlock flag per stage, 1 meaning open: index 0 is stage 1 and index 1 is stage 2. It is
    /// saved as a digit string under "OpenedLevels", so [1,0] is stored as "10".
    /// </summary>
    public int[] openedLevels = new int[2];
    
    /// <summary>
    /// Unlock flag per plane, saved as a digit string under "OpenedPlanes". Plane 0 starts open and
    /// its buttons are drawn without checking this array.
    /// </summary>
    public int[] openedPlanes = new int[3];
    
    public Texture coinsTexture;
    
    /// <summary>
    /// Button images for planes 0, 1 and 2 on the main menu, in column order from left to right.
    /// </summary>
    public Texture[] planeSprites;
    
    /// <summary>
    /// Icons for the PlaneStats panels: index 0 ammo, 1 speed (shown as PWR), 2 hull.
    /// </summary>
    public Texture[] upgradesTexture;
    
    /// <summary>
    /// Marker drawn over the top-left corner of the selected plane's button.
    /// </summary>
    public Texture chosen;
    
    /// <summary>
    /// Coin price of stage 2, checked and spent on the Buy2Lvl screen.
    /// </summary>
    public int costSecondLevel;
    
    /// <summary>
    /// Upgrade levels per plane as [ammo, speed, hull], each 0 to 9. They are saved under
    /// "1PlaneChar", "2PlaneChar" and "3PlaneChar" as three-digit strings, for example [3,0,1] as
    /// "301".
    /// </summary>
    public int[] firstPlane = new int[3];
    public int[] secondPlane = new int[3];
    public int[] thirdPlane = new int[3];


    /// <summary>
    /// Base upgrade price per plane. A step from level L costs (L + 1) times this value.
    /// </summary>
    public int[] planeUpgrCost = new int[3];

    /// <summary>
    /// Base upgrade price of the selected plane, copied from planeUpgrCost when a plane is picked
    /// or bought. PlaneStats prices every upgrade with it.
    /// </summary>
    public int costSelectedUpgr;

    /// <summary>
    /// Name of the screen OnGUI draws: "SwitchSocial", "MainMenu", "PlaneStats", "Buy2Plane",
    /// "Buy3Plane", "Buy2Lvl", "Shop" or "SelectLevel".
    /// </summary>
    public string menuString;
    
    /// <summary>
    /// Screen that the Shop's Back button returns to. Every button that opens the Shop sets it
    /// first.
    /// </summary>
    private string tempString;
    
    private int tempCost;
    private string tempVariable;
    
    /// <summary>
    /// Index 0 to 2 of the chosen plane, saved under "SelectedPlane".
    /// </summary>
    private int selectedPlane;
    /// <summary>
    /// Upgrade levels of the selected plane, copied from its per-plane array and also saved under
    /// the "SelectedPlane..." keys, so the same value is held in two places.
    /// </summary>
    private int selectedPlaneAmmo;
    private int selectedPlaneSpeed;
    private int selectedPlaneHull;
    
    /// <summary>
    /// Coin balance, saved under "PlayerMoney" after each change.
    /// </summary>
    public int money;
    
    /// <summary>
    /// Scratch strings for parsing and rebuilding the digit-string prefs.
    /// </summary>
    private string levelsString;
    private string planesString;
    private string firstPlaneString;
    private string secondPlaneString;
    private string thirdPlaneString;
    
    
    /// <summary>
    /// Reads all saved menu state and starts billing. It has to run before the first OnGUI call,
    /// because OnGUI indexes the arrays and compares menuString with screen names.
    /// </summary>
    void  Start (){

		// Billing setup: only the Google store is offered and preferred, the inventory isn't
		// checked at startup, every purchase is verified with the key in storeKeys, and the
		// timeouts are in milliseconds.
		OnePF.Options opt = new OnePF.Options ();
		opt.checkInventoryTimeoutMs = 20000;
		opt.discoveryTimeoutMs = 10000;
		opt.checkInventory = false;
		opt.verifyMode = OnePF.OptionsVerifyMode.VERIFY_EVERYTHING;
		opt.prefferedStoreNames = new[] { OnePF.OpenIAB_Android.STORE_GOOGLE };
		opt.availableStoreNames = new[] { OnePF.OpenIAB_Android.STORE_GOOGLE };
		opt.storeKeys = new System.Collections.Generic.Dictionary<string, string> {{OnePF.OpenIAB_Android.STORE_GOOGLE, googleKey}};
		opt.storeSearchStrategy = OnePF.SearchStrategy.INSTALLER_THEN_BEST_FIT;

		OnePF.OpenIAB.mapSku (SKU_ALL, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_ALL);
		OnePF.OpenIAB.mapSku (SKU_HALF, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU_HALF);
		// The SKU mappings above are registered before init, and init runs before any
		// purchaseProduct call from the Shop.
		OnePF.OpenIAB.init (opt);

		// Purchases are confirmed through this event, not through the return of purchaseProduct.
		// The handler adds coins even when the menu is not on the Shop screen.
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        // Each saved value follows one pattern: a missing key gets its default written and the
        // field keeps its initial value; an existing key is read into the field.
        if (!PlayerPrefs.HasKey("AllUnlocked"))
        {
            PlayerPrefs.SetInt("AllUnlocked", 0);
        }else if (PlayerPrefs.HasKey("AllUnlocked"))
        {
            allUnlocked = PlayerPrefs.GetInt("AllUnlocked");
        }

        // Taller screens get the larger font, e.g. a 480-pixel-high screen uses bigFont and a
        // 320-pixel-high one uses smallFont.
        if (Screen.height > 400)
        {
            fontSize = bigFont;
        }
        else
        {
            fontSize = smallFont;
        }
        // Screen shown by default. The FirstLaunch check below can replace it with the social
        // prompt.
        menuString = "MainMenu";
        if (!PlayerPrefs.HasKey("SelectedPlane"))
        {
            PlayerPrefs.SetInt("SelectedPlane", 0);
        }else if (PlayerPrefs.HasKey("SelectedPlane"))
        {
            selectedPlane = PlayerPrefs.GetInt("SelectedPlane");
        }

        if (!PlayerPrefs.HasKey("FirstGame"))
        {
            PlayerPrefs.SetInt("FirstGame", 0);
        }else if (PlayerPrefs.HasKey("FirstGame"))
        {
            firstGame = PlayerPrefs.GetInt("FirstGame");
        }

        // On the very first run the key is only created as 0, so the Google Play services prompt
        // appears on the second run. That run reads 0, switches to "SwitchSocial" and stores 1 so
        // the prompt isn't shown again.
        if (!PlayerPrefs.HasKey("FirstLaunch"))
        {
            PlayerPrefs.SetInt("FirstLaunch", 0);
        }else if (PlayerPrefs.HasKey("FirstLaunch"))
        {
            firstLaunch = PlayerPrefs.GetInt("FirstLaunch");
            if(firstLaunch==0) 
            {
                menuString = "SwitchSocial";
                firstLaunch = 1;
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
        }

        if (!PlayerPrefs.HasKey("Social"))
        {
            PlayerPrefs.SetInt("Social", 0);
        }else if (PlayerPrefs.HasKey("Social"))
        {
            if(PlayerPrefs.GetInt("Social")==1)
            {
                usingSocial=true;
            }
            else
            {
                usingSocial=false;
            }
            
        }
        if (!PlayerPrefs.HasKey("PlayerMoney"))
        {
            PlayerPrefs.SetInt("PlayerMoney", 0);
        } else if (PlayerPrefs.HasKey("PlayerMoney"))
        {
            money = PlayerPrefs.GetInt("PlayerMoney");
        }
        
        // Default "10" matches the array set just below: stage 1 open, stage 2 locked.
        if (!PlayerPrefs.HasKey("OpenedLevels"))
        {
            PlayerPrefs.SetString("OpenedLevels", "10");
            openedLevels = new int[2];
            openedLevels[0] = 1;
            openedLevels[1] = 0;
        }else if (PlayerPrefs.HasKey("OpenedLevels"))
        {
            levelsString = PlayerPrefs.GetString("OpenedLevels");
            // Subtracting 48, the code of '0', turns each digit character into its number, e.g.
            // "10" becomes [1,0]. The stored string must be no longer than the array, or indexing
            // throws.
            for (int i = 0; i < levelsString.Length; i++)
            {
                openedLevels[i] = levelsString[i]-48;
            }
        }
        
        if (!PlayerPrefs.HasKey("OpenedPlanes"))
        {
            // Default "100" matches the array below: only plane 0 is open.
            PlayerPrefs.SetString("OpenedPlanes", "100");
            openedPlanes = new int[3];
            openedPlanes[0] = 1;
            openedPlanes[1] = 0;
            openedPlanes[2] = 0;
        }else if (PlayerPrefs.HasKey("OpenedPlanes"))
        {
            planesString = PlayerPrefs.GetString("OpenedPlanes");
            for (int i = 0; i < planesString.Length; i++)
            {
                openedPlanes[i] = planesString[i] - 48;
            }
        }
        // A missing key stores "000" but leaves firstPlane at its field values, which are zero
        // unless set in the Inspector.
        if (!PlayerPrefs.HasKey("1PlaneChar"))
        {
            PlayerPrefs.SetString("1PlaneChar", "000");
        }else if (PlayerPrefs.HasKey("1PlaneChar"))
        {
            firstPlaneString = PlayerPrefs.GetString("1PlaneChar");
            // Same one-digit-per-stat parse as the unlock strings; upgrade levels stop at 9, so
            // each stat fits one character.
            for (int i = 0; i < firstPlaneString.Length; i++)
            {
                firstPlane[i] = firstPlaneString[i] - 48;
            }
        }
        
        if (!PlayerPrefs.HasKey("2PlaneChar"))
        {
            PlayerPrefs.SetString("2PlaneChar", "000");
        }else if (PlayerPrefs.HasKey("2PlaneChar"))
        {
            secondPlaneString = PlayerPrefs.GetString("2PlaneChar");
            for (int i = 0; i < secondPlaneString.Length; i++)
            {
                secondPlane[i] = secondPlaneString[i] - 48;
            }
        }
        
        if (!PlayerPrefs.HasKey("3PlaneChar"))
        {
            PlayerPrefs.SetString("3PlaneChar", "000");
        }else if (PlayerPrefs.HasKey("3PlaneChar"))
        {
            thirdPlaneString = PlayerPrefs.GetString("3PlaneChar");
            for (int i = 0; i < thirdPlaneString.Length; i++)
            {
                thirdPlane[i] = thirdPlaneString[i] - 48;
            }
        }

        if (!PlayerPrefs.HasKey("SelectedPlaneAmmo"))
        {
            PlayerPrefs.SetInt("SelectedPlaneAmmo", 0);
        }else if (PlayerPrefs.HasKey("SelectedPlaneAmmo"))
        {
            selectedPlaneAmmo = PlayerPrefs.GetInt("SelectedPlaneAmmo");
        }
        if (!PlayerPrefs.HasKey("SelectedPlaneSpeed"))
        {
            PlayerPrefs.SetInt("SelectedPlaneSpeed", 0);
        }else if (PlayerPrefs.HasKey("SelectedPlaneSpeed"))
        {
            selectedPlaneSpeed = PlayerPrefs.GetInt("SelectedPlaneSpeed");
        }
        if (!PlayerPrefs.HasKey("SelectedPlaneHull"))
        {
            PlayerPrefs.SetInt("SelectedPlaneHull", 0);
        }else if (PlayerPrefs.HasKey("SelectedPlaneHull"))
        {
            selectedPlaneHull = PlayerPrefs.GetInt("SelectedPlaneHull");
        }


        // With the saved choice on, Google Play Games is activated and sign-in is started right
        // away. The result of the sign-in is ignored.
        if (usingSocial)
        {
            GooglePlayGames.PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) => {});
        }
    }

	/// <summary>
	/// Handles a completed store purchase. Unlock-all adds 200000 coins and stores "11" and "111"
	/// so every stage and plane is open; the half pack adds 100000 coins. Any other SKU changes
	/// nothing. Each change is written to PlayerPrefs at once.
	/// </summary>
	void purchaseSucceededEvent (OnePF.Purchase purchase) {
		if (purchase.Sku == SKU_ALL) {//player purchased unlock all
			money += 200000;
			PlayerPrefs.SetInt("PlayerMoney", money);
			PlayerPrefs.SetString("OpenedLevels", "11");
			openedLevels = new int[2];
			openedLevels[0] = 1;
			openedLevels[1] = 1;

			PlayerPrefs.SetString("OpenedPlanes", "111");
			openedPlanes = new int[3];
			openedPlanes[0] = 1;
            openedPlanes[1] = 1;
            openedPlanes[2] = 1;
			PlayerPrefs.SetInt("AllUnlocked", 1);
			allUnlocked = 1;
		} else if (purchase.Sku == SKU_HALF) {
			money += 100000;
			PlayerPrefs.SetInt("PlayerMoney", money);
		}
	}
    
    /// <summary>
    /// Draws the current screen. Unity calls this several times per frame, once for each GUI event.
    /// The screen blocks are separate if statements in a fixed order, so a switch to a screen
    /// further down is drawn in the same call, while a switch to one higher up shows on the next
    /// call.
    /// </summary>
    void  OnGUI (){
		GUI.skin = myGUISkin;
        GUI.Box(new Rect(5, 5, Screen.width - 10, Screen.height - 10), string.Empty);
        
        // Coin icon and balance in the top-left corner, drawn on every screen. The balance label
        // uses double size before all fonts are set back to fontSize for the rest of the screen.
        GUI.DrawTexture(new Rect(10, 10, fontSize*2, fontSize*2), coinsTexture,ScaleMode.ScaleToFit);
        
        GUI.skin.label.fontSize = fontSize*2;
        GUI.Label(new Rect(fontSize * 2 + 20, 5, Screen.width - 10, Screen.height / 7), string.Empty +
            money);
        
        
        GUI.skin.button.fontSize = GUI.skin.box.fontSize = GUI.skin.label.fontSize = fontSize;
        
        if (menuString=="SwitchSocial")
        {
            // Escape closes the prompt without saving a choice. Setting escapeButtonTime here also
            // keeps the MainMenu block below, which runs in this same call, from treating the same
            // key release as a quit.
            if(Input.GetKeyUp(KeyCode.Escape) && escapeButtonTime+0.5f<Time.time)
            {
                escapeButtonTime = Time.time;
                menuString="MainMenu";
            }
            // Start always creates this key, so normally only the else branch runs. If the key is
            // missing, this pass writes it and draws no prompt.
            if(!PlayerPrefs.HasKey("Social"))
            {
                PlayerPrefs.SetInt("Social", 0);
            }else if(PlayerPrefs.HasKey("Social"))
            {
                GUI.Label(new Rect(Screen.width/4, fontSize*2, Screen.width/2, 150), "\n \n Enable \n"+
                "Google Play services?");

                // Yes saves the choice and does the same Google Play activation and sign-in that
                // Start does on later launches.
                if(GUI.Button(new Rect(20, Screen.height/3, Screen.height*2/5, Screen.height*3/10), "Yes"))
                {
                    PlayerPrefs.SetInt("Social", 1);
                    usingSocial = true;
                    menuString="MainMenu";
                    GooglePlayGames.PlayGamesPlatform.Activate();
                    Social.localUser.Authenticate((bool success) => {});
                }
                // No button mirrors Yes: it is placed 20 pixels in from the right edge.
                if(GUI.Button(new Rect(Screen.width-Screen.height*2/5-20, Screen.height/3, Screen.height*2/5, Screen.height*3/10), "No"))
                {
                    PlayerPrefs.SetInt("Social", 0);
                    usingSocial = false;
                    menuString="MainMenu";
                }

            }
        }
        
        if (menuString=="MainMenu")
        {
            // Escape on the main menu quits. The 0.5 s guard stops an Escape that just closed
            // another screen, in this call or another OnGUI call of the same frame, from also
            // quitting.
            if(Input.GetKeyUp(KeyCode.Escape) && escapeButtonTime+0.5<Time.time)//android main menu exit
            {
                escapeButtonTime = Time.time;
                Application.Quit();
            }

            //plane picker
            
            if (GUI.Button(new Rect(10, Screen.height/7, Screen.height*2/5, Screen.height*3/10), planeSprites[0])) 
            {
                // Picking a plane copies its upgrade levels and base upgrade cost into the
                // selected-plane fields and saves them, so later scenes read the chosen plane's
                // stats from PlayerPrefs.
                selectedPlane = 0;
                PlayerPrefs.SetInt("SelectedPlane", 0);
                selectedPlaneAmmo = firstPlane[0];
                selectedPlaneSpeed = firstPlane[1];
                selectedPlaneHull = firstPlane[2];

                costSelectedUpgr = planeUpgrCost[0];

                PlayerPrefs.SetInt("SelectedPlaneAmmo", selectedPlaneAmmo);
                PlayerPrefs.SetInt("SelectedPlaneSpeed", selectedPlaneSpeed);
                PlayerPrefs.SetInt("SelectedPlaneHull", selectedPlaneHull);
            }
            // The Upgrade button sits 10 pixels below the plane button. It selects the plane the
            // same way and then opens PlaneStats, which needs costSelectedUpgr to be set.
            if (GUI.Button(new Rect(10, Screen.height / 7 + (Screen.height * 3 / 10) + 10, Screen.height * 2 / 5, Screen.height/10), "Upgrade"))
            {
                selectedPlane = 0;
                PlayerPrefs.SetInt("SelectedPlane", 0);
                selectedPlaneAmmo = firstPlane[0];
                selectedPlaneSpeed = firstPlane[1];
                selectedPlaneHull = firstPlane[2];

                costSelectedUpgr = planeUpgrCost[0];

                PlayerPrefs.SetInt("SelectedPlaneAmmo", selectedPlaneAmmo);
                PlayerPrefs.SetInt("SelectedPlaneSpeed", selectedPlaneSpeed);
                PlayerPrefs.SetInt("SelectedPlaneHull", selectedPlaneHull);
                menuString = "PlaneStats";
            }

            // A locked plane is drawn as a disabled, greyed button that can't be clicked, with a
            // BUY button below it that opens the purchase screen.
            if (openedPlanes[1] == 1)
            {
                if (GUI.Button(new Rect(Screen.width / 2 - Screen.height / 5, Screen.height / 7, Screen.height * 2 / 5, Screen.height * 3 / 10), planeSprites[1])) 
                {
                    selectedPlane = 1;
                    PlayerPrefs.SetInt("SelectedPlane", 1);

                    selectedPlaneAmmo = secondPlane[0];
                    selectedPlaneSpeed = secondPlane[1];
                    selectedPlaneHull = secondPlane[2];

                    costSelectedUpgr = planeUpgrCost[1];

                    PlayerPrefs.SetInt("SelectedPlaneAmmo", selectedPlaneAmmo);
                    PlayerPrefs.SetInt("SelectedPlaneSpeed", selectedPlaneSpeed);
                    PlayerPrefs.SetInt("SelectedPlaneHull", selectedPlaneHull);
                }
                if (GUI.Button(new Rect(Screen.width / 2 - Screen.height / 5, Screen.height / 7 +(Screen.height * 3 / 10) + 10, Screen.height * 2 / 5, Screen.height / 10), "Upgrade"))
                {
                    selectedPlane = 1;
                    PlayerPrefs.SetInt("SelectedPlane", 1);
                    selectedPlaneAmmo = secondPlane[0];
                    selectedPlaneSpeed = secondPlane[1];
                    selectedPlaneHull = secondPlane[2];

                    costSelectedUpgr = planeUpgrCost[1];

                    PlayerPrefs.SetInt("SelectedPlaneAmmo", selectedPlaneAmmo);
                    PlayerPrefs.SetInt("SelectedPlaneSpeed", selectedPlaneSpeed);
                    PlayerPrefs.SetInt("SelectedPlaneHull", selectedPlaneHull);
                    menuString = "PlaneStats";
                }
            }
            else if (openedPlanes[1] != 1) 
            {
                GUI.enabled = false;
                if (GUI.Button(new Rect(Screen.width / 2 - Screen.height / 5, Screen.height / 7, Screen.height * 2 / 5, Screen.height * 3 / 10), planeSprites[1])) ;
                GUI.enabled = true;
                // BUY saves the main menu as the return screen and opens Buy2Plane, where coins
                // are checked and spent.
                if (GUI.Button(new Rect(Screen.width / 2 - Screen.height / 5, Screen.height / 7 + (Screen.height * 3 / 10) + 10, Screen.height * 2 / 5, Screen.height / 10), "BUY: " + costPlane[1] + "coins")) {
                    tempString = menuString;
                    tempCost = costPlane[2];
                    menuString = "Buy2Plane";

                }
                GUI.enabled = true;
            }

            if (openedPlanes[2] == 1)
            {
                if (GUI.Button(new Rect(Screen.width - 10 - Screen.height * 2 / 5, Screen.height / 7, Screen.height * 2 / 5, Screen.height * 3 / 10), planeSprites[2])) 
                {
                    selectedPlane = 2;
                    PlayerPrefs.SetInt("SelectedPlane", 2);

                    selectedPlaneAmmo = thirdPlane[0];
                    selectedPlaneSpeed = thirdPlane[1];
                    selectedPlaneHull = thirdPlane[2];

                    costSelectedUpgr = planeUpgrCost[2];

                    PlayerPrefs.SetInt("SelectedPlaneAmmo", selectedPlaneAmmo);
                    PlayerPrefs.SetInt("SelectedPlaneSpeed", selectedPlaneSpeed);
                    PlayerPrefs.SetInt("SelectedPlaneHull", selectedPlaneHull);
                }
                if (GUI.Button(new Rect(Screen.width - 10 - Screen.height * 2 / 5, Screen.height / 7 + (Screen.height * 3 / 10)+ 10, Screen.height * 2 / 5, Screen.height / 10), "Upgrade"))
                {
                    selectedPlane = 2;
                    PlayerPrefs.SetInt("SelectedPlane", 2);
                    selectedPlaneAmmo = thirdPlane[0];
                    selectedPlaneSpeed = thirdPlane[1];
                    selectedPlaneHull = thirdPlane[2];

                    costSelectedUpgr = planeUpgrCost[2];

                    PlayerPrefs.SetInt("SelectedPlaneAmmo", selectedPlaneAmmo);
                    PlayerPrefs.SetInt("SelectedPlaneSpeed", selectedPlaneSpeed);
                    PlayerPrefs.SetInt("SelectedPlaneHull", selectedPlaneHull);
                    menuString = "PlaneStats";

                }
            }
            else if (openedPlanes[2] != 1)
            {
                GUI.enabled = false;
                if (GUI.Button(new Rect(Screen.width - 10 - Screen.height * 2 / 5, Screen.height / 7, Screen.height * 2 / 5, Screen.height * 3 / 10), planeSprites[2])) ;
                GUI.enabled = true;

                // Same locked-plane flow for the third plane, opening Buy3Plane.
                if (GUI.Button(new Rect(Screen.width - 10 - Screen.height * 2 / 5, Screen.height / 7 + (Screen.height * 3 / 10) + 10, Screen.height * 2 / 5, Screen.height / 10), "BUY: " + costPlane[2] + "coins")) {
                    tempString = menuString;
                    tempCost = costPlane[2];
                    menuString = "Buy3Plane";

                }
                GUI.enabled = true;

            }

            // Bottom row splits the width into thirds: Exit on the left, Shop in the middle, Next
            // on the right, all at 5/7 of the height.
            if (GUI.Button(new Rect(Screen.width * 2 / 3, Screen.height * 5 / 7, Screen.width / 3 - 10, Screen.height / 5 - 10),"Next"))
            {
                menuString="SelectLevel";
            }

            // Reopens the Google Play services prompt so the saved choice can be changed.
            if (GUI.Button(new Rect(Screen.width - Screen.width / 5 - 10, 10, Screen.width / 5, Screen.height / 8), "Social")) 
            {
                menuString = "SwitchSocial";
            }
            // The Shop's Back button returns to the main menu through tempString.
            if (GUI.Button(new Rect(Screen.width / 3 + 5, Screen.height * 5 / 7, Screen.width / 3 - 10, Screen.height / 5 - 10),"Shop"))
            {
                menuString="Shop";
                tempString = "MainMenu";
            }
            
            if (GUI.Button(new Rect(10, Screen.height * 5 / 7, Screen.width / 3 - 10, Screen.height / 5 - 10),"Exit"))
            {
                Application.Quit();
            }
            // The marker is a square one third of the button width at the selected column's
            // top-left corner, e.g. 64 pixels on a 480-pixel-high screen.
            if (selectedPlane == 0)
            {
                GUI.DrawTexture(new Rect(10, Screen.height / 7, Screen.height * 2/15, Screen.height * 2 / 15), chosen, ScaleMode.ScaleToFit);
            }
            else if(selectedPlane == 1)
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.height / 5, Screen.height / 7, Screen.height * 2 / 15, Screen.height * 2 / 15), chosen, ScaleMode.ScaleToFit);

            }
            else if(selectedPlane == 2)
            {
                GUI.DrawTexture(new Rect(Screen.width - 10 - Screen.height * 2 / 5, Screen.height / 7, Screen.height * 2 / 15, Screen.height * 2 / 15), chosen, ScaleMode.ScaleToFit);
        
            }
        }
        // Upgrade screen for the selected plane. It is reached from an Upgrade button, or back
        // from the Shop after a failed purchase, so costSelectedUpgr is already set.
        if (menuString == "PlaneStats")
        {
            if (Input.GetKeyUp(KeyCode.Escape) && escapeButtonTime + 0.5 < Time.time)
            {
                escapeButtonTime = Time.time;
                menuString = "MainMenu";
            } 
            //ammo start
            if (GUI.Button(new Rect(10, Screen.height / 7, Screen.height * 2 / 5, Screen.height * 3 / 10), "\n\n\n AMMO LVL " + selectedPlaneAmmo))
            {

            }
            GUI.DrawTexture(new Rect(10, Screen.height / 7 + 5, Screen.height * 2 / 5, Screen.height * 1 / 6), upgradesTexture[0], ScaleMode.ScaleToFit);
            // Levels stop at 9, which keeps each stat one digit in the saved per-plane string.
            if (selectedPlaneAmmo >= 9)
            {
                GUI.Box(new Rect(10, Screen.height / 7 + (Screen.height * 3 / 10) + 10, Screen.height * 2 / 5, Screen.height / 10), "Max LVL");
            }
            else if(selectedPlaneAmmo < 9)
            {
                // Price rises by one base cost per level: with costSelectedUpgr 100, level 2 to 3
                // costs (1+2)*100 = 300.
                if (GUI.Button(new Rect(10, Screen.height / 7 + (Screen.height * 3 / 10) + 10, Screen.height * 2 / 5, Screen.height / 10), "Upgr "+ (1+selectedPlaneAmmo) * costSelectedUpgr + " C"))
                {
                    if (money >= (1+selectedPlaneAmmo) * costSelectedUpgr)
                    {
                        // The charge is worked out from the level before the increment; moving
                        // selectedPlaneAmmo++ above the subtraction would charge one step more,
                        // e.g. 400 instead of 300.
                        PlayerPrefs.SetInt("SelectedPlaneAmmo", selectedPlaneAmmo + 1);
                        money = money - ((1+selectedPlaneAmmo) * costSelectedUpgr);
                        selectedPlaneAmmo++;
                        PlayerPrefs.SetInt("PlayerMoney", money);
                        // The new level is also written into the selected plane's own array, and
                        // that array is saved again as a digit string: [2,0,1] becomes [3,0,1],
                        // saved as "301".
                        if (selectedPlane == 0)
                        {
                            firstPlane[0]++;
                            firstPlaneString = string.Empty;
                            for (int i = 0; i < firstPlane.Length; i++)
                            {
                                firstPlaneString += firstPlane[i];
                            }
                            PlayerPrefs.SetString("1PlaneChar", firstPlaneString);
                        }
                        else if (selectedPlane == 1)
                        {
                            secondPlane[0]++;
                            secondPlaneString = string.Empty;
                            for (int i = 0; i < secondPlane.Length; i++)
                            {
                                secondPlaneString += secondPlane[i];
                            }
                            PlayerPrefs.SetString("2PlaneChar", secondPlaneString);
                        }
                        else if (selectedPlane == 2)
                        {
                            thirdPlane[0]++;
                            thirdPlaneString = string.Empty;
                            for (int i = 0; i < thirdPlane.Length; i++)
                            {
                                thirdPlaneString += thirdPlane[i];
                            }
                            PlayerPrefs.SetString("3PlaneChar", thirdPlaneString);
                        }
                    }
                    else 
                    {
                        // Without enough coins the Shop opens, and its Back button returns to this
                        // screen.
                        tempString = "PlaneStats";
                        menuString = "Shop";
                    }                  

                }
            }


            GUI.enabled = true;
            //ammo end

            //speed start
            if (GUI.Button(new Rect(Screen.width / 2 - Screen.height / 5, Screen.height / 7, Screen.height * 2 / 5, Screen.height * 3 / 10), "\n\n\n PWR LVL " + selectedPlaneSpeed))
            {

            }
            GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.height / 5, Screen.height / 7 + 5, Screen.height * 2 / 5, Screen.height * 1 / 6), upgradesTexture[1], ScaleMode.ScaleToFit);
            if (selectedPlaneSpeed >= 9)
            {
                GUI.Box(new Rect(Screen.width / 2 - Screen.height / 5, Screen.height / 7 + (Screen.height * 3 / 10) + 10, Screen.height * 2 / 5, Screen.height / 10), "Max LVL");
            }
            else if(selectedPlaneSpeed < 9)
            {
                if (GUI.Button(new Rect(Screen.width / 2 - Screen.height / 5, Screen.height / 7 + (Screen.height * 3 / 10) + 10, Screen.height * 2 / 5, Screen.height / 10), "Upgr "+ (1+selectedPlaneSpeed) * costSelectedUpgr + " C"))
                {
                    // Same pre-increment charge as ammo, e.g. speed level 4 with base cost 50
                    // costs 250 coins.
                    if (money >= (1+selectedPlaneSpeed) * costSelectedUpgr)
                    {
                        PlayerPrefs.SetInt("SelectedPlaneSpeed", selectedPlaneSpeed + 1);
                        money = money - ((1+selectedPlaneSpeed) * costSelectedUpgr);
                        selectedPlaneSpeed++;
                        PlayerPrefs.SetInt("PlayerMoney", money);

                        if (selectedPlane == 0)
                        {
                            firstPlane[1]++;
                            firstPlaneString = string.Empty;
                            for (int i = 0; i < firstPlane.Length; i++)
                            {
                                firstPlaneString += firstPlane[i];
                            }
                            PlayerPrefs.SetString("1PlaneChar", firstPlaneString);
                        }
                        else if (selectedPlane == 1)
                        {
                            secondPlane[1]++;
                            secondPlaneString = string.Empty;
                            for (int i = 0; i < secondPlane.Length; i++)
                            {
                                secondPlaneString += secondPlane[i];
                            }
                            PlayerPrefs.SetString("2PlaneChar", secondPlaneString);
                        }
                        else if (selectedPlane == 2)
                        {
                            thirdPlane[1]++;
                            thirdPlaneString = string.Empty;
                            for (int i = 0; i < thirdPlane.Length; i++)
                            {
                                thirdPlaneString += thirdPlane[i];
                            }
                            PlayerPrefs.SetString("3PlaneChar", thirdPlaneString);
                        }
                    }
                    else
                    {
                        tempString = "PlaneStats";
                        menuString = "Shop";
                    }

                }
            }


            GUI.enabled = true;
            //speed end

            //hull start
            if (GUI.Button(new Rect(Screen.width - 10 - Screen.height * 2 / 5, Screen.height / 7, Screen.height * 2 / 5, Screen.height * 3 / 10), "\n\n\n HULL LVL " + selectedPlaneHull))
            {

            }
            GUI.DrawTexture(new Rect(Screen.width - 10 - Screen.height * 2 / 5, Screen.height / 7 + 5, Screen.height * 2 / 5, Screen.height * 1 / 6), upgradesTexture[2], ScaleMode.ScaleToFit);
            if (selectedPlaneHull >= 9)
            {
                GUI.Box(new Rect(Screen.width - 10 - Screen.height * 2 / 5, Screen.height / 7 + (Screen.height * 3 / 10) + 10, Screen.height * 2 / 5, Screen.height / 10), "Max LVL");
            }
            else if (selectedPlaneHull < 9)
            {
                if (GUI.Button(new Rect(Screen.width - 10 - Screen.height * 2 / 5, Screen.height / 7 + (Screen.height * 3 / 10) + 10, Screen.height * 2 / 5, Screen.height / 10), "Upgr "+(1+selectedPlaneHull) * costSelectedUpgr +" C"))
                {
                    // Same check and charge: hull level 0 costs exactly one base upgrade cost.
                    if (money >= (1+selectedPlaneHull )* costSelectedUpgr)
                    {
                        PlayerPrefs.SetInt("SelectedPlaneHull", selectedPlaneHull + 1);
                        money = money - ((1+selectedPlaneHull) * costSelectedUpgr);
                        selectedPlaneHull++;
                        PlayerPrefs.SetInt("PlayerMoney", money);
                        if (selectedPlane == 0)
                        {
                            firstPlane[2]++;
                            firstPlaneString = string.Empty;
                            for (int i = 0; i < firstPlane.Length; i++)
                            {
                                firstPlaneString += firstPlane[i];
                            }
                            PlayerPrefs.SetString("1PlaneChar", firstPlaneString);
                        }
                        else if (selectedPlane == 1)
                        {
                            secondPlane[2]++;
                            secondPlaneString = string.Empty;
                            for (int i = 0; i < secondPlane.Length; i++)
                            {
                                secondPlaneString += secondPlane[i];
                            }
                            PlayerPrefs.SetString("2PlaneChar", secondPlaneString);
                        }
                        else if (selectedPlane == 2)
                        {
                            thirdPlane[2]++;
                            thirdPlaneString = string.Empty;
                            for (int i = 0; i < thirdPlane.Length; i++)
                            {
                                thirdPlaneString += thirdPlane[i];
                            }
                            PlayerPrefs.SetString("3PlaneChar", thirdPlaneString);
                        }
                    }
                    else
                    {
                        tempString = "PlaneStats";
                        menuString = "Shop";
                    }

                }
            }

            GUI.enabled = true;
            //hull end

            if (GUI.Button(new Rect(10, Screen.height * 5 / 7, Screen.width / 3 - 10, Screen.height / 5 - 10), "Back"))
            {
                menuString = "MainMenu";
            }
            if (GUI.Button(new Rect(Screen.width * 2 / 3, Screen.height * 5 / 7, Screen.width / 3 - 10, Screen.height / 5 - 10), "Next"))
            {
                menuString = "SelectLevel";
            }
        }
        
        // Purchase screen for the second plane. The BUY button is disabled while coins are short;
        // the Shop button next to it leads to coin packs.
        if (menuString=="Buy2Plane")
        {
            if(Input.GetKeyUp(KeyCode.Escape) && escapeButtonTime+0.5<Time.time)
            {
                escapeButtonTime = Time.time;
                menuString = "MainMenu";
            }    
            GUI.Label(new Rect(Screen.width/3, 70, Screen.width/2, 100), "Buy 2nd Plane?");
            if (money < costPlane[1])
            {
                GUI.enabled = false;
                if(GUI.Button(new Rect(Screen.width/8, Screen.height/4, Screen.height/3, Screen.height/3), "BUY:\n" +
                        costPlane[1] +
                        "Coins"))
                {

                }
                GUI.enabled = true;
                    

            }
            else if(money>=costPlane[1])
            {
                if(GUI.Button(new Rect(Screen.width/8, Screen.height/4, Screen.height/3, Screen.height/3), "BUY:\n" +
                    costPlane[1] +
                    "Coins"))
                {
                    // The unlock goes into the array first, and the whole array is then saved as a
                    // string, e.g. [1,1,0] becomes "110".
                    openedPlanes[1] = 1;
                    // The achievement is reported on the first plane bought while this component
                    // lives; the result callback is ignored.
                    if(!planeBuyer)
                    {
                        planeBuyer = true;
                        Social.ReportProgress("YOUR_ACHIEVEMENT_ID", 100.0f, (bool success) => { });
                    }
                    money = money-costPlane[1];
                    PlayerPrefs.SetInt("PlayerMoney", money);
                    planesString = string.Empty;
                    for (int x = 0; x < openedPlanes.Length; x++)
                    {
                        planesString = planesString + openedPlanes[x].ToString();
                    }
                    PlayerPrefs.SetString("OpenedPlanes", planesString);
                    // Writes the new unlock string to the Unity console.
                    print(planesString);
                    // The bought plane becomes the selected one and its base upgrade cost is
                    // loaded for PlaneStats.
                    selectedPlane = 1;
                    PlayerPrefs.SetInt("SelectedPlane", 1);

                    costSelectedUpgr = planeUpgrCost[1];

                    PlayerPrefs.SetInt("SelectedPlaneAmmo", 0);
                    PlayerPrefs.SetInt("SelectedPlaneSpeed", 0);
                    PlayerPrefs.SetInt("SelectedPlaneHull", 0);
                    // Goes back to the main menu, the screen whose BUY button opens this prompt.
                    menuString = "MainMenu";
                    
                }          
            }

            // The Shop's Back button returns to this purchase screen.
            if(GUI.Button(new Rect(Screen.width-Screen.height/3-Screen.width/8, Screen.height/4, Screen.height/3, Screen.height/3), "Shop"))
            {
                tempString = menuString;
                menuString = "Shop";
            }
                
            
            if (GUI.Button(new Rect(10, Screen.height * 5 / 7, Screen.width / 3 - 10, Screen.height / 5 - 10), "Back"))
            {
                menuString="MainMenu";
            }

        }
        // Same purchase flow as Buy2Plane for the third plane, index 2.
        if (menuString == "Buy3Plane")
        {
            if (Input.GetKeyUp(KeyCode.Escape) && escapeButtonTime + 0.5 < Time.time)
            {
                escapeButtonTime = Time.time;
                menuString = "MainMenu";
            }
            GUI.Label(new Rect(Screen.width / 3, 70, Screen.width / 2, 100), "Buy 3nd Plane?");
            if (money < costPlane[2])
            {
                GUI.enabled = false;
                if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 4, Screen.height / 3, Screen.height / 3), "BUY:\n" +
                        costPlane[2] +
                        "Coins"))
                {

                }
                GUI.enabled = true;


            }
            else if (money >= costPlane[2])
            {
                if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 4, Screen.height / 3, Screen.height / 3), "BUY:\n" +
                    costPlane[2] +
                    "Coins"))
                {
                    // Sets the unlock flag before the string is rebuilt below, so the saved string
                    // includes it.
                    openedPlanes[2] = 1;
                    if (!planeBuyer)
                    {
                        planeBuyer = true;
                        Social.ReportProgress("YOUR_ACHIEVEMENT_ID", 100.0f, (bool success) => { });
                    }
                    money = money - costPlane[2];
                    PlayerPrefs.SetInt("PlayerMoney", money);

                    PlayerPrefs.SetInt("SelectedPlaneAmmo", 0);
                    PlayerPrefs.SetInt("SelectedPlaneSpeed", 0);
                    PlayerPrefs.SetInt("SelectedPlaneHull", 0);

                    planesString = string.Empty;
                    for (int x = 0; x < openedPlanes.Length; x++)
                    {
                        planesString = planesString + openedPlanes[x].ToString();
                    }

                    PlayerPrefs.SetString("OpenedPlanes", planesString);
                    print(planesString);
                    selectedPlane = 2;
                    PlayerPrefs.SetInt("SelectedPlane", 2);
                    costSelectedUpgr = planeUpgrCost[2];
                    menuString = "MainMenu";
                    
                }
            }

            // The Shop's Back button returns here.
            if (GUI.Button(new Rect(Screen.width - Screen.height / 3 - Screen.width / 8, Screen.height / 4, Screen.height / 3, Screen.height / 3), "Shop"))
            {
                tempString = menuString;
                menuString = "Shop";
            }


            if (GUI.Button(new Rect(10, Screen.height * 5 / 7, Screen.width / 3 - 10, Screen.height / 5 - 10), "Back"))
            {
                menuString = "MainMenu";
            }

        }
        
        // Purchase screen for stage 2. Escape returns to the main menu, while Back returns to
        // stage selection.
        if (menuString=="Buy2Lvl")
        {
            if(Input.GetKeyUp(KeyCode.Escape) && escapeButtonTime+0.5<Time.time)
            {
                escapeButtonTime = Time.time;
                menuString = "MainMenu";
            }    
            GUI.Label(new Rect(Screen.width/3, 70, Screen.width/2, 100), "Buy 2nd Level?");
            if (money < costSecondLevel)
            {
                GUI.enabled = false;
                if(GUI.Button(new Rect(Screen.width/8, Screen.height/4, Screen.height/3, Screen.height/3), "BUY\n " +
                        costSecondLevel + "Coins"))
                {

                }
                GUI.enabled = true;
                    

            }
            else if(money>=costSecondLevel)
            {
                if(GUI.Button(new Rect(Screen.width/8, Screen.height/4, Screen.height/3, Screen.height/3), "BUY\n " +
                    costSecondLevel +
                    "Coins"))
                {
                    // Opens stage 2 and saves the flags as a string, [1,1] as "11", then goes back
                    // to stage selection, where the "2 stage" button now appears.
                    openedLevels[1] = 1;
                    money = money-costSecondLevel;
                    PlayerPrefs.SetInt("PlayerMoney", money);
                    levelsString = string.Empty;
                    for (int z = 0; z < openedLevels.Length; z++)
                    {
                        levelsString = levelsString + openedLevels[z].ToString();
                    }
                    PlayerPrefs.SetString("OpenedLevels", levelsString);
                    menuString="SelectLevel";
                    
                }          
            }
            
            if(GUI.Button(new Rect(Screen.width-Screen.height/3-Screen.width/8, Screen.height/4, Screen.height/3, Screen.height/3), "Shop"))
            {
                tempString = menuString;
                menuString = "Shop";
            }
                
            
            if (GUI.Button(new Rect(10, Screen.height * 5 / 7, Screen.width / 3 - 10, Screen.height / 5 - 10), "Back"))
            {
                menuString="SelectLevel";
            }

        }
        // Coin shop. Escape always returns to the main menu, and Back returns to the screen saved
        // in tempString.
        if (menuString == "Shop")
        {
            GUI.Label(new Rect(Screen.width/3, 70, Screen.width/2, 100), "SHOP");
            if(Input.GetKeyUp(KeyCode.Escape) && escapeButtonTime+0.5<Time.time)
            {
                escapeButtonTime = Time.time;
                menuString = "MainMenu";
            }
            // Only starts the store purchase. Coins and unlocks arrive later in
            // purchaseSucceededEvent, if the purchase succeeds.
            if (GUI.Button(new Rect(20, Screen.height / 4, Screen.height / 2, Screen.height / 3), "Unlock all\nGet 200 000 Coins\nfor 1,99$")) {
			OnePF.OpenIAB.purchaseProduct (SKU_ALL, string.Empty);
            }
            
            if (GUI.Button(new Rect(Screen.width - Screen.height / 3 - Screen.width / 8, Screen.height / 4, Screen.height / 2, Screen.height / 3), "Get 100 000 coins\nfor 0,99$"))
            {
            OnePF.OpenIAB.purchaseProduct (SKU_HALF, string.Empty);
            }


            
            if (GUI.Button(new Rect(10, Screen.height * 5 / 7, Screen.width / 3 - 10, Screen.height / 5 - 10), "Back"))
            {
                menuString=tempString;
            }

        }
        // Stage selection. Stage 1 is always playable; stage 2 needs its unlock flag.
        if (menuString == "SelectLevel")
        {
            
            GUI.Label(new Rect(Screen.width/3, 70, Screen.width/2, 100), "Select level");
            if(Input.GetKeyUp(KeyCode.Escape) && escapeButtonTime+0.5f<Time.time)
            {
                escapeButtonTime = Time.time;
                menuString = "MainMenu";
            }
            if(GUI.Button(new Rect(Screen.width/8, Screen.height/4, Screen.height/3, Screen.height/3), "1 stage"))
            {
                // The first start of stage 1 loads the "Toturial" scene by name and saves
                // FirstGame as 1; later starts load build index 1.
                if(firstGame==0)
                {
                    firstGame=1;
                    PlayerPrefs.SetInt("FirstGame", firstGame);
                    Application.LoadLevel("Toturial");
                }
                else
                {
                    Application.LoadLevel(1);
                }
                
            }


            // While stage 2 is locked, its button opens the Buy2Lvl screen instead of loading the
            // scene.
            if (openedLevels[1] == 0)
            {
                if (GUI.Button(new Rect(Screen.width - Screen.height / 3 - Screen.width / 8, Screen.height / 4, Screen.height / 3, Screen.height / 3), "Unlock 2lvl \n"+costSecondLevel+"Coins"))
                {
                    tempString = menuString;
                    tempCost = costSecondLevel;
                    menuString = "Buy2Lvl";                   
                }
            }
            else if (openedLevels[1] != 0)
            {
                // Unlocked stage 2 loads build index 2.
                if (GUI.Button(new Rect(Screen.width - Screen.height / 3 - Screen.width / 8, Screen.height / 4, Screen.height / 3, Screen.height / 3), "2 stage"))
                    {
                        Application.LoadLevel(2);
                    }
            }
            
            if (GUI.Button(new Rect(10, Screen.height * 5 / 7, Screen.width / 3 - 10, Screen.height / 5 - 10), "Back"))
            {
                menuString="MainMenu";
            }

        }

    }
    
    /// <summary>
    /// Has no per-frame work; input and screen changes are handled in OnGUI.
    /// </summary>
    void  Update (){

    }
}
