using UnityEngine;
using Xunit;

public class MenuTests
{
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
		PlayerPrefs.SetInt("PlayerMoney", 700);
		PlayerPrefs.SetString("OpenedPlanes", "110");
		Game.Start("0", fresh: false);
		Game.Do("tap No");
		Assert.True(Game.Shows("700"));
		Assert.True(Game.Item("plane2").enabled);
	}
}
