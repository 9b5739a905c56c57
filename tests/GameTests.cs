/*
 * Plays scene "1", the flying stage, and checks flight, weapons, damage, scoring, the world
 * generator and the pause and game-over screens. Each test begins with Game.Start, which clears
 * preferences, fixes the random seed, loads the scene and runs one frame. It then gives typed
 * commands or calls components directly, and uses Host.Frame to step one 1/30 s frame where an
 * effect shows only on the next frame.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Looked up on each use, so it follows whichever scene is loaded.
	/// </summary>
	static GeneratorOfPeoples Generator
	{
		get { return Game.Get<GeneratorOfPeoples>("GeneratorOfPeoples"); }
	}

	static Transform Car
	{
		get { return Generator.vehicle[0]; }
	}

	[Fact]
	public void ThePlaneFliesAsTheJoystickLeans()
	{
		Game.Start("1");
		Vector3 start = Game.Plane.transform.position;
		Game.Do("stick 1 1", "wait 1");
		Vector3 now = Game.Plane.transform.position;
		Assert.True(now.y - start.y > 10 && now.x - start.x > 18, start + " " + now);
		Assert.True(Game.Plane.transform.rotation.z > 0.2f);
		Assert.Equal(1.2f, Game.Get<AudioSource>("Propeller").pitch, 3);
		Game.Do("stick -0.5 -0.5", "wait 3");
		Vector2 velocity = Game.Plane.rigidbody2D.velocity;
		// Precision 1 compares to one decimal place: three seconds at a stick of (-0.5, -0.5) must
		// bring the velocity to (5, -5), with the nose turned down.
		Assert.Equal(5, velocity.x, 1);
		Assert.Equal(-5, velocity.y, 1);
		Assert.True(Game.Plane.transform.rotation.z < 0);
	}

	[Fact]
	public void NoClimbingAboveFifty()
	{
		Game.Start("1");
		Game.Plane.transform.position = new Vector3(0, 55, 0);
		// Placed at 55, above the ceiling of 50, a full upward stick must not raise it (0.01
		// allows for float error); a full downward stick then takes it below 50.
		Game.Do("stick 0 1", "wait 2");
		Assert.True(Game.Plane.transform.position.y <= 55.01f);
		Game.Do("stick 0 -1", "wait 1");
		Assert.True(Game.Plane.transform.position.y < 50);
	}

	[Fact]
	public void TheJoystickFollowsTheFingerToThePadsEdgeAndRecentresOnLift()
	{
		Game.Start("1");
		Joystick pad = Game.Get<Joystick>("Joystick");
		GUITexture knob = Game.Get<GUITexture>("Joystick");
		Game.Do("stick 0.5 -0.25");
		Assert.Equal(0.5f, pad.position.x, 3);
		Assert.Equal(-0.25f, pad.position.y, 3);
		// A lean of 3 clamps to 1, and the knob stops half the pad's width right of its rest at
		// Scenes.Pad.x.
		Game.Do("stick 3 0");
		Assert.Equal(1, pad.position.x, 3);
		Assert.Equal(Scenes.Pad.x + Scenes.Pad.width / 2, knob.pixelInset.x);
		Game.Do("lift");
		Assert.Equal(0, pad.position.x);
		Assert.Equal(Scenes.Pad.x, knob.pixelInset.x);
		// A second finger that goes down at (700, 400) and drags across the screen leaves the pad
		// centred.
		Host.TouchDown(2, new Vector2(700, 400));
		Host.Frame(1 / 30f);
		Host.TouchMove(2, new Vector2(100, 100));
		Host.Frame(1 / 30f);
		Assert.Equal(0, pad.position.x);
	}

	[Fact]
	public void WeaponsFireWhileHeldWithTheirReloadAndAmmo()
	{
		Game.Start("1");
		Game.Do("fire gun", "fire rocket", "fire bomb", "wait 1.95");
		PlayerController plane = Game.Plane;
		// In 1.95 s of holding, five to seven bullets leave while rockets and bombs drop to 18 and
		// 9.
		Assert.InRange(Game.Count("Bullet(Clone)"), 5, 7);
		Assert.Equal(18, plane.rocketAmmo);
		Assert.Equal(9, plane.bombAmmo);
		Game.Do("cease gun", "cease rocket", "cease bomb", "wait 2");
		Assert.Equal(18, plane.rocketAmmo);
		Assert.Equal(9, plane.bombAmmo);
		Assert.Contains(Host.screen, i => i.kind == "Label" && i.text == "18");
		Assert.Contains(Host.screen, i => i.kind == "Label" && i.text == "100/100");
		// At zero rockets, a held fire must not take the count below zero.
		plane.rocketAmmo = 0;
		Game.Do("fire rocket", "wait 2");
		Assert.Equal(0, plane.rocketAmmo);
	}

	[Fact]
	public void HousesCarsAndBunkersBreakDieAndPay()
	{
		Game.Start("1");
		GameObject house = Game.Spawn(Generator.house, 0, -100);
		// The house has 40 hit points, as the far house in the bang test keeps. After 40 damage it
		// has paid nothing yet, and only 1 more brings the ruins.
		house.SendMessage("ApplyDamage", 20f, SendMessageOptions.RequireReceiver);
		Assert.Equal("brokenHouse", house.GetComponent<SpriteRenderer>().sprite.name.Substring(0, 11));
		house.SendMessage("ApplyDamage", 20f, SendMessageOptions.RequireReceiver);
		Assert.Equal(0, Game.Plane.score);
		house.SendMessage("ApplyDamage", 1f, SendMessageOptions.RequireReceiver);
		Assert.StartsWith("ruins", house.GetComponent<SpriteRenderer>().sprite.name);
		Host.Frame(1 / 30f);
		Assert.Null(house.collider2D);
		Assert.Equal(10, Game.Plane.score);

		GameObject car = Game.Spawn(Car, 0, -100);
		// Two hits of 15 finish the car, which then pays 15 and takes the score from 10 to 25.
		car.SendMessage("ApplyDamage", 15f, SendMessageOptions.RequireReceiver);
		Assert.Equal("CarHalf", car.GetComponent<SpriteRenderer>().sprite.name);
		car.SendMessage("ApplyDamage", 15f, SendMessageOptions.RequireReceiver);
		Host.Frame(1 / 30f);
		Assert.Null(car.transform.FindChild("Wheel"));
		Assert.Null(car.rigidbody2D);
		Assert.Equal(0.3f, car.GetComponent<SpriteRenderer>().material.color.r);
		Assert.Equal(1, Game.Count("Bang(Clone)"));
		Assert.Equal(25, Game.Plane.score);

		GameObject bunker = Game.Spawn(Generator.bunker[0], 0, -100);
		// A hit of 80 wrecks the bunker and pays 40; money grows with the score, so both reach 65.
		bunker.SendMessage("ApplyDamage", 80f, SendMessageOptions.RequireReceiver);
		Assert.Equal("bunkerZero", bunker.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(65, Game.Plane.score);
		Assert.Equal(65, Game.Plane.money);
		Host.Run(2.1f);
		Assert.DoesNotContain(car, Host.objects);
		Assert.DoesNotContain(bunker, Host.objects);
	}

	[Fact]
	public void ABulletHitsACarDirectly()
	{
		Game.Start("1");
		Game.Do("wait 1");
		Vector3 p = Game.Plane.transform.position;
		GameObject car = Game.Spawn(Car, p.x + 30, p.y);
		Game.Do("fire gun", "wait 0.2");
		Assert.Equal(20f, Game.Field<float>(car.GetComponent<CarScript>(), "hP"));
	}

	[Fact]
	public void ARocketBurstsOnAHouseIntoABangThatBooms()
	{
		Game.Start("1");
		Game.Do("wait 1");
		Vector3 p = Game.Plane.transform.position;
		GameObject house = Game.Spawn(Generator.house, p.x + 30, p.y);
		// The rocket takes the house from 40 to 10 hit points, and its bang, 30 away, leaves the
		// plane's health at 100.
		Game.Do("fire rocket", "wait 0.3");
		Assert.Equal(10f, house.GetComponent<HouseScript>().hP);
		Assert.Equal(0, Game.Count("Rocket(Clone)"));
		Assert.StartsWith("boom", Game.Get<AudioSource>("BangGO").lastPlayed.name);
		Assert.Equal(100, Game.Plane.health);
	}

	[Fact]
	public void ABangReachesWhatIsWithinItsRadiusOnly()
	{
		Game.Start("1");
		GameObject near = Game.Spawn(Generator.house, 0, -100), far = Game.Spawn(Generator.house, 30, -100);
		// The near house's centre is 10 from the bang, beyond the radius of 6, yet it takes the 15
		// damage (40 to 25); the far house, 40 away, keeps 40.
		Transform bang = (Transform)Object.Instantiate(Game.Plane.rocket.GetComponent<RocketScript>().bang, new Vector3(-10, -100, 0), Quaternion.identity);
		bang.GetComponent<BangScript>().damage = 15;
		bang.GetComponent<BangScript>().radius = 6;
		Host.Frame(1 / 30f);
		Assert.Equal(25f, near.GetComponent<HouseScript>().hP);
		Assert.Equal(40f, far.GetComponent<HouseScript>().hP);
		Host.Run(1);
		Assert.Equal(0, Game.Count("Bang(Clone)"));
	}

	[Fact]
	public void ScoreRaisesTheLevelAndTheGeneratorsUpToNine()
	{
		Game.Start("1");
		// Levels come at 30 and 80 points, but each AddScore call raises at most one: 100000
		// points give only level 3, and eight one-point calls take it to 10.
		Game.Plane.AddScore(29);
		Assert.Equal(0, Game.Plane.level);
		Game.Plane.AddScore(1);
		Host.Frame(1 / 30f);
		Assert.True(Game.Shows("LEVEL: 1"));
		Assert.Equal(1, Generator.level);
		Game.Plane.AddScore(49);
		Assert.Equal(1, Game.Plane.level);
		Game.Plane.AddScore(1);
		Assert.Equal(2, Game.Plane.level);
		Game.Plane.AddScore(100000);
		Assert.Equal(3, Game.Plane.level);
		for (int i = 0; i < 8; i++) Game.Plane.AddScore(1);
		Assert.Equal(10, Game.Plane.level);
		// The generator's level stops at 9 however often AddLevel is called.
		for (int i = 0; i < 10; i++) Generator.AddLevel();
		Assert.Equal(9, Generator.level);
	}

	[Fact]
	public void TheWorldSpawnsAheadLeapfrogsAndClearsBehind()
	{
		Game.Start("1");
		Game.Do("stick 1 0", "wait 30");
		float back = Game.Get<Transform>("BackCollider").position.x;
		Assert.True(back > 600);
		Assert.True(Game.Count("House(Clone)") > 2 && Game.Count("Car(Clone)") + Game.Count("Truck(Clone)") > 1);
		// After 30 s, clones other than bullets that lie more than 6 behind the back collider are
		// gone. The ground keeps ten pieces, moved ahead rather than multiplied.
		Assert.Empty(Host.objects.FindAll(o => o.name.EndsWith("(Clone)") && o.name != "Bullet(Clone)" && o.transform.position.x < back - 6));
		Assert.Equal(10, Game.Count("Ground"));
		Assert.Empty(Host.objects.FindAll(o => (o.name == "Ground" || o.name == "Background") && o.transform.position.x < back - 51));
		Assert.True(Host.objects.Exists(o => o.name == "Ground" && o.transform.position.x > back + 300));
	}

	[Fact]
	public void TheGeneratorPicksByTheLevelsChanceTableAndBunkersWaitForTheirLevel()
	{
		Game.Start("1");
		Generator.vehicleRandomChance[1, 0] = 2;
		Game.Do("wait 15");
		Assert.True(Game.Count("Car(Clone)") > 1);
		Assert.Equal(0, Game.Count("Truck(Clone)"));
		Assert.Equal(0, Game.Count("Bunker1(Clone)") + Game.Count("Bunker2(Clone)"));
		Generator.vehicleRandomChance[1, 0] = 0;
		Generator.vehicleRandomChance[1, 2] = 0;
		// Because each AddScore call raises one level at most, 80 points and then a call with none
		// take the plane from level 0 to 2.
		Game.Plane.AddScore(80);
		Game.Plane.AddScore(0);
		Game.Do("wait 15");
		Assert.True(Game.Count("Truck(Clone)") > 1);
		Assert.True(Game.Count("Bunker1(Clone)") + Game.Count("Bunker2(Clone)") > 0);
	}

	[Fact]
	public void ACollisionHurtsBothAndAtZeroTheGameIsOver()
	{
		Game.Start("1");
		Vector3 p = Game.Plane.transform.position;
		GameObject car = Game.Spawn(Car, p.x, p.y);
		// Spawned onto the plane, the car hits it within the spawn frame: the plane goes from 100
		// to 90 health and the car to 10 hit points.
		Assert.Equal(90, Game.Plane.health);
		Assert.Equal(10f, Game.Field<float>(car.GetComponent<CarScript>(), "hP"));
		Assert.Equal(1, Game.Get<ParticleSystem>("DamageParticle").emitted);
		Assert.StartsWith("hit", Game.Plane.audio.lastPlayed.name);
		Host.Frame(1 / 30f);
		Assert.Equal(0.5f, Game.Plane.renderer.material.color.g);
		Game.Do("wait 1.5");
		Assert.Equal(1f, Game.Plane.renderer.material.color.g);
		Game.Plane.gameObject.SendMessage("ApplyDamage", 40, SendMessageOptions.RequireReceiver);
		Assert.Equal("planeBroken1", Game.Get<SpriteRenderer>("Player").sprite.name);
		// Health goes from 90 to 50 to 0 here, and reaching zero ends the game.
		Game.Plane.gameObject.SendMessage("ApplyDamage", 50, SendMessageOptions.RequireReceiver);
		float y = Game.Plane.transform.position.y;
		Game.Do("wait 1");
		Assert.True(Game.Shows("Game Over!"));
		Assert.Equal(1, Game.Plane.rigidbody2D.gravityScale);
		Assert.True(Time.timeScale < 0.9f && Game.Plane.transform.position.y < y);
		Game.Plane.ApplyDamage(10);
		// Damage after game over does not report the score a second time.
		Assert.Single(Host.log, l => l.StartsWith("Social: score"));
	}

	[Fact]
	public void PauseShowsTheAdOnceSellsAmmoAndResumes()
	{
		Game.Start("1");
		PlayerController plane = Game.Plane;
		plane.money = 500;
		MyAdvertisment ad = Game.Get<MyAdvertisment>("AdObj");
		Game.Do("tap P");
		Assert.Equal(0, Time.timeScale);
		Assert.True(ad.shown && Game.Get<AudioSource>("Propeller").mute);
		Game.Do("tap Bbombs");
		// Before the ammo is changed, buying bombs charges nothing. From 7 it fills only to 10 and
		// from 2 adds 5, and the three buys leave 350 of the 500 coins, saved at once.
		Assert.Equal(500, plane.money);
		plane.bombAmmo = 7;
		Game.Do("tap Bbombs");
		Assert.Equal(10, plane.bombAmmo);
		plane.bombAmmo = 2;
		Game.Do("tap Bbombs");
		Assert.Equal(7, plane.bombAmmo);
		plane.rocketAmmo = 15;
		Game.Do("tap Rockets");
		Assert.Equal(20, plane.rocketAmmo);
		Assert.Equal(350, PlayerPrefs.GetInt("PlayerMoney"));
		Game.Do("tap Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(ad.shown);
		Game.Do("back", "back");
		// After resuming, two presses of back load the menu scene "0".
		Assert.Equal("0", Host.scene);
	}

	[Fact]
	public void PauseExitAndRestartSaveTheCoins()
	{
		Game.Start("1");
		Game.Plane.AddScore(20);
		Game.Do("tap P", "back");
		Assert.Equal("1", Host.scene);
		Game.Do("tap Restart");
		// Restart saves the 20 coins earned and starts again at score 0.
		Assert.Equal(20, PlayerPrefs.GetInt("PlayerMoney"));
		Assert.Equal(0, Game.Plane.score);
		Game.Do("tap P", "tap Exit");
		Assert.Equal("0", Host.scene);
	}

	[Fact]
	public void GameOverSavesTheCoinsAndSharesRestartsAndAsksForSignIn()
	{
		Game.Start("1");
		Game.Plane.AddScore(25);
		Game.Plane.GameOver();
		Game.Do("wait 0.1", "tap Share");
		Assert.True(Game.Shows("Game Over!\nScore: 25"));
		Assert.Equal(25, PlayerPrefs.GetInt("PlayerMoney"));
		// Share starts an Android send intent whose text begins with the score.
		Assert.Contains(Host.log, l => l.StartsWith("Android: startActivity setAction(ACTION_SEND) setType(text/plain) putExtra(EXTRA_SUBJECT, SUBJECT) putExtra(EXTRA_TEXT, I get 25 "));
		Game.Do("tap Highscore");
		Assert.Contains("Social: sign-in refused", Host.log);
		Game.Do("tap Restart");
		Assert.False(Game.Shows("Game Over!"));
		Game.Plane.GameOver();
		Game.Do("wait 0.1", "tap Exit");
		Assert.Equal("0", Host.scene);
	}
}
