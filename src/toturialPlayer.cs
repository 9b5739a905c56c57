/*
 * Drives the player's plane in a tutorial scene: it steers from a touch joystick, fires bullets,
 * rockets and bombs on cooldowns, takes contact damage, and draws the HUD, a pause shop and
 * tutorial prompts with immediate-mode GUI. Start derives health, ammo and fire intervals from
 * stock values and upgrade levels. Update consumes the flags that the public ShootX and ShootXStop
 * methods set, and advances the cooldown timers that OnGUI draws as recharge bars. toturialStep is
 * shared by OnGUI and Update: steps 0 to 3 freeze time with prompts, the pause button moves step 3
 * to 4, and the pause menu's Try it button sets 5, after which Update spawns a Bang at the plane
 * every three seconds. Time.timeScale is written from Start, OnGUI and Update, so pausing,
 * tutorial freezes and the death slow-down all act through it.
 */
using UnityEngine;

public class toturialPlayer : MonoBehaviour {
	
	bool escapeButtonPressed = false;
	
	/// <summary>
	/// Damage and radius handed to each Bang spawned at the plane during tutorial step 5.
	/// </summary>
	public float damage;
	public float radius;
	
	public Transform bang;
	private BangScript scriptBang;
	public Texture[] arrow;
	/// <summary>
	/// Tutorial stage: 0 to 3 are frozen prompts, 4 is the pause-menu hint, 5 is the repeated Bang;
	/// no other value has a branch.
	/// </summary>
	public int toturialStep;
	
	/// <summary>
	/// Seconds counted in step 5; reset to 0 each time it passes 3 and a Bang is spawned.
	/// </summary>
	float toturialTime;
	
	/// <summary>
	/// Coins charged by either pause-menu refill button; a refill restores the full maximum however
	/// many shots are missing.
	/// </summary>
	public int ammoCost;

	private bool levelUPLabel = false;
	private float levelUpTimer;
	/// <summary>
	/// Seconds the level-up label stays up; AddScore copies it into levelUpTimer.
	/// </summary>
	public float levelUPT;

	public Texture rechargeTex;
	public Texture rechargeTexFill;

	private AudioSource propeller;
	private GameObject propellerGO;

	public AudioClip shootBombSnd;
	public AudioClip shootGunSnd;
	public AudioClip[] shootRocketSnd;
	int soundRandom;

	// Advertisment vars
	private GameObject adGameObj;
	private MyAdvertisment adScript;
	private bool adShown;
	
	// Collision deteck
	private float lastCollisionTime;
	/// <summary>
	/// Seconds after a hit during which further contact is ignored and the sprite flashes; Update
	/// clears collided once this elapses.
	/// </summary>
	public float collisionRate;
	private bool collided = false;
	/// <summary>
	/// Flash phase timer: below 0.2 the sprite is tinted, up to 0.4 it is white, then it wraps to
	/// 0.
	/// </summary>
	public float collisionLightning;

	// Sprites and GUI
	public Texture[] guiTextures;
	public Sprite planeSprite;
	public Sprite planeSpriteBroken;
	public GUISkin myGUISkin;
	
	// Level statistic
	public int score;
	public int money;
	public int level;
	
	/// <summary>
	/// Score needed per level; AddScore carries any surplus into the next level.
	/// </summary>
	public int levelIncrement;
	public float levelIncInc;
	
	private int scoreOnThisLevel;

	
	// Fire button
	private bool shootingGun = false;
	private bool shootingRocket = false;
	private bool shootingBomb = false;
	
	public Joystick moveTouchPad;
	private bool paused = false;
	
	// Other
	private Transform thisTransform;
	private GameObject spawn;
	private float fallSpeed;
	private Quaternion playerAngle;
	private Vector3 lookRotation;
	private float rot;
	
	
	//	Health
	private bool dead = false;
	
	// Enemy
	public int damageCollision;
	
	// Game stats
	public int stockAmmo;
	public float stockPower;
	public float stockHull;
	
	public float health;
	public float healthMax;
	
	// Ammo
	public int bombMaxAmmo;
	public int rocketMaxAmmo;
	
	// Plane is it balans with not
	public int selectedPlane;
	public int selectedPlaneAmmo;
	public int selectedPlaneHull;
	public int selectedPlaneSpeed;
	
	// Set up
	public float reaction;
	
	/// <summary>
	/// minSpeed is the horizontal speed with a centred joystick; speedIncrement scales joystick x
	/// around it, attitudeIncrement turns joystick y into vertical speed, and reaction is the Lerp
	/// factor toward the desired velocity each Update (1 snaps to input, 0 never moves off the
	/// starting zero velocity).
	/// </summary>
	public float minSpeed;
	public float speedIncrement;
	public float attitudeIncrement;
	
	private float flyAngle;
	private float flySpeed;
	
	
	/// <summary>
	/// Desired, previous and smoothed velocity; flyVelocityCurrent also sets the direction of
	/// bullets and rockets and the launch velocity of bombs.
	/// </summary>
	private Vector2 flyVelocityNew;
	private Vector2 flyVelocityCurrent;
	private Vector2 flyVelocity;
	
	// Bullets
	public float bulletStandartDamage;
	public float bulletStandartFrequency;
	
	public float bulletDamage;
	public float bulletFrequency;
	private float bulletTime;
	/// <summary>
	/// Seconds since the last shot, counted only until just past the frequency; bombs and rockets
	/// use the same pattern, and OnGUI draws the ratio as recharge bars.
	/// </summary>
	private float bulletDeltaTime;
	public Transform bullet;
	
	// Bombs
	public int bombAmmo;
	public float bombDamage;
	public float bombRadius;
	public float bombFrequency;
	private float bombTime;
	private float bombDeltaTime;
	private BombScript scriptBomb;
	
	public Transform bomb;
	
	// Rockets
	public int rocketAmmo;
	public float rocketDamage;
	public float rocketRadius;
	public float rocketFrequency;
	private float rocketTime;
	private float rocketDeltaTime;
	private RocketScript scriptRocket;
	private bool rocketScroll;
	public Transform rocket;
	
	
	// People generator
	public GeneratorOfPeoples generator;
	
	// Font size
	private int fontSize;
	
	public int smallFont;
	public int bigFont;
	private SpriteRenderer rend;
	
	void Start () {
		
		// Scene objects are looked up by name, so Propeller, PlayerSpawn and GeneratorOfPeoples
		// must exist; AdObj is optional and every use of adScript checks it first.
		propellerGO = GameObject.Find ("Propeller");
		propeller = propellerGO.GetComponent<AudioSource> ();
		
		adGameObj = GameObject.Find("AdObj");
		if (adGameObj != null) {
			adScript = adGameObj.GetComponent<MyAdvertisment>();
			adScript.Hide();
		}
		adShown = false;
		
		// Screens taller than 550 pixels get bigFont; fontSize then sizes the whole GUI, including
		// icon squares and bar widths.
		if(Screen.height > 550) {
			fontSize = bigFont;
		} else {
			fontSize = smallFont;
		}
		// Для теста
		selectedPlaneAmmo = 10;
		selectedPlaneSpeed = 10;
		selectedPlaneHull = 10;
	
		rend = GetComponent<SpriteRenderer>();
		rend.sprite = planeSprite;
		// Подключим Touch с возможностью управления
		moveTouchPad.Enable();
		// Время течёт с обычной скоростью
		Time.timeScale = 1;
		
		// Трансформ
		thisTransform = GetComponent<Transform>();
		
		// Спавн
		spawn = GameObject.Find("PlayerSpawn");
		transform.position = spawn.transform.position;
		
		// Генератор людей
		generator = GameObject.Find ("GeneratorOfPeoples").GetComponent <GeneratorOfPeoples>();
		// The generator starts at the player's level and is advanced by AddLevel on each level-up.
		generator.level = level;
		
		// Количество здоровья (с учётом уровня прокачки)
		healthMax = Mathf.RoundToInt(stockHull + (stockHull * 0.1f) * selectedPlaneHull);
		health = healthMax / 2 - 1;
		
		// Количество патронов (с учётом уровня прокачки)
		bombMaxAmmo = Mathf.RoundToInt((stockAmmo * 0.5f) + ((stockAmmo * 0.1f) * selectedPlaneAmmo));
		bombAmmo = bombMaxAmmo;
		rocketMaxAmmo = Mathf.RoundToInt(stockAmmo + (stockAmmo * 0.1f) * selectedPlaneAmmo);
		rocketAmmo = rocketMaxAmmo;
		
		// Частота стрельбы пулями
		bulletFrequency = stockPower - ((stockPower * 0.05f) * selectedPlaneSpeed);
		bombFrequency = (stockPower * 6) - (stockPower * 0.3f) * selectedPlaneSpeed;
		rocketFrequency = (stockPower * 3) - (stockPower * 0.15f) * selectedPlaneSpeed;
		
		money = 500;
	}
	
	// Функция изменения очков
	public void AddScore(int scoreAdd) {
		// The amount goes to score, spendable money and level progress alike. Below level 9 a
		// level-up subtracts one levelIncrement and keeps the rest: with levelIncrement 100, 90
		// plus 30 gives one more level and 20 carried over. Only one level is gained per call,
		// even if the surplus exceeds another increment.
		score = score + scoreAdd;
		money = money + scoreAdd;
		scoreOnThisLevel = scoreOnThisLevel + scoreAdd;
		
		if(level < 9) {
			if(scoreOnThisLevel >= levelIncrement) {
				level++;
				scoreOnThisLevel = scoreOnThisLevel - levelIncrement;
				
				generator.AddLevel();
				levelUPLabel = true;
				levelUpTimer = levelUPT;
	
			}
		}
		
	}
	
	void FixedUpdate () {
		
	}
	
	// Функция проверки столкновений
	void OnCollisionEnter2D(Collision2D victim) {
		
		// Projectile clones, the background and anything tagged house are skipped, as is all
		// contact while the post-hit window is open. Otherwise the other object gets ApplyDamage
		// with the same damageCollision the plane takes, if it has such a method.
		if(victim.gameObject.name != "Rocket(Clone)" & victim.gameObject.name != "Bomb(Clone)" & victim.gameObject.name != "Bang(Clone)" & victim.gameObject.name != "Bullet(Clone)" & victim.gameObject.name != "Background" & victim.gameObject.tag != "house" & !collided) {
			victim.gameObject.SendMessage ("ApplyDamage", damageCollision, SendMessageOptions.DontRequireReceiver);
			lastCollisionTime = Time.time;
			ApplyDamage(damageCollision);
			collided = true;
		}
	}
	
	/// <summary>
	/// This runs every physics step while contact lasts; once a hit sets collided, a touching object
	/// deals damage again only after collisionRate.
	/// </summary>
	void OnCollisionStay2D(Collision2D victim) {
		
		if(victim.gameObject.name != "Rocket(Clone)" & victim.gameObject.name != "Bomb(Clone)" & victim.gameObject.name != "Bang(Clone)" & victim.gameObject.name != "Bullet(Clone)" & victim.gameObject.name != "Background" & victim.gameObject.tag != "house" & !collided) {
			victim.gameObject.SendMessage ("ApplyDamage", damageCollision, SendMessageOptions.DontRequireReceiver);
			lastCollisionTime = Time.time;
			ApplyDamage(damageCollision);
			collided = true;
		}
	}
	
	/// <summary>
	/// The fire buttons call these on press and release; they only set flags, and Update fires
	/// while a flag stays true and the cooldown allows.
	/// </summary>
	public void ShootBomb(){
		shootingBomb = true;
	}
	
	public void ShootBombStop(){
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
	
	// Элементы GUI
	void OnGUI () {
		// Font sizes are set on every call because the level-up label below changes the shared
		// label size.
		GUI.skin = myGUISkin;
		
		GUI.skin.label.fontSize = fontSize;
		GUI.skin.button.fontSize = fontSize;
		GUI.skin.box.fontSize = fontSize;
		// Steps 0 to 2 hold timeScale at 0 on each pass until OK is pressed. Because the steps are
		// separate ifs, OK on one step lets the next step's block run in the same pass and set the
		// scale back to 0.
		if(toturialStep == 0) {
			Time.timeScale = 0;
			GUI.DrawTexture(new Rect(Screen.width / 5, Screen.height / 2, Screen.height / 5, Screen.height/5), arrow[0], ScaleMode.ScaleToFit, true);
		
			GUI.Box(new Rect(Screen.width * 2 / 6, Screen.height / 2, Screen.width / 2, Screen.height / 4), "Plane controls. \n all directions");
			if (GUI.Button(new Rect(Screen.width/3, Screen.height * 5 /6 - 10, Screen.width / 3, Screen.height / 6), "OK!")) {
				toturialStep = 1;
				Time.timeScale = 1;
			}
		}

		if(toturialStep == 1) {
			Time.timeScale = 0;
			GUI.DrawTexture(new Rect(Screen.width * 7 / 10, Screen.height / 2, Screen.height / 5, Screen.height/5), arrow[1], ScaleMode.ScaleToFit, true);
			
			GUI.Box(new Rect(Screen.width / 6, Screen.height / 2, Screen.width / 2, Screen.height / 4), "Shoot weapon.  ");
			if (GUI.Button(new Rect(Screen.width/3, Screen.height * 5 /6 - 10, Screen.width / 3, Screen.height / 6), "OK!")) {
				toturialStep = 2;
				Time.timeScale = 1;
			}
		}
		
		if(toturialStep == 2) {
			Time.timeScale = 0;
			GUI.DrawTexture(new Rect(Screen.width / 5, Screen.height / 5, Screen.height / 5, Screen.height/5), arrow[2], ScaleMode.ScaleToFit, true);
			
			GUI.Box(new Rect(Screen.width * 2 / 6, Screen.height / 5, Screen.width / 2, Screen.height / 4), "Score, ammo and health");
			if (GUI.Button(new Rect(Screen.width/3, Screen.height * 5 /6 - 10, Screen.width / 3, Screen.height / 6), "OK!")) {
				toturialStep = 3;
				Time.timeScale = 1;
			}
		}
		
		// Step 3 has no button; time stays frozen until the pause button moves the tutorial to
		// step 4.
		if(toturialStep == 3) {
			Time.timeScale = 0;
			GUI.DrawTexture(new Rect(Screen.width * 4 / 5, Screen.height / 5, Screen.height / 5, Screen.height/5), arrow[3], ScaleMode.ScaleToFit, true);
			
			GUI.Box(new Rect(Screen.width / 6, Screen.height / 5, Screen.width / 2, Screen.height / 4), "press Pause \n to continue");
		}
		
		// Once set, step 5 keeps this label up for the rest of the scene.
		if(toturialStep == 5) {
			GUI.Label(new Rect(Screen.width / 4, Screen.height / 3, Screen.width / 2, Screen.height / 2), "Try best plane,\n but its about to blow!");
		}
		
		// The countdown runs here rather than in Update, so it is reduced on every OnGUI call.
		if(levelUPLabel) {
			if(levelUpTimer > 0) {
				// The font is tripled only for this label and restored so later labels keep normal
				// size.
				GUI.skin.label.fontSize = fontSize * 3;
				GUI.Label(new Rect(Screen.width / 4, Screen.height / 3, Screen.width / 2, Screen.height / 3), "LEVEL: " + level);
				GUI.skin.label.fontSize = fontSize;
				levelUpTimer = levelUpTimer - Time.deltaTime;
			} else {
				levelUPLabel = false;
			}
		}

		GUI.DrawTexture(new Rect(10, 10, fontSize, fontSize), guiTextures[0], ScaleMode.ScaleToFit, true);
		GUI.Label (new Rect (fontSize + 10, 5, 250f, fontSize + 10), "" + score);
		
		if (!paused) {
			
			GUI.DrawTexture(new Rect(Screen.width / 4 - fontSize - 10 , 5, fontSize * 3, fontSize + 10), rechargeTex, ScaleMode.StretchToFill, true);
			// Fill width is the cooldown fraction of a bar fontSize * 3 wide. With a weapon's ammo
			// at 0 its timer wraps back to 0 after each full count, so the bar keeps refilling.
			GUI.DrawTexture(new Rect(Screen.width / 4 - fontSize - 10 , 5, fontSize * 3 * bombDeltaTime / bombFrequency, fontSize + 10), rechargeTexFill, ScaleMode.StretchToFill, true);
			GUI.DrawTexture(new Rect(Screen.width / 4 - fontSize - 5, 10, fontSize, fontSize), guiTextures[1], ScaleMode.ScaleToFit, true);
			GUI.Label (new Rect (Screen.width / 4, 5, 250, fontSize + 10), "" + bombAmmo);
			GUI.DrawTexture(new Rect(Screen.width * 2 / 5 - fontSize - 10 , 5, fontSize * 3, fontSize + 10), rechargeTex, ScaleMode.StretchToFill, true);
			GUI.DrawTexture(new Rect(Screen.width * 2 / 5 - fontSize - 10 , 5, fontSize * 3 * rocketDeltaTime / rocketFrequency, fontSize + 10), rechargeTexFill, ScaleMode.StretchToFill, true);
			GUI.DrawTexture(new Rect(Screen.width * 2 / 5 - fontSize - 5, 10, fontSize, fontSize), guiTextures[2], ScaleMode.ScaleToFit, true);
			GUI.Label (new Rect (Screen.width * 2 / 5, 5, 250, fontSize + 10), "" + rocketAmmo);
			GUI.DrawTexture(new Rect(Screen.width * 11 / 20 - fontSize - 5, 10, fontSize, fontSize), guiTextures[3], ScaleMode.ScaleToFit, true);
			GUI.Label (new Rect (Screen.width * 11 / 20, 5, 250, fontSize + 10), "" + health + "/" + healthMax);
			GUI.Label (new Rect (Screen.width * 15 / 20, 5, 250, fontSize + 10), "LVL: " + level);
			
		}
		
		// The pause button is offered only while alive; past the three frozen steps it moves the
		// tutorial to the shop hint of step 4.
		if (!paused & !dead) {
			if(GUI.Button(new Rect(Screen.width - Screen.height / 10 - 5, 5, Screen.height / 10, Screen.height / 10), "P")) {
				paused = true;
				Time.timeScale = 0;
				propeller.mute = true;
				
				if(toturialStep > 2) {
					toturialStep = 4;
				}
			}
		} else if (paused) {
			// The ad is shown once per pause; adShown stays true until Try it hides it.
			if (!adShown) {
				if (adGameObj != null) {
					adScript.Show();
				}
				adShown = true;
			}
			GUI.BeginGroup(new Rect(10, Screen.height / 8, Screen.width - 20, Screen.height * 7 / 8 - 10));
			GUI.Box(new Rect (0,0,Screen.width - 20, Screen.height * 7 / 8 - 10), "Pause");
			
			GUI.DrawTexture(new Rect(10, 10, fontSize, fontSize), guiTextures[0], ScaleMode.ScaleToFit, true);
			GUI.Label (new Rect (fontSize + 20, 10, 200, 80), "" + money);
			GUI.DrawTexture(new Rect(Screen.width / 4 - fontSize - 10 , 15, fontSize * 3, fontSize + 10), rechargeTex, ScaleMode.StretchToFill, true);
			GUI.DrawTexture(new Rect(Screen.width / 4 - fontSize - 10 , 15, fontSize * 3 * bombDeltaTime / bombFrequency, fontSize + 10), rechargeTexFill, ScaleMode.StretchToFill, true);
			GUI.DrawTexture(new Rect(Screen.width / 4 - fontSize - 5, 25, fontSize, fontSize), guiTextures[1], ScaleMode.ScaleToFit, true);
			GUI.Label (new Rect (Screen.width / 4, 15, 250, fontSize + 10), "" + bombAmmo);
			GUI.DrawTexture(new Rect(Screen.width * 2 / 5 - fontSize - 10 , 15, fontSize * 3, fontSize + 10), rechargeTex, ScaleMode.StretchToFill, true);
			GUI.DrawTexture(new Rect(Screen.width * 2 / 5 - fontSize - 10 , 15, fontSize * 3 * rocketDeltaTime / rocketFrequency, fontSize + 10), rechargeTexFill, ScaleMode.StretchToFill, true);
			GUI.DrawTexture(new Rect(Screen.width * 2 / 5 - fontSize - 5, 25, fontSize, fontSize), guiTextures[2], ScaleMode.ScaleToFit, true);
			GUI.Label (new Rect (Screen.width * 2 / 5, 15, 250, fontSize + 10), "" + rocketAmmo);
			GUI.DrawTexture(new Rect(Screen.width * 11 / 20 - fontSize - 5, 25, fontSize, fontSize), guiTextures[3], ScaleMode.ScaleToFit, true);
			GUI.Label (new Rect (Screen.width * 11 / 20, 15, 250, fontSize + 10), "" + health + "/" + healthMax);
			GUI.Label (new Rect (Screen.width * 15 / 20, 15, 250, fontSize + 10), "LVL: " + level);

			if(toturialStep == 4) {
				GUI.Label (new Rect (10, Screen.height * 2 / 5, Screen.width - 20, Screen.height / 5), "Here u can buy ammo\n You can try best plane, or go to game!");
			}
			
			// A refill needs ammo below its maximum and at least ammoCost coins; otherwise the
			// click does nothing.
			if(GUI.Button(new Rect(10, Screen.height * 1 / 7, Screen.width / 5, Screen.height / 4), "Bbombs \n" + ammoCost + " coins")) {
				if(bombAmmo < bombMaxAmmo & money >= ammoCost) {
					money = money - ammoCost;
					bombAmmo = bombMaxAmmo;
				}
			}

			if(GUI.Button(new Rect(Screen.width / 2 - Screen.width / 10 - 10, Screen.height * 1 / 7, Screen.width / 5, Screen.height / 4), "Rockets \n" + ammoCost + " coins")) {
				if(rocketAmmo < rocketMaxAmmo & money >= ammoCost) {
					money = money - ammoCost;
					rocketAmmo = rocketMaxAmmo;
				}
			}

			// Exit and New game load build scenes 0 and 1 while timeScale is still 0.
			if(GUI.Button(new Rect(10, Screen.height * 5 / 8, Screen.width / 5, Screen.height / 8), "Exit")) {
				Application.LoadLevel(0);
			}
			if(GUI.Button(new Rect(Screen.width / 2 - Screen.width / 10 - 10, Screen.height * 5 / 8, Screen.width / 5, Screen.height / 8), "New game")) {
				Application.LoadLevel(1);
			}
			// Try it resumes time and sound and starts step 5, in which Update spawns a Bang at
			// the plane every three seconds.
			if(GUI.Button(new Rect(Screen.width - Screen.width / 5 - 30, Screen.height * 5 / 8, Screen.width / 5, Screen.height / 8), "Try it!")) {
				if (adGameObj != null) {
					adScript.Hide();
					adShown = false;
				}
				paused = false;
				Time.timeScale = 1;
				propeller.mute = false;
				
				toturialStep = 5;
			}
			
			GUI.EndGroup();
		} else if(dead) {
			// After death this panel shows money, Exit and New Game; the HUD bars above still draw
			// because paused stays false.
			GUI.Box(new Rect(10, Screen.height / 8, Screen.width - 20, Screen.height * 7 / 8 - 10), "Game Over!");
			GUI.DrawTexture(new Rect(20, Screen.height / 8 + 10, fontSize, fontSize), guiTextures[0], ScaleMode.ScaleToFit, true);
			GUI.Label (new Rect (fontSize + 40, Screen.height / 8 + 10, 200, 80), "" + money);
			
			if(GUI.Button(new Rect(10, Screen.height * 5 / 8, Screen.width / 5, Screen.height / 8), "Exit")) {
				Application.LoadLevel(0);
			}
			if(GUI.Button(new Rect(Screen.width / 2 - Screen.width / 10 - 10, Screen.height * 5 / 8, Screen.width / 5, Screen.height / 8), "New Game")) {
				Application.LoadLevel(1);
			}
		}
		
	}
	
	// health Function
	public void ApplyDamage(int damageToApply) {
		// Health is a float reduced by an int; reaching 0 or below calls GameOver, and later hits
		// call it again. At or below half of healthMax the broken sprite is set, and nothing here
		// restores the intact one.
		health = health - damageToApply;
		if(health <= 0) {
			GameOver();
		}
		
		if(health <= healthMax / 2f) {
			rend.sprite = planeSpriteBroken;
		}
	}
	
	public void GameOver() {
		// The ad is shown only if a pause has not already shown it; dead then stops steering and
		// fire in Update and switches OnGUI to the Game Over panel.
		if (!adShown) {
			if (adGameObj != null) {
				adScript.Show();
			}
			adShown = true;
		}
		propeller.mute = true;
		dead = true;
	}
	
	void Update () {
		// While within collisionRate of the last hit the tint alternates every 0.2 s of flash
		// time; afterwards collided is cleared so contact can hurt again and the colour is reset.
		if(collided) {
			if(lastCollisionTime + collisionRate > Time.time) {
				if(collisionLightning < 0.2f) {
					rend.material.color = new Color(1, 0.5f, 0.5f, 1);
					collisionLightning = collisionLightning + Time.deltaTime;
				}else if (collisionLightning <= 0.4f) {
					rend.material.color = Color.white;
					collisionLightning = collisionLightning + Time.deltaTime;
				} else if(collisionLightning > 0.4f) {
					collisionLightning = 0;
				}
				
			} else {
				collided = false;
				rend.material.color = Color.white;
			}
		}
		// Each Bang gets this object's damage and radius and appears at the plane's current
		// position.
		if(toturialStep == 5) {
			if(toturialTime < 3) {
				toturialTime = toturialTime + Time.deltaTime;
			} else {
				toturialTime = 0;
				Transform newBang = (Transform)Instantiate (bang, gameObject.transform.position, transform.rotation);
				scriptBang = newBang.GetComponent<BangScript>();
				scriptBang.damage = damage;
				scriptBang.radius = radius;
			}
		}
		// Below height 50, pushing up climbs at twice the rate of diving; at 50 or above upward
		// input is flattened to level flight, capping altitude. Pushing down and back subtracts
		// both axes from speed, and with x exactly 0 while diving flySpeed keeps its previous
		// value.
		if (!dead) {
			// Управление на экране
			
			if(thisTransform.position.y < 50f) {
				if(moveTouchPad.position.y < 0) {
					flyAngle = moveTouchPad.position.y * attitudeIncrement;
					
					if(moveTouchPad.position.x > 0) {
						flySpeed = minSpeed + moveTouchPad.position.x * speedIncrement;
					} else if(moveTouchPad.position.x < 0) {
						flySpeed = minSpeed + (moveTouchPad.position.x + moveTouchPad.position.y) * speedIncrement;
					}
				} else if(moveTouchPad.position.y >= 0) {
					flyAngle = moveTouchPad.position.y * attitudeIncrement * 2f;
					flySpeed = minSpeed + moveTouchPad.position.x * speedIncrement;
					
				}
				
			} else if (thisTransform.position.y >= 50f) {
				if(moveTouchPad.position.y <= 0) {
					flyAngle = moveTouchPad.position.y * attitudeIncrement;
					flySpeed = minSpeed + moveTouchPad.position.x * speedIncrement;
					
				} else if(moveTouchPad.position.y > 0) {
					flyAngle = 0;
					flySpeed = minSpeed + moveTouchPad.position.x * speedIncrement;
					
				}
				
			}
			
			
			// The vector is horizontal speed by vertical speed: minSpeed 10, speedIncrement 5,
			// attitudeIncrement 8 and pad (0.5, -0.5) give (12.5, -4); with reaction 0.2 from (10,
			// 0) the plane moves at (10.5, -0.8) and turns to face that direction.
			flyVelocityNew = new Vector2(flySpeed, flyAngle);
			flyVelocity = Vector2.Lerp(flyVelocityCurrent, flyVelocityNew, reaction);
			rigidbody2D.velocity = flyVelocity;
			thisTransform.rotation = Quaternion.FromToRotation(Vector2.right, flyVelocity);
			// Kept so the next frame smooths from here and so the shots below use this direction.
			flyVelocityCurrent = flyVelocity;
			
			// Менять тональность
			
			propeller.pitch = 1f + (moveTouchPad.position.y * 0.1f) + (moveTouchPad.position.x * 0.1f);
			
		} else {
			// Once dead, gravity takes over, the nose follows the fall, and timeScale eases 1% per
			// frame toward 0.1.
			rigidbody2D.gravityScale = 1f;
			thisTransform.rotation = Quaternion.FromToRotation(Vector2.right, new Vector2(rigidbody2D.velocity.x, rigidbody2D.velocity.y));
			Time.timeScale = Mathf.Lerp(Time.timeScale, 0.1f, 0.01f);
		}
		// АТАКА !!! =====================================
		
		// Стрельба пулями ---------------------------------
		if(shootingGun & bulletDeltaTime > bulletFrequency & !paused & !dead) {
			audio.PlayOneShot(shootGunSnd);
			Transform newBullet = (Transform)Instantiate (bullet, gameObject.transform.position, transform.rotation);
			// A zero velocity normalizes to zero, so a shot fired before the plane moves stays
			// still; otherwise it flies at 100 units per second along the plane's heading.
			newBullet.rigidbody2D.velocity = flyVelocityCurrent.normalized * 100;
			newBullet.GetComponent<BulletScript> ().damage = bulletDamage;
			Physics2D.IgnoreCollision (newBullet.collider2D, collider2D);
			bulletDeltaTime = 0;
		}
		else if(bulletDeltaTime <= bulletFrequency) {
			bulletDeltaTime = bulletDeltaTime + Time.deltaTime;
		}
		
		// Ракеты -------------------------------------
		if (shootingRocket & rocketDeltaTime > rocketFrequency & rocketAmmo > 0 & !paused & !dead) {
			// soundRandom is picked after each shot for the next one, so the first rocket uses
			// clip 0.
			audio.PlayOneShot (shootRocketSnd[soundRandom]);
			Transform newRocket = (Transform)Instantiate (rocket, gameObject.transform.position, transform.rotation);
			newRocket.rigidbody2D.velocity = flyVelocityCurrent.normalized * 100;
			scriptRocket = newRocket.GetComponent<RocketScript>();
			scriptRocket.damage = rocketDamage;
			scriptRocket.radius = rocketRadius;
			rocketAmmo--;
			Physics2D.IgnoreCollision (newRocket.collider2D, collider2D);
			rocketDeltaTime = 0;
			if(rocketAmmo > 0) {
				rocketScroll = true;
			}
			// Integer Random.Range excludes 2, so the index is 0 or 1: shootRocketSnd needs two clips.
			soundRandom = Mathf.RoundToInt(Random.Range(0,2));
		}
		else if(rocketDeltaTime <= rocketFrequency) {
			rocketDeltaTime = rocketDeltaTime + Time.deltaTime;
		} else if (rocketAmmo <= 0) {
			// With the magazine empty the timer wraps to 0 after each full count, which keeps the
			// rocket bar cycling in OnGUI.
			rocketDeltaTime = 0;
		}
		
		
		// Падающие бомбы -------------------------------
		if(shootingBomb & bombDeltaTime > bombFrequency & bombAmmo > 0 & !paused & !dead) {
			audio.PlayOneShot(shootBombSnd);
			Transform newBomb = (Transform)Instantiate (bomb, gameObject.transform.position, Quaternion.identity);
			Physics2D.IgnoreCollision (newBomb.collider2D, collider2D);
			newBomb.rigidbody2D.velocity = flyVelocityCurrent;
			scriptBomb = newBomb.GetComponent<BombScript>();

			scriptBomb.damage = bombDamage;
			scriptBomb.radius = bombRadius;
			bombDeltaTime = 0;
			bombAmmo--;
		} else if (bombDeltaTime <= bombFrequency) {
			bombDeltaTime = bombDeltaTime + Time.deltaTime;
		} else if (bombAmmo <= 0) {
			bombDeltaTime = 0;
		}
	}
}
