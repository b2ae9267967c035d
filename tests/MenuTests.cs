/*
 * Exercises the splash and the main menu: the scene buttons, the mute toggle kept across scenes,
 * ResetData, the button and purchase sounds, and the cube turned by the arrow keys.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashLoadsTheMenuAfterItsWait()
	{
		Play.Start();
		// Play.Start already waits 2.6 s, which is past the splash's wait.
		Assert.Contains("scene MainMenu", Play.Screen());
	}

	[Theory]
	[InlineData("Play", "Game")]
	[InlineData("Store", "Store")]
	[InlineData("Inventory", "Inventory")]
	public void MenuButtonsLoadTheirScenes(string button, string scene)
	{
		Play.Start();
		Play.Do("click " + button);
		Assert.Contains("scene " + scene, Play.Screen());
	}

	[Fact]
	public void SoundMutesAndTheStateHoldsAcrossScenes()
	{
		Play.Start();
		Play.Do("click Sound");
		Assert.Equal(0, AudioListener.volume);
		// The mute icon shows again after going to the Store and back.
		Assert.Contains("button Sound [mute]", Play.Do("click Store", "click Back", "show"));
		Play.Do("click Sound");
		Assert.Equal(1, AudioListener.volume);
		Assert.Contains("button Sound [sound]", Play.Screen());
	}

	[Fact]
	public void ResetDataWipesSavedProgress()
	{
		Play.Start();
		DataController.AddCurrenyToPlayer(50);
		DataController.SaveWeapon(WeaponType.ShotGun);
		Play.Do("click ResetData");
		Assert.Equal(0, DataController.GetPlayersCurrency());
		// ResetData clears the balance and the unlocked weapon list.
		Assert.Empty(DataController.GetUnlockedWeapons());
	}

	[Fact]
	public void ButtonsClickThroughTheSceneManagerAndPurchasesRing()
	{
		Play.Start();
		Play.Do("click Store", "wait 0.1");
		SoundButtonManager manager = Play.Find<SoundButtonManager>("SoundButtonManager");
		Play.Do("click DebugCurrency");
		// An ordinary click plays only the button sound. A completed grenade purchase then plays
		// the cash sound.
		Assert.True(manager.buttonAS.isPlaying);
		Assert.False(manager.cashAS.isPlaying);
		Play.Do("click OtherTab", "click BuyGrenade", "click Yes");
		Assert.True(manager.cashAS.isPlaying);
	}

	[Fact]
	public void ArrowKeysTurnTheCubeAboutItsPivots()
	{
		Play.Start();
		Transform cube = Play.Find<TurnCube>("Cube").transform;
		Play.Do("key LeftArrow", "wait 1.2");
		// The left arrow turns the cube by -90 degrees about a pivot, ending at (2, 0, 0) with yaw
		// 270 within 1.2 s.
		Assert.True(Vector3.Distance(new Vector3(2, 0, 0), cube.position) < 0.1f);
		Assert.Equal(270, cube.rotation.eulerAngles.y, 0.01f);
		Play.Do("key RightArrow", "wait 1.2");
		// The right arrow turns it back to yaw 0, which can read either side of the 360 wrap.
		Assert.True(cube.rotation.eulerAngles.y < 0.01f || cube.rotation.eulerAngles.y > 359.99f);
		// Each turn ends at 90°, whenever in the fixed steps it starts.
		Play.Do("wait 6", "key LeftArrow", "wait 1.2", "key LeftArrow", "wait 1.2");
		// From 0, two left turns give 0 - 90 - 90 = -180, read as 180.
		Assert.Equal(180, cube.rotation.eulerAngles.y, 0.01f);
	}
}
