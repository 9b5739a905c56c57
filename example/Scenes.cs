/*
 * Builds whichever scene Host asks for through sceneBuilder: "0" gets the menu, and any other name
 * gets a stage. A stage first makes prefabs, which Host.Prefab takes out of the world, so their
 * scripts get no frames until Instantiate copies them back in. It then makes the world objects,
 * and last the player, whose script and child generator are handed those prefabs. Inspector values
 * go in by field name through Set, so each name must match a public instance field of the target's
 * runtime type.
 */
using System.Reflection;
using UnityEngine;

// The host's part: Unity makes the scenes from its scene files; here they are made in code, with the
// plainest values that make the game playable. Art and sound are named blanks.
public static class Scenes
{
	// The joystick pad in screen pixels from the bottom left.
	public static readonly Rect Pad = new Rect(20, 20, 160, 160);

	public static void Build(string scene)
	{
		if (scene == "0") Menu();
		else Stage(scene);
	}

	static void Menu()
	{
		// Fields set here are in place before any message runs, since Host.Frame calls Awake and
		// Start only on the next frame.
		MainMenu menu = new GameObject("Menu").AddComponent<MainMenu>();
		menu.costPlane = new[] { 0, 500, 1500 };
		menu.costSecondLevel = 1000;
		menu.planeUpgrCost = new[] { 50, 80, 120 };
		menu.smallFont = 16;
		menu.bigFont = 24;
		menu.myGUISkin = Blank<GUISkin>("skin");
		menu.coinsTexture = Blank<Texture>("coins");
		menu.planeSprites = Blanks<Texture>("plane", 3);
		menu.upgradesTexture = new[] { Blank<Texture>("ammo"), Blank<Texture>("power"), Blank<Texture>("hull") };
		menu.chosen = Blank<Texture>("chosen");
	}

	static void Stage(string scene)
	{
		// Only "2" and "Toturial" change values; any other name, "1" among them, gets the default
		// ones.
		bool second = scene == "2", tutorial = scene == "Toturial";
		Transform bang = Prefab("Bang", 0, 0, -1).transform;
		bang.gameObject.AddComponent<BangScript>();
		GameObject bullet = Prefab("Bullet", 0.5f, 0.5f, 0), rocket = Prefab("Rocket", 2, 1, 0), bomb = Prefab("Bomb", 1, 1, 5);
		// The project's physics settings: the plane's shots (layer 8) pass through each other.
		Physics2D.IgnoreLayerCollision(8, 8, true);
		bullet.layer = rocket.layer = bomb.layer = 8;
		bullet.AddComponent<BulletScript>();
		// Rocket and bomb share the one bang prefab, which RocketScript copies on a hit and hands
		// its own damage and radius.
		rocket.AddComponent<RocketScript>().bang = bang;
		bomb.AddComponent<BombScript>().bang = bang;

		GameObject house = Prefab("House", 10, 10, -1);
		house.tag = "house";
		// Each name must match a field letter for letter, so "maxhP" here stays as written.
		Set(house.AddComponent<HouseScript>(), "maxhP", 40f, "scoreCost", 10, "houseSprite", Blanks<Sprite>("house", 3),
			"brokenHouseSprite", Blanks<Sprite>("brokenHouse", 3), "ruins", Blanks<Sprite>("ruins", 2));
		Transform[] vehicles = { Vehicle("Car", 30, 15, 5, bang), Vehicle("Truck", 60, 25, 4, bang) };
		Transform[] bunkers = new Transform[3];
		// Bunker i (from 0) gets 80 + 40i hit points and 40 + 20i score: 80 and 40, then 120 and
		// 60, then 160 and 80.
		for (int i = 0; i < 3; i++)
		{
			GameObject b = Prefab("Bunker" + (i + 1), 8, 4, -1);
			b.tag = "bunker";
			Set(b.AddComponent<BlindageScript>(), "maxHP", 80f + 40 * i, "scoreCost", 40 + 20 * i, "bang", bang,
				"halfHPSpr", Blank<Sprite>("bunkerHalf"), "zeroHPSpr", Blank<Sprite>("bunkerZero"), "dieColor", new Color(0.3f, 0.3f, 0.3f));
			bunkers[i] = b.transform;
		}

		new GameObject("PlayerSpawn").transform.position = new Vector3(0, 20, 0);
		new GameObject("Propeller").AddComponent<AudioSource>();
		new GameObject("DamageParticle").AddComponent<ParticleSystem>();
		new GameObject("AdObj").AddComponent<MyAdvertisment>();
		// BangScript looks this object up by the name "BangGO" and calls Boom on its BangGOScript,
		// so the name must not change.
		GameObject bangGO = new GameObject("BangGO");
		bangGO.AddComponent<AudioSource>();
		bangGO.AddComponent<BangGOScript>().boomSnd = Blanks<AudioClip>("boom", 2);
		// Ten tiles 40 wide sit at x = -40, 0, ... 320, so their boxes meet edge to edge along y =
		// -40.
		for (int i = 0; i < 10; i++)
		{
			GameObject tile = Thing("Ground", -40 + 40 * i, -40, 40, 10, false, null);
			Set(tile.AddComponent<GroundMove>(), "movementValue", 400f, "groundSprite", Blanks<Sprite>("ground", 3));
		}
		for (int i = 0; i < 5; i++)
		{
			GameObject bg = Thing("Background", 100 * i, 0, 100, 20, true, null);
			Thing("clouds", 0, 0, 0, 0, false, bg.transform);
			Set(bg.AddComponent<BgndScript>(), "movementValue", 500f, "groundSprite", Blanks<Sprite>("hills", 3), "cloudSprite", Blanks<Sprite>("cloud", 3));
		}
		GameObject hud = new GameObject("HUD");
		hud.AddComponent<GUITexture>().texture = Blank<Texture>("hud");
		hud.AddComponent<HUD>();
		GameObject pad = new GameObject("Joystick");
		GUITexture padTexture = pad.AddComponent<GUITexture>();
		padTexture.texture = Blank<Texture>("pad");
		// Joystick's Awake adds the object's position times the screen size to this inset. The
		// object stays at the origin, so the pad is Pad itself, centred at (100, 100), where
		// Program's stick command puts its finger.
		padTexture.pixelInset = Pad;
		Joystick joystick = pad.AddComponent<Joystick>();

		GameObject player = Thing("Player", 0, 20, 8, 3, false, null);
		player.AddComponent<AudioSource>();
		player.AddComponent<Rigidbody2D>().gravityScale = 0;
		// A child keeps its local offset, so this trigger box stays 60 units behind the player as
		// it moves.
		Thing("BackCollider", -60, 0, 2, 400, true, player.transform);
		// Width 0 gives no box; the generator rides at local (80, -30) from the player.
		GeneratorOfPeoples generator = Thing("GeneratorOfPeoples", 80, -30, 0, 0, false, player.transform).AddComponent<GeneratorOfPeoples>();
		generator.house = house.transform;
		generator.vehicle = vehicles;
		generator.bunker = bunkers;
		generator.houseGenFrequency = second ? 20 : 30;
		generator.houseGenRandom = 5;
		generator.vehicleGenFrequency = second ? 35 : 50;
		generator.vehicleGenRandom = 10;
		generator.bunkerGenFrequency = second ? 50 : 70;
		generator.bunkerGenRandom = 10;
		generator.bunkerStartLevel = tutorial ? 10 : second ? 0 : 2;
		for (int level = 0; level < 10; level++)
		{
			// Ascending thresholds from 0 with a last one above 1: the second kind grows likelier by level.
			float step = (second ? 0.6f : 0.8f) - 0.05f * level;
			// Example: step is 0.8 at level 0 and 0.35 at level 9 on the default stage, and 0.6
			// and 0.15 on "2".
			Set(generator, "vehicleRandChance" + level, new[] { 0, step, 1.1f, 1.1f, 1.1f, 1.1f, 1.1f }, "bunkerRandChance" + level, new[] { 0, step, 1.1f });
		}

		// Set reflects on the runtime type, so the shared values below must name fields present on
		// both script classes.
		MonoBehaviour script = tutorial ? (MonoBehaviour)player.AddComponent<toturialPlayer>() : player.AddComponent<PlayerController>();
		Set(script, "damageCollision", 20, "levelUPT", 2f, "reaction", 0.1f, "minSpeed", 15f, "speedIncrement", 10f, "attitudeIncrement", 10f,
			"rechargeTex", Blank<Texture>("recharge"), "rechargeTexFill", Blank<Texture>("rechargeFill"), "shootBombSnd", Blank<AudioClip>("bombSnd"),
			"shootGunSnd", Blank<AudioClip>("gunSnd"), "shootRocketSnd", Blanks<AudioClip>("rocketSnd", 3), "ammoCost", 50, "collisionRate", 1f,
			"bulletDamage", 10f, "rocketDamage", 30f, "rocketRadius", 6f, "bombDamage", 60f, "bombRadius", 10f,
			"bullet", bullet.transform, "rocket", rocket.transform, "bomb", bomb.transform, "smallFont", 16, "bigFont", 24, "moveTouchPad", joystick,
			"guiTextures", new[] { Blank<Texture>("coins"), Blank<Texture>("bombs"), Blank<Texture>("rockets"), Blank<Texture>("health") },
			"myGUISkin", Blank<GUISkin>("skin"));
		// The tutorial script takes single values where the other takes arrays, so the two
		// branches are not interchangeable.
		if (tutorial)
			Set(script, "damage", 20f, "radius", 5f, "bang", bang, "arrow", Blanks<Texture>("arrow", 4), "levelIncrement", 50,
				"stockAmmo", 20, "stockPower", 0.3f, "stockHull", 100f, "planeSprite", Blank<Sprite>("plane"), "planeSpriteBroken", Blank<Sprite>("planeBroken"));
		else
			Set(script, "levelIncrement", new[] { 30, 80, 150, 250, 400, 600, 850, 1150, 1500, 2000 },
				"stockAmmo", new[] { 20, 30, 40 }, "stockPower", new[] { 0.3f, 0.25f, 0.2f }, "stockHull", new[] { 100f, 150f, 200f },
				"planeSprite", Blanks<Sprite>("plane", 3), "planeSpriteBroken", Blanks<Sprite>("planeBroken", 3),
				"planeSound", Blanks<AudioClip>("engine", 3), "hit", Blanks<AudioClip>("hit", 2));
	}

	static Transform Vehicle(string name, float hp, int score, float speed, Transform bang)
	{
		GameObject v = Prefab(name, 6, 3, 0);
		v.tag = "vehicle";
		Thing("Wheel", 0, -1.5f, 0, 0, false, v.transform);
		Set(v.AddComponent<CarScript>(), "maxHP", hp, "scoreCost", score, "speed", speed, "speedRandom", 2f, "bang", bang,
			"fullHPSpr", Blank<Sprite>(name), "halfHPSpr", Blank<Sprite>(name + "Half"), "dieColor", new Color(0.3f, 0.3f, 0.3f));
		// The Wheel child was made after Prefab took the vehicle out, so it is still in
		// Host.objects; this second call takes it out too.
		Host.Prefab(v);
		return v.transform;
	}

	// A prefab: a box with a body of that gravity (none below 0), out of the scene.
	static GameObject Prefab(string name, float width, float height, float gravity)
	{
		GameObject go = Thing(name, 0, 0, width, height, false, null);
		// A negative gravity, as -1 for the bang and the house, leaves the prefab without a
		// Rigidbody2D.
		if (gravity >= 0) go.AddComponent<Rigidbody2D>().gravityScale = gravity;
		// Out of Host.objects, the prefab's scripts get no frames; Instantiate copies it back in.
		return Host.Prefab(go);
	}

	// An object with a sprite, and a box where it has a size.
	static GameObject Thing(string name, float x, float y, float width, float height, bool trigger, Transform parent)
	{
		GameObject go = new GameObject(name);
		// The parent is set first because the parent setter keeps the world position; setting
		// localPosition afterwards makes x and y relative to the parent.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.AddComponent<SpriteRenderer>();
		if (width > 0)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.isTrigger = trigger;
		}
		return go;
	}

	// Sets inspector values by name, as the editor does: name, value, name, value...
	static void Set(object target, params object[] values)
	{
		// Values go in pairs. A name with no public instance field makes GetField give null and
		// SetValue throw, and an odd count runs past the array's end.
		for (int i = 0; i < values.Length; i += 2)
			target.GetType().GetField((string)values[i], BindingFlags.Public | BindingFlags.Instance).SetValue(target, values[i + 1]);
	}

	static T Blank<T>(string name) where T : Object, new()
	{
		return new T { name = name };
	}

	static T[] Blanks<T>(string name, int count) where T : Object, new()
	{
		T[] all = new T[count];
		// Names count from 1: Blanks("plane", 3) gives plane1, plane2 and plane3.
		for (int i = 0; i < count; i++) all[i] = Blank<T>(name + (i + 1));
		return all;
	}
}
