/*
 * Tests drive the tutorial scene, the HUD and the unsupported app-state client. Game starts
 * scenes, sends taps and waits, and finds objects by name, while Host advances frames and records
 * the current scene and the log. Each test calls Game.Start before it reads any scene object.
 */
using System;
using GooglePlayGames.Native;
using UnityEngine;
using Xunit;

public class TutorialAndPartsTests
{
	/// <summary>
	/// Looked up again on every access, so it always refers to the player of the scene loaded last.
	/// </summary>
	static toturialPlayer Tutor
	{
		get { return Game.Get<toturialPlayer>("Player"); }
	}

	[Fact]
	public void TheTutorialWalksItsStepsThenTheBestPlaneBlowsUp()
	{
		Game.Start("Toturial");
		Assert.True(Game.Shows("Plane controls"));
		// A time scale of zero shows the tutorial holds the game while an instruction is on
		// screen.
		Assert.Equal(0, Time.timeScale);
		Game.Do("tap OK", "tap OK", "tap OK");
		Assert.True(Game.Shows("press Pause"));
		Assert.Equal(0, Time.timeScale);
		Game.Do("tap P");
		Assert.True(Game.Shows("Here u can buy ammo"));
		Assert.True(Game.Get<MyAdvertisment>("AdObj").shown);
		// Ammo is set below the maximum so the purchase visibly refills it.
		Tutor.bombAmmo = 3;
		Game.Do("tap Bbombs", "tap Rockets");
		Assert.Equal(Tutor.bombMaxAmmo, Tutor.bombAmmo);
		Assert.Equal(450, Tutor.money);
		Game.Do("tap Try it!");
		Assert.True(Game.Shows("Try best plane"));
		Assert.Equal(99, Tutor.health);
		// After 3.2 seconds health drops by 20, from 99 to 79, and a boom sound plays.
		Game.Do("wait 3.2");
		Assert.Equal(79, Tutor.health);
		Assert.StartsWith("boom", Game.Get<AudioSource>("BangGO").lastPlayed.name);
		Game.Spawn(Game.Get<GeneratorOfPeoples>("GeneratorOfPeoples").vehicle[0], Tutor.transform.position.x, Tutor.transform.position.y);
		// A vehicle spawned on the player takes another 20 within one frame and sets the green
		// channel to 0.5.
		Host.Frame(1 / 30f);
		Assert.Equal(59, Tutor.health);
		Assert.Equal(0.5f, Tutor.renderer.material.color.g);
		Tutor.ApplyDamage(100);
		Game.Do("wait 0.1");
		Assert.True(Game.Shows("Game Over!"));
		Game.Do("tap New Game");
		Assert.Equal("1", Host.scene);
		Game.Start("Toturial");
		Game.Do("tap P", "tap Exit");
		Assert.Equal("0", Host.scene);
	}

	[Fact]
	public void TutorialLevelsCarryTheRestOverAndStopAtNine()
	{
		Game.Start("Toturial");
		Tutor.AddScore(40);
		Tutor.AddScore(30);
		Assert.Equal(1, Tutor.level);
		Tutor.AddScore(29);
		Assert.Equal(1, Tutor.level);
		// Here 40+30+29+1 reaches exactly 100, the first point at which the level rises.
		Tutor.AddScore(1);
		Assert.Equal(2, Tutor.level);
		// These 1000 further points would pass level 9, but the level stays at 9 and the generator
		// follows it.
		for (int i = 0; i < 20; i++) Tutor.AddScore(50);
		Assert.Equal(9, Tutor.level);
		Assert.Equal(9, Game.Get<GeneratorOfPeoples>("GeneratorOfPeoples").level);
	}

	[Fact]
	public void TheHudIsABarOverTheTopEighthOrSwitchesOffWithoutATexture()
	{
		Game.Start("1");
		Rect bar = Game.Get<GUITexture>("HUD").pixelInset;
		// A height of 60 at y 420 ends at 480, and 60 is one eighth of that.
		Assert.Equal(new[] { 0f, 420, 800, 60 }, new[] { bar.x, bar.y, bar.width, bar.height });
		GameObject bare = new GameObject("Bare HUD");
		bare.AddComponent<GUITexture>();
		bare.AddComponent<HUD>();
		Host.Frame(1 / 30f);
		Assert.False(bare.active);
		Assert.Contains("Error: HUD object requires a valid texture!", Host.log);
	}

	[Fact]
	public void TheUnsupportedAppStateClientRefusesEveryCallWithItsMessage()
	{
		UnsupportedAppStateClient client = new UnsupportedAppStateClient("no saved games here");
		Assert.Equal("no saved games here", Assert.Throws<NotImplementedException>(() => client.LoadState(0, null)).Message);
		Assert.Equal("no saved games here", Assert.Throws<NotImplementedException>(() => client.UpdateState(1, new byte[1], null)).Message);
		// A null message is rejected at construction rather than at the first call.
		Assert.Throws<ArgumentNullException>(() => new UnsupportedAppStateClient(null));
	}
}
