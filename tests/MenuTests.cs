/*
 * Drives scene "0", the menu, by taps on its recorded GUI, and checks what it saves to PlayerPrefs
 * and which stage it loads with those values. Menu sets up a returning player: a first start
 * creates the keys, the test overwrites some of them, and a second start without the fresh reset
 * makes the menu read them as saved. OpenIAB.paidForTest decides here whether a store purchase
 * comes back paid.
 */
using OnePF;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// The menu as a returning player sees it: past the first game and the social prompt, with these coins.
	static void Menu(int money, string planes = "100", string planeDigits = "000")
	{
		Game.Start("0");
		PlayerPrefs.SetInt("FirstLaunch", 1);
		PlayerPrefs.SetInt("FirstGame", 1);
		PlayerPrefs.SetInt("PlayerMoney", money);
		PlayerPrefs.SetString("OpenedPlanes", planes);
		PlayerPrefs.SetString("1PlaneChar", planeDigits);
		Game.Start("0", fresh: false);
	}

	[Fact]
	public void FirstStartCreatesEveryKeyWithItsDefaultAndALaterStartLoadsThem()
	{
		Game.Start("0");
		Assert.Equal("10", PlayerPrefs.GetString("OpenedLevels"));
		Assert.Equal("100", PlayerPrefs.GetString("OpenedPlanes"));
		foreach (string plane in new[] { "1PlaneChar", "2PlaneChar", "3PlaneChar" }) Assert.Equal("000", PlayerPrefs.GetString(plane));
		foreach (string key in new[] { "AllUnlocked", "SelectedPlane", "FirstGame", "FirstLaunch", "Social", "PlayerMoney", "SelectedPlaneAmmo", "SelectedPlaneSpeed", "SelectedPlaneHull" })
		{
			Assert.True(PlayerPrefs.HasKey(key), key);
			Assert.Equal(0, PlayerPrefs.GetInt(key));
		}
		// With "352" the upgrade screen reads ammo 3, power 5 and hull 2, and the second "1" in
		// "110" enables plane2.
		Menu(700, "110", "352");
		Assert.True(Game.Shows("700"));
		Assert.True(Game.Item("plane2").enabled);
		Game.Do("tap Upgrade");
		Assert.True(Game.Shows("AMMO LVL 3") && Game.Shows("PWR LVL 5") && Game.Shows("HULL LVL 2"));
	}

	[Fact]
	public void SocialPromptComesOnTheSecondLaunchAndFromTheSocialButton()
	{
		Game.Start("0");
		Assert.False(Game.Shows("Yes"));
		// The prompt comes on the second start only; Yes sets Social to 1 and tries a sign-in,
		// which is refused here.
		Game.Start("0", fresh: false);
		Game.Do("tap Yes");
		Assert.Equal(1, PlayerPrefs.GetInt("Social"));
		Assert.Contains("Social: sign-in refused", Host.log);
		Assert.True(Game.Shows("Next"));
		Game.Do("tap Social", "tap No");
		Assert.Equal(0, PlayerPrefs.GetInt("Social"));
		Assert.False(Game.Shows("Yes"));
	}

	[Fact]
	public void TappingAnOwnedPlaneSelectsItForTheGame()
	{
		Menu(0, "110");
		Assert.False(Game.Item("plane3").enabled);
		Game.Do("tap plane2");
		// SelectedPlane is zero-based, so plane2 is 1 and its marker stands at x 304; stage 1 then
		// flies plane2 with 150 health.
		Assert.Equal(304, Game.Item("chosen").rect.x);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedPlane"));
		Game.Do("tap Next", "tap 1 stage");
		Assert.Equal("1", Host.scene);
		Assert.Equal("plane2", Game.Get<SpriteRenderer>("Player").sprite.name);
		Assert.Equal(150, Game.Plane.healthMax);
	}

	[Fact]
	public void AnUpgradeIsPaidSavedAndFlownAtTheNewLevel()
	{
		Menu(1000);
		Game.Do("tap Upgrade", "tap Upgr");
		Assert.True(Game.Shows("AMMO LVL 1"));
		Assert.Equal("100", PlayerPrefs.GetString("1PlaneChar"));
		// A level-0 upgrade costs 50: ammo goes to 1, the first digit of 1PlaneChar to 1 and the
		// coins to 950. With ammo and hull at 1, the plane then carries 22 rockets and 110 health.
		Assert.Equal(950, PlayerPrefs.GetInt("PlayerMoney"));
		Game.Do("tap Upgr 3");
		Assert.Equal(900, PlayerPrefs.GetInt("PlayerMoney"));
		Game.Do("tap Next", "tap 1 stage");
		Assert.Equal(22, Game.Plane.rocketMaxAmmo);
		Assert.Equal(110, Game.Plane.healthMax);
	}

	[Fact]
	public void UpgradePriceGrowsWithTheLevelAndStopsAtNine()
	{
		Menu(1000, "100", "890");
		Game.Do("tap Upgrade");
		// Prices shown are 50 at level 0 and 450 at level 8, so buying ammo level 9 takes 1000
		// coins to 550. Power at 9 and now ammo both show Max LVL boxes instead of buttons.
		Assert.True(Game.Shows("Upgr 450 C") && Game.Shows("Upgr 50 C"));
		Game.Do("tap Upgr");
		Assert.Equal(550, PlayerPrefs.GetInt("PlayerMoney"));
		Assert.Equal("990", PlayerPrefs.GetString("1PlaneChar"));
		Assert.Equal(9, PlayerPrefs.GetInt("SelectedPlaneAmmo"));
		Assert.Equal("Box", Game.Item("Max LVL").kind);
		Assert.Equal(2, Host.screen.FindAll(i => i.text == "Max LVL").Count);
	}

	[Fact]
	public void TooFewCoinsForAnUpgradeOpensTheShopWhoseBackReturns()
	{
		Menu(40);
		// 40 coins fall short of the 50 upgrade, so the shop opens and nothing is written.
		Game.Do("tap Upgrade", "tap Upgr");
		Assert.True(Game.Shows("SHOP"));
		Assert.Equal("000", PlayerPrefs.GetString("1PlaneChar"));
		Game.Do("tap Back");
		Assert.True(Game.Shows("AMMO LVL 0"));
		Game.Do("tap Back");
		Assert.True(Game.Shows("Next") && Game.Shows("plane1"));
	}

	[Fact]
	public void BoughtPlanesAreOwnedAndChosenForTheGame()
	{
		Menu(400);
		Game.Do("tap BUY: 500");
		Assert.False(Game.Item("BUY:\n500").enabled);
		Game.Do("tap Shop", "tap Back", "tap Back");
		Assert.True(Game.Shows("Next"));
		PlayerPrefs.SetInt("PlayerMoney", 2100);
		Game.Start("0", fresh: false);
		Game.Do("tap BUY: 500", "tap BUY");
		Assert.Equal("110", PlayerPrefs.GetString("OpenedPlanes"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedPlane"));
		Assert.Equal(304, Game.Item("chosen").rect.x);
		Game.Do("tap BUY: 1500", "tap Shop", "tap Back", "tap BUY");
		Assert.True(Game.Shows("Next"));
		Assert.Equal("111", PlayerPrefs.GetString("OpenedPlanes"));
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedPlane"));
		// 2100 less 500 and 1500 leaves 100, and each bought plane becomes owned and selected.
		Assert.Equal(100, PlayerPrefs.GetInt("PlayerMoney"));
		Game.Do("tap Next", "tap 1 stage");
		Assert.Equal("plane3", Game.Get<SpriteRenderer>("Player").sprite.name);
		Assert.Equal(200, Game.Plane.healthMax);
	}

	[Fact]
	public void StageTwoIsBoughtWithCoinsThenLoads()
	{
		Menu(1200);
		Game.Do("tap Next", "tap Unlock 2lvl", "tap Shop", "tap Back", "tap BUY");
		Assert.True(Game.Shows("Select level"));
		Assert.Equal("11", PlayerPrefs.GetString("OpenedLevels"));
		// Stage 2 costs 1000 of the 1200 coins, and its generator starts bunkers from level 0.
		Assert.Equal(200, PlayerPrefs.GetInt("PlayerMoney"));
		Game.Do("tap 2 stage");
		Assert.Equal("2", Host.scene);
		Assert.Equal(0, Game.Get<GeneratorOfPeoples>("GeneratorOfPeoples").bunkerStartLevel);
	}

	[Fact]
	public void ShopPurchasesGrantOnlyWhatTheStoreReportsPaid()
	{
		Menu(10);
		Game.Do("tap Shop", "tap Unlock all", "tap Get 100");
		Assert.Contains("OpenIAB: purchase of com.google.play:unlock_all not paid", Host.log);
		Assert.Equal(10, PlayerPrefs.GetInt("PlayerMoney"));
		Assert.Equal("100", PlayerPrefs.GetString("OpenedPlanes"));
		OpenIAB.paidForTest = true;
		try
		{
			Game.Do("tap Unlock all");
			// Once paid, Unlock all adds 200000 coins and opens every plane and level, and Get 100
			// then adds 100000 more.
			Assert.Equal(200010, PlayerPrefs.GetInt("PlayerMoney"));
			Assert.Equal("111", PlayerPrefs.GetString("OpenedPlanes"));
			Assert.Equal("11", PlayerPrefs.GetString("OpenedLevels"));
			Assert.Equal(1, PlayerPrefs.GetInt("AllUnlocked"));
			Game.Do("tap Get 100");
			Assert.Equal(300010, PlayerPrefs.GetInt("PlayerMoney"));
		}
		finally
		{
			// The flag is static, so it is cleared here even when an assertion fails, before other
			// tests run.
			OpenIAB.paidForTest = false;
		}
	}

	[Fact]
	public void StageOneIsTheTutorialOnTheFirstGameOnly()
	{
		Game.Start("0");
		Game.Do("tap Next", "tap 1 stage");
		// On the first game, stage 1 is the tutorial scene and FirstGame is set to 1. On the next
		// start, No dismisses the social prompt and stage 1 is the real one.
		Assert.Equal("Toturial", Host.scene);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstGame"));
		Game.Start("0", fresh: false);
		Game.Do("tap No", "tap Next", "tap 1 stage");
		Assert.Equal("1", Host.scene);
	}

	[Fact]
	public void BackAndEscapeWalkBetweenScreensAndQuitFromTheMain()
	{
		Menu(0);
		Game.Do("wait 1", "tap Next", "back");
		Assert.True(Game.Shows("Shop") && !Game.Shows("1 stage"));
		Assert.False(Host.quit);
		Game.Do("wait 1", "tap Shop", "back");
		Assert.True(Game.Shows("plane1") && !Game.Shows("SHOP"));
		Game.Do("wait 1", "back");
		// Back steps from level select and from the shop to the main screen, and on the main
		// screen it quits, as Exit does.
		Assert.True(Host.quit);
		Menu(0);
		Game.Do("tap Exit");
		Assert.True(Host.quit);
	}
}
