/*
 * Flies the player's plane from an on-screen joystick, fires three weapons on cooldown timers,
 * takes collision damage, tracks score, money and level, and draws the HUD, pause shop and
 * game-over screens with Unity's immediate-mode GUI. Start reads the saved plane choice and
 * upgrade levels from PlayerPrefs and derives hull, ammo and fire intervals from the per-plane
 * stock arrays. The Shoot* callbacks only set flags; Update reads them together with the cooldown
 * timers that OnGUI also draws as recharge bars. The paused and dead flags gate both Update and
 * OnGUI. Money is written back to PlayerPrefs on purchases, exits, restarts and game over.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SocialPlatforms;

public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Indexed by selectedPlane; planeSpriteBroken replaces the normal sprite once health drops to
	/// half or less.
	/// </summary>
	public Sprite[] planeSprite = new Sprite[3];
	public Sprite[] planeSpriteBroken = new Sprite[3];

	public int damageCollision;
	public float health;
	public float healthMax;

	public int bombMaxAmmo;
	public int rocketMaxAmmo;
	/// <summary>
	/// Score thresholds indexed by the current level; AddScore stops levelling once level reaches
	/// the array length.
	/// </summary>
	public int[] levelIncrement = new int[10];
	/// <summary>
	/// Base values per plane, indexed by selectedPlane, which Start scales by the saved upgrade
	/// levels.
	/// </summary>
	public int[] stockAmmo = new int[3];
	public float[] stockPower = new float[3];
	public float[] stockHull = new float[3];

	/// <summary>
	/// Each stays 0 when its PlayerPrefs key is missing, so a fresh install uses the first plane
	/// with no upgrades.
	/// </summary>
	private int selectedPlane;
	private int selectedPlaneAmmo;
	private int selectedPlaneHull;
	private int selectedPlaneSpeed;

	/// <summary>
	/// Set when Escape opened the pause screen, so a second Escape while paused leaves to scene 0.
	/// </summary>
	private bool escapeButtonPressed;
	
	private GameObject damageGO;
	private ParticleSystem damageEmitter;

	private bool levelUPLabel;
	/// <summary>
	/// Counts down from levelUPT while the level label shows; it is decreased on each OnGUI call,
	/// and Unity can make several such calls per frame.
	/// </summary>
	private float levelUpTimer;
	public float levelUPT;

	/// <summary>
	/// Lerp factor applied once per Update between the current and target velocity; Lerp clamps it
	/// to 0..1.
	/// </summary>
	public float reaction;
	public float minSpeed;
	public float speedIncrement;
	public float attitudeIncrement;
	public Texture rechargeTex;
	public Texture rechargeTexFill;
	/// <summary>
	/// Used as the y component of the velocity vector, not as an angle.
	/// </summary>
	private float flyAngle;
	private float flySpeed;
	private Vector2 flyVelocityNew;
	private Vector2 flyVelocityCurrent;
	private Vector2 flyVelocity;

	private AudioSource propeller;
	private GameObject propellerGO;
	public AudioClip[] planeSound;

	public AudioClip shootBombSnd;
	public AudioClip shootGunSnd;
	public AudioClip[] shootRocketSnd;

	public AudioClip[] hit;
	/// <summary>
	/// Index of the hit clip for the next ApplyDamage; soundRandom does the same for the rocket
	/// clips.
	/// </summary>
	int hitSndRndm;
	int soundRandom;

	private GameObject adGameObj;
	private MyAdvertisment adScript;
	private bool adShown;

	/// <summary>
	/// Price of one bomb or rocket purchase in the pause menu.
	/// </summary>
	public int ammoCost;

	/// <summary>
	/// Together with collisionRate, this blocks further collision damage until collisionRate
	/// seconds have passed, and it times the red flash in Update.
	/// </summary>
	private float lastCollisionTime;
	public float collisionRate;
	private bool collided;
	/// <summary>
	/// Phase timer of the flash: tinted below 0.2, white up to 0.4, then back to 0.
	/// </summary>
	public float collisionLightning;


	public float bulletStandartDamage;
	public float bulletStandartFrequency;
	public float bulletDamage;
	public float bulletFrequency;
	/// <summary>
	/// Each *DeltaTime holds seconds since that weapon last fired; it is compared with the matching
	/// *Frequency, which is a period in seconds rather than a rate.
	/// </summary>
	private float bulletTime;
	private float bulletDeltaTime;
	public Transform bullet;

	public int bombAmmo;
	public float bombDamage;
	public float bombRadius;
	public float bombFrequency;
	private float bombTime;
	private float bombDeltaTime;
	private BombScript scriptBomb;
	public Transform bomb;

	public int rocketAmmo;
	public float rocketDamage;
	public float rocketRadius;
	public float rocketFrequency;
	private float rocketTime;
	private float rocketDeltaTime;
	private RocketScript scriptRocket;
	public Transform rocket;

	private bool rocketScroll;

	public GeneratorOfPeoples generator;

	public Texture[] guiTextures;
	public GUISkin myGUISkin;

	public int score;
	private int shootedBullets;
	private int shootedRockets;
	private int shootedBombs;
	public int money;
	public int level;
	public float levelIncInc;
	/// <summary>
	/// Not reset on level up here, so the levelIncrement entries work as cumulative score totals.
	/// </summary>
	private int scoreOnThisLevel;

	private bool shootingGun;
	private bool shootingRocket;
	private bool shootingBomb;

	/// <summary>
	/// Chosen in Start from screen height; it sets text size and also the pixel size of the HUD
	/// icons and bars.
	/// </summary>
	private int fontSize;
	public int smallFont;
	public int bigFont;

	public Joystick moveTouchPad;
	private bool paused;
	private Transform thisTransform;

	private GameObject spawn;
	private float fallSpeed;
	private Quaternion playerAngle;

	private Vector3 lookRotation;
	private float rot;
	private bool dead;

	private SpriteRenderer rend;

	// Use this for initialization
	void Start ()
	{
		// The ad object is optional and null-checked, but Propeller, PlayerSpawn,
		// GeneratorOfPeoples and DamageParticle must exist in the scene or the GetComponent calls
		// throw.
		propellerGO = GameObject.Find("Propeller");
		propeller = propellerGO.GetComponent<AudioSource>();

		shootedBullets = 0;
		shootedRockets = 0;
		shootedBombs = 0;
		
		//Ads
		adGameObj = GameObject.Find("AdObj");
		if(adGameObj != null) {
			adScript = adGameObj.GetComponent<MyAdvertisment>();
			adScript.Hide();
		}
		adShown = false;

		//Determine font size for right display
		if(Screen.height > 550) {
			fontSize = bigFont;
		} else {
			fontSize = smallFont;
		}

		//Stats
		money = PlayerPrefs.GetInt("PlayerMoney");
		if(PlayerPrefs.HasKey("SelectedPlane")) {
			selectedPlane = PlayerPrefs.GetInt("SelectedPlane");
		}
		if(PlayerPrefs.HasKey("SelectedPlaneAmmo")) {
			selectedPlaneAmmo = PlayerPrefs.GetInt("SelectedPlaneAmmo");
		}
		if(PlayerPrefs.HasKey("SelectedPlaneSpeed")) {
			selectedPlaneSpeed = PlayerPrefs.GetInt("SelectedPlaneSpeed");
		}
		if(PlayerPrefs.HasKey("SelectedPlaneHull")) {
			selectedPlaneHull = PlayerPrefs.GetInt("SelectedPlaneHull");
		}

		rend = GetComponent<SpriteRenderer>();
		rend.sprite = planeSprite[selectedPlane];

		// Time.timeScale is then reset to 1, because it is a global setting that pause (0) and
		// death (easing toward 0.1) leave changed across a scene reload.
		moveTouchPad.Enable();

		//Start game
		Time.timeScale = 1.0f;
		
		//transform ref	
		thisTransform = GetComponent<Transform>();
		
		//Spawning to right position
		spawn = GameObject.Find("PlayerSpawn");
		transform.position = spawn.transform.position;
		
		//Get Generator
		generator = GameObject.Find("GeneratorOfPeoples").GetComponent<GeneratorOfPeoples>();
		// Hands the inspector's starting level to the generator; later increases go through
		// AddLevel.
		generator.level = level;
		
		//Damage particles
		damageGO = GameObject.Find("DamageParticle");
		damageEmitter = damageGO.GetComponent<ParticleSystem>();
		
		//Stats
		healthMax = Mathf.RoundToInt(stockHull[selectedPlane] + (stockHull[selectedPlane] * 0.1f * selectedPlaneHull));
		health = healthMax;
		bombMaxAmmo = Mathf.RoundToInt(stockAmmo[selectedPlane] * 0.5f + (stockAmmo[selectedPlane] * 0.1f * selectedPlaneAmmo));
		bombAmmo = bombMaxAmmo;
		rocketMaxAmmo = Mathf.RoundToInt(stockAmmo[selectedPlane] + (stockAmmo[selectedPlane] * 0.1f * selectedPlaneAmmo));
		rocketAmmo = rocketMaxAmmo;
		// Each speed upgrade removes 5% of the base interval. Bombs use 6 times and rockets 3
		// times the gun interval. Example: stockPower 0.2 and speed 4 give gun 0.2 - 0.04 = 0.16
		// s, bomb 1.2 - 0.24 = 0.96 s and rocket 0.6 - 0.12 = 0.48 s.
		bulletFrequency = (stockPower[selectedPlane] - (stockPower[selectedPlane] * 0.05f * selectedPlaneSpeed));
		bombFrequency = (stockPower[selectedPlane] * 6 - (stockPower[selectedPlane] * 0.3f * selectedPlaneSpeed));
		rocketFrequency = (stockPower[selectedPlane] * 3 - (stockPower[selectedPlane] * 0.15f * selectedPlaneSpeed));
		//---
		propeller.clip = planeSound[selectedPlane];
		propeller.Play();
	}
	
	/// <summary>
	/// Credits score and money together, and advances at most one level per call. Example: level 0,
	/// levelIncrement[0] 100 and scoreOnThisLevel 90; adding 15 makes 105, so level becomes 1, the
	/// generator is told and the label shows for levelUPT seconds. The money is saved to
	/// PlayerPrefs only by the other paths.
	/// </summary>
	public void AddScore(int scoreAdd) {
		score = score + scoreAdd;
		money = money + scoreAdd;
		scoreOnThisLevel = scoreOnThisLevel + scoreAdd;
		if(level < levelIncrement.Length && scoreOnThisLevel >= levelIncrement[level]) {
			level ++;
			generator.AddLevel();
			levelUPLabel = true;
			levelUpTimer = levelUPT;
		}
	}

	void FixedUpdate() {
	}

	/// <summary>
	/// Ignores the player's own projectiles, explosions, the background and houses, matched by
	/// clone name or tag. On contact the other object gets full damageCollision through SendMessage
	/// and the plane takes half, using integer division (15 gives 7).
	/// </summary>
	void OnCollisionEnter2D(Collision2D victim)
	{
		if(victim.gameObject.name != "Rocket(Clone)"
		   & victim.gameObject.name != "Bomb(Clone)"
		   & victim.gameObject.name != "Bang(Clone)"
		   & victim.gameObject.name != "Bullet(Clone)"
		   & victim.gameObject.name != "Background"
		   & victim.gameObject.tag != "house") {
			if(!collided) {
				victim.gameObject.SendMessage("ApplyDamage", damageCollision, SendMessageOptions.DontRequireReceiver);
				lastCollisionTime = Time.time;
				ApplyDamage(damageCollision / 2);
				collided = true;
			}
		}
	}

	/// <summary>
	/// Repeats the Enter logic, so ongoing contact deals damage again each time Update clears
	/// collided after collisionRate seconds.
	/// </summary>
	void OnCollisionStay2D(Collision2D victim)
	{
		if(victim.gameObject.name != "Rocket(Clone)"
		   & victim.gameObject.name != "Bomb(Clone)"
		   & victim.gameObject.name != "Bang(Clone)"
		   & victim.gameObject.name != "Bullet(Clone)"
		   & victim.gameObject.name != "Background"
		   & victim.gameObject.tag != "house") {
			if(!collided) {
				victim.gameObject.SendMessage("ApplyDamage", damageCollision, SendMessageOptions.DontRequireReceiver);
				lastCollisionTime = Time.time;
				ApplyDamage(damageCollision / 2);
				collided = true;
			}
		}
	}

	/// <summary>
	/// UI button press and release callbacks only hold these flags; Update fires repeatedly while a
	/// flag stays true and its cooldown allows.
	/// </summary>
	public void ShootBomb() {
		shootingBomb = true;
	}
	public void ShootBombStop() {
		shootingBomb = false;
	}
	public void ShootRocket() {
		shootingRocket = true;
	}
	public void ShootRocketStop() {
		shootingRocket = false;
	}
	public void ShootGunStop() {
		shootingGun = false;
	}
	public void ShootGun() {
		shootingGun = true;
	}

	void OnGUI() {
		// The font sizes are set again on every call because the level label briefly changes the
		// shared label size.
		GUI.skin = myGUISkin;
		GUI.skin.button.fontSize = fontSize;
		GUI.skin.label.fontSize = fontSize;
		GUI.skin.box.fontSize = fontSize;
		
		if(levelUPLabel) {
			if(levelUpTimer > 0) {
				GUI.skin.label.fontSize = 3 * fontSize;
				GUI.Label(new Rect(Screen.width / 4, Screen.height / 3, Screen.width / 2, Screen.height / 3), "LEVEL: " + level);
				GUI.skin.label.fontSize = fontSize;
				levelUpTimer = levelUpTimer - Time.deltaTime;
			} else {
				levelUPLabel = false;
			}
		}
		
		//Pause and resume block
		GUI.DrawTexture(new Rect(10, 10, fontSize, fontSize), guiTextures[0], ScaleMode.ScaleToFit);
		GUI.Label(new Rect( fontSize + 10, 5, 250, fontSize + 10), "" + score);
		if(!paused) {
			GUI.DrawTexture(new Rect(Screen.width / 4 - fontSize - 10, 5, fontSize * 3, fontSize + 10), rechargeTex);
			// Fill width is elapsed/period of the 3*fontSize bar. Example: fontSize 30,
			// bombFrequency 0.96 and bombDeltaTime 0.48 give 45 of 90 px. The timer stops growing
			// just past the period, so the fill can exceed the bar by one frame's worth.
			GUI.DrawTexture(new Rect(Screen.width / 4 - fontSize - 10, 5, bombDeltaTime * fontSize * 3 / bombFrequency, fontSize + 10), rechargeTexFill);
			GUI.DrawTexture(new Rect(Screen.width / 4 - fontSize - 5, 10, fontSize, fontSize), guiTextures[1], ScaleMode.ScaleToFit);
			GUI.Label(new Rect(Screen.width / 4, 5, 250, fontSize + 10), "" + bombAmmo);
			GUI.DrawTexture(new Rect(Screen.width * 2 / 5 - fontSize - 10, 5, fontSize * 3, fontSize + 10), rechargeTex);
			GUI.DrawTexture(new Rect(Screen.width * 2 / 5 - fontSize - 10, 5, rocketDeltaTime * fontSize * 3 / rocketFrequency, fontSize + 10), rechargeTexFill);
			GUI.DrawTexture(new Rect(Screen.width * 2 / 5 - fontSize - 5, 10, fontSize, fontSize), guiTextures[2], ScaleMode.ScaleToFit);
			GUI.Label(new Rect(Screen.width * 2 / 5, 5, 250, fontSize + 10), "" + rocketAmmo);
			GUI.DrawTexture(new Rect(Screen.width * 11 / 20 - fontSize - 5, 10, fontSize, fontSize), guiTextures[3], ScaleMode.ScaleToFit);
			GUI.Label(new Rect(Screen.width * 11 / 20, 5, 250, fontSize + 10), "" + health + "/" + healthMax);
			GUI.Label(new Rect(Screen.width * 15 / 20, 5, 250, fontSize + 10), "LVL: " + level);
	}
		if(paused) {
			// adShown makes the ad show once per pause, not on every GUI call.
			if(!adShown) {
				if(adGameObj != null) {
					adScript.Show();
				}
				adShown = true;
			}
			
			// Rects inside the group are relative to its top-left corner.
			GUI.BeginGroup(new Rect(10, Screen.height / 8, Screen.width - 20, Screen.height * 7 / 8 - 10));
			GUI.Box(new Rect(0, 0, Screen.width - 20, Screen.height * 7 / 8 - 10), "");
			
			GUI.DrawTexture(new Rect(10, 10, fontSize, fontSize), guiTextures[0], ScaleMode.ScaleToFit);
			GUI.Label(new Rect(fontSize + 20, 10, 200, 80), "" + money);
			
			GUI.DrawTexture(new Rect(Screen.width / 4 - fontSize - 10, 15, fontSize * 3, fontSize + 10), rechargeTex);
			GUI.DrawTexture(new Rect(Screen.width / 4 - fontSize - 10, 15, bombDeltaTime * fontSize * 3 / bombFrequency, fontSize + 10), rechargeTexFill);
			GUI.DrawTexture(new Rect(Screen.width / 4 - fontSize - 5, 25, fontSize, fontSize), guiTextures[1], ScaleMode.ScaleToFit);
			GUI.Label(new Rect(Screen.width / 4, 15, 250, fontSize + 10), "" + bombAmmo);
			GUI.DrawTexture(new Rect(Screen.width * 2 / 5 - fontSize - 10, 15, fontSize * 3, fontSize + 10), rechargeTex);
			GUI.DrawTexture(new Rect(Screen.width * 2 / 5 - fontSize - 10, 15, rocketDeltaTime * fontSize * 3 / rocketFrequency, fontSize + 10), rechargeTexFill);
			GUI.DrawTexture(new Rect(Screen.width * 2 / 5 - fontSize - 5, 25, fontSize, fontSize), guiTextures[2], ScaleMode.ScaleToFit);
			GUI.Label(new Rect(Screen.width * 2 / 5, 15, 250, fontSize + 10), "" + rocketAmmo);
			GUI.DrawTexture(new Rect(Screen.width * 11 / 20 - fontSize - 5, 25, fontSize, fontSize), guiTextures[3], ScaleMode.ScaleToFit);
			GUI.Label(new Rect(Screen.width * 11 / 20, 15, 250, fontSize + 10), "" + health + "/" + healthMax);
			GUI.Label(new Rect(Screen.width * 15 / 20, 15, 250, fontSize + 10), "LVL: " + level);

			//Ammo menu
			if(GUI.Button(new Rect(10, Screen.height * 1 / 7, Screen.width * 1 / 5, Screen.height * 1 / 4), "Bbombs \n" + ammoCost + " coins")) {
				// Buys 5 bombs while at least 5 below the maximum. Closer to the maximum it fills
				// to max for the full price, and at max nothing happens. Example: max 14 and ammo
				// 11 give 14. Money is saved at once.
				if(bombAmmo <= bombMaxAmmo - 5 & money >= ammoCost) {
					money = money - ammoCost;
					bombAmmo = bombAmmo + 5;
					PlayerPrefs.SetInt("PlayerMoney", money);
				} else if (bombAmmo < bombMaxAmmo & bombAmmo > bombMaxAmmo - 5 & money >= ammoCost) {
					money = money - ammoCost;
					bombAmmo = bombMaxAmmo;
					PlayerPrefs.SetInt("PlayerMoney", money);
				}
			}
			
			if(GUI.Button(new Rect(Screen.width / 2 - Screen.width / 10 - 10, Screen.height * 1 / 7, Screen.width * 1 / 5, Screen.height * 1 / 4), "Rockets \n" + ammoCost + " coins")) {
				// Same rules as bombs but in steps of 10 rockets.
				if(rocketAmmo <= rocketMaxAmmo - 10 & money >= ammoCost) {
					money = money - ammoCost;
					rocketAmmo = rocketAmmo + 10;
					PlayerPrefs.SetInt("PlayerMoney", money);
				} else if (rocketAmmo < rocketMaxAmmo & rocketAmmo > rocketMaxAmmo - 10 & money >= ammoCost) {
					money = money - ammoCost;
					rocketAmmo = rocketMaxAmmo;
					PlayerPrefs.SetInt("PlayerMoney", money);
				}
			}
			
			if(GUI.Button(new Rect(10, Screen.height * 5 / 8, Screen.width * 1 / 5, Screen.height * 1 / 8), "Exit")) {
				PlayerPrefs.SetInt("PlayerMoney", money);
				Application.LoadLevel(0);
			}

			// Reports the fired counts to the Play Games achievements before reloading the current
			// scene; the callbacks ignore the result.
			if(GUI.Button(new Rect(Screen.width / 2 - Screen.width / 10 - 10, Screen.height * 5 / 8, Screen.width * 1 / 5, Screen.height * 1 / 8), "Restart")) {

				PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_BULLETS", shootedBullets, (bool success) => {
				});
				PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_ROCKETS", shootedRockets, (bool success) => {
				});
				PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_BOMBS", shootedBombs, (bool success) => {
				});
				PlayerPrefs.SetInt("PlayerMoney", money);
				Application.LoadLevel(Application.loadedLevel);
			}
			
			if(GUI.Button(new Rect(Screen.width - Screen.width * 1 / 5 - 30, Screen.height * 5 / 8, Screen.width * 1 / 5, Screen.height * 1 / 8), "Resume")) {
				// adShown is reset only when an ad object exists; Time.timeScale 1 restarts
				// physics and scaled time.
				if(adGameObj != null) {
					adScript.Hide();
					adShown = false;
				}
				paused = false;
				Time.timeScale = 1;
				propeller.mute = false;
			}
			GUI.EndGroup();
		} else if (dead) {
			// Reached only when dead and not paused; Update no longer allows pausing after death.
			GUI.Box(new Rect(10, Screen.height / 8, Screen.width - 20, Screen.height * 7 / 8 - 10), "Game Over!\nScore: " + score);
			GUI.DrawTexture(new Rect(20, Screen.height / 8 + 10, fontSize, fontSize), guiTextures[0], ScaleMode.ScaleToFit);
			GUI.Label(new Rect(fontSize + 40, Screen.height / 8 + 10, 200, 80), "" + money);
			
			//Exit
			if(GUI.Button(new Rect(10, Screen.height * 5 / 8, Screen.width * 1 / 5, Screen.height * 1 / 8), "Exit")) {
				PlayerPrefs.SetInt("PlayerMoney", money);
				Application.LoadLevel(0);
			}
			
			//Share score
			if(GUI.Button(new Rect(Screen.width * 1 / 4, Screen.height * 6 / 8 + 10, Screen.width * 1 / 2, Screen.height * 1 / 8), "Share your score!")) {
				// Builds an Android ACTION_SEND text intent with the score and starts it from
				// Unity's current activity; this depends on the Android runtime.
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
				intentObject.Call<AndroidJavaObject>("setType", "text/plain");
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "I get " + score + "  scores in Android game Close Air Support, check out how much you can get: https://play.google.com/store/apps/details?id=com.example.closeairsupport");
						
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
				currentActivity.Call("startActivity", intentObject);
			}
			
			//Highscore
			if(GUI.Button(new Rect(Screen.width - Screen.width * 1 / 5 - 30, Screen.height * 5 / 8, Screen.width * 1 / 5, Screen.height * 1 / 8), "Highscore")) {
				// When not signed in, this activates Play Games, signs in and reports the score in
				// the callback whatever the sign-in result. The leaderboard opens only on a later
				// tap once authenticated.
				if(Social.localUser.authenticated == true) {
					Social.ShowLeaderboardUI();
				} else if (Social.localUser.authenticated == false) {
					PlayGamesPlatform.Activate();
					Social.localUser.Authenticate((bool success) => {
						Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool reported) => {
						});
					});
				}
			}
			
			//Restart
			if(GUI.Button(new Rect(Screen.width / 2 - Screen.width / 10 - 10, Screen.height * 5 / 8, Screen.width * 1 / 5, Screen.height * 1 / 8), "Restart")) {
				PlayerPrefs.SetInt("PlayerMoney", money);
				Application.LoadLevel(Application.loadedLevel);
			}
		} else {
			if(!paused & !dead) {
				// Pausing sets Time.timeScale to 0, which stops physics and makes Time.deltaTime
				// 0, so the weapon timers freeze too.
				if(GUI.Button(new Rect(Screen.width - Screen.height / 10 - 5, 5, Screen.height / 10, Screen.height / 10), "P")
				){
					paused = true;
					Time.timeScale = 0;
					propeller.mute = true;
				}
			}
		}
	}

	/// <summary>
	/// Also reached from other objects through SendMessage. Health may go below zero, and GameOver
	/// runs once thanks to the dead check. The clip index for the next hit is drawn after playing,
	/// so the first hit uses clip 0. Example: with healthMax 130 the broken sprite appears at 65 or
	/// less.
	/// </summary>
	public void ApplyDamage(int damageToApply) {
		health = health - damageToApply;

		damageEmitter.Emit(1);
		audio.PlayOneShot(hit[hitSndRndm]);
		hitSndRndm = Mathf.RoundToInt(UnityEngine.Random.Range (0, hit.Length));

		if(health <= 0 & !dead) {
			GameOver();
		}
		if(health <= healthMax / 2) {
			rend.sprite = planeSpriteBroken[selectedPlane];
		}
	}

	/// <summary>
	/// Shows the ad if not already shown, mutes the engine, reports score and weapon counts, saves
	/// money, and sets dead; Update then switches the plane to free fall.
	/// </summary>
	public void GameOver() {
		if(!adShown) {
			if(adGameObj != null) {
				adScript.Show();
			}
			adShown = true;
		}

		propeller.mute = true;
		Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) => {
		});
		PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_BULLETS", shootedBullets, (bool success) => {
		});
		PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_ROCKETS", shootedRockets, (bool success) => {
		});
		PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_BOMBS", shootedBombs, (bool success) => {
		});

		PlayerPrefs.SetInt("PlayerMoney", money);
		dead = true;
	}

	void Update () {
		// During collisionRate seconds after a hit the sprite alternates about 0.2 s tinted red
		// and 0.2 s white, then returns to white once collided clears.
		if(collided) {
			if(lastCollisionTime + collisionRate > Time.time) {
				if(collisionLightning < 0.2f) {
					rend.material.color = new Color(1, 0.5f, 0.5f, 1);
					collisionLightning = collisionLightning + Time.deltaTime;
				} else if (collisionLightning <= 0.4f) {
					rend.material.color = Color.white;
					collisionLightning = collisionLightning + Time.deltaTime;
				} else if (collisionLightning > 0.4f) {
					collisionLightning = 0;
				}
			} else {
				collided = false;
				rend.material.color = Color.white;
			}
		}
		// Escape pauses like the P button. A later Escape while paused, after an Escape pause,
		// loads scene 0.
		if(!paused & !dead) {
			if (Input.GetKeyUp(KeyCode.Escape)) 
			{
				escapeButtonPressed = true;
				paused = true;
				Time.timeScale = 0;
				propeller.mute = true;
			}
		} else if (paused & Input.GetKeyUp(KeyCode.Escape) & escapeButtonPressed) {
			Application.LoadLevel(0);
		}
		
		//Fly control -----------------------------------------------------------------------------
		if(thisTransform.position.y < 50) {
			if(moveTouchPad.position.y < 0) {
				flyAngle = moveTouchPad.position.y * attitudeIncrement;
				
				if(moveTouchPad.position.x > 0) {
					flySpeed = minSpeed + (moveTouchPad.position.x) * speedIncrement;
				} else if (moveTouchPad.position.x < 0) {
					flySpeed = minSpeed + (moveTouchPad.position.x + moveTouchPad.position.y) * speedIncrement;
				}
			} else if (moveTouchPad.position.y >= 0) {
				flyAngle = moveTouchPad.position.y * attitudeIncrement * 2;
				flySpeed = minSpeed + moveTouchPad.position.x * speedIncrement;
			}
		} else if (thisTransform.position.y >= 50) {
			if(moveTouchPad.position.y <= 0) {
				flyAngle = moveTouchPad.position.y * attitudeIncrement;
				flySpeed = minSpeed + moveTouchPad.position.x * speedIncrement;
			} else if (moveTouchPad.position.y > 0) {
				flyAngle = 0;
				flySpeed = minSpeed + moveTouchPad.position.x * speedIncrement;
			}
		}
		
		if(!dead) {
			// Moves the current velocity a fixed fraction toward the target each frame. Example:
			// reaction 0.1 closes 10% of the gap per Update, so the response depends on frame
			// rate. The rotation turns the sprite's right axis toward the velocity.
			flyVelocityNew = new Vector2(flySpeed, flyAngle);
			flyVelocity = Vector2.Lerp(flyVelocityCurrent, flyVelocityNew, reaction);
			rigidbody2D.velocity = flyVelocity;

			//Orientation
			thisTransform.rotation = Quaternion.FromToRotation(Vector2.right, flyVelocity);

			flyVelocityCurrent = flyVelocity;
			propeller.pitch = 1f + (moveTouchPad.position.y * 0.1f) + (moveTouchPad.position.x * 0.1f);
		} else {
			// After death gravity takes over, the nose follows the falling velocity, and timeScale
			// eases 1% of the way toward 0.1 each frame for a slow-motion fall.
			rigidbody2D.gravityScale = 1f;
			thisTransform.rotation = Quaternion.FromToRotation(Vector2.right, rigidbody2D.velocity);
			Time.timeScale = Mathf.Lerp(Time.timeScale, 0.1f, 0.01f);
		}
		//---------------------------------------------------------------------------
		
	
		//Control weapon block
		if(shootingGun & bulletDeltaTime > bulletFrequency & !paused & !dead) {
			shootedBullets++;
			audio.PlayOneShot(shootGunSnd);
			Transform clone;
			clone = Instantiate(bullet, gameObject.transform.position, transform.rotation) as Transform;
			clone.rigidbody2D.velocity = flyVelocityCurrent.normalized * 100;
			clone.GetComponent<BulletScript>().damage = bulletDamage;
			Physics2D.IgnoreCollision(clone.collider2D, collider2D);
			bulletDeltaTime = 0;
		} else if (bulletDeltaTime <= bulletFrequency) {
			bulletDeltaTime = bulletDeltaTime + Time.deltaTime;
		}
		
		if(shootingRocket & rocketDeltaTime > rocketFrequency & rocketAmmo >  0 & !paused & !dead) {
			shootedRockets++;
			audio.PlayOneShot(shootRocketSnd[soundRandom]);
			Transform clone;
			clone = Instantiate(rocket, gameObject.transform.position, transform.rotation) as Transform;
			clone.rigidbody2D.velocity = flyVelocityCurrent.normalized * 100;
			scriptRocket = clone.GetComponent<RocketScript>();
			scriptRocket.damage = rocketDamage;
			scriptRocket.radius = rocketRadius;
			rocketAmmo--;
			Physics2D.IgnoreCollision(clone.collider2D, collider2D);
			rocketDeltaTime = 0;
			if(rocketAmmo > 0) {
				rocketScroll = true;
			}
			// Random.Range with ints excludes the upper bound, so this picks 0 or 1 and
			// shootRocketSnd needs at least two clips.
			soundRandom = Mathf.RoundToInt(UnityEngine.Random.Range (0, 2));
		} else if (rocketDeltaTime <= rocketFrequency) {
			rocketDeltaTime = rocketDeltaTime + Time.deltaTime;
		}
		
		if(shootingBomb & bombDeltaTime > bombFrequency & bombAmmo > 0 & !paused & !dead) {
			shootedBombs++;
			audio.PlayOneShot(shootBombSnd);
			Transform clone;
			// Bombs spawn unrotated and take the plane's current velocity instead of a fixed
			// speed, so they keep its momentum as they fall.
			clone = Instantiate(bomb, gameObject.transform.position, Quaternion.identity) as Transform;
			Physics2D.IgnoreCollision(clone.collider2D, collider2D);
			clone.rigidbody2D.velocity = flyVelocityCurrent;
			scriptBomb = clone.GetComponent<BombScript>();
			scriptBomb.damage = bombDamage;
			scriptBomb.radius = bombRadius;
			bombDeltaTime = 0;
			bombAmmo--;
		} else if (bombDeltaTime <= bombFrequency) {
			bombDeltaTime = bombDeltaTime + Time.deltaTime;
		}
	}
}
