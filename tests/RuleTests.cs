/*
 * Tests the rules under the UI: saves reopened from their file, the order and uniqueness of the
 * weapon lists, reload arithmetic, wave growth, InstantKill, and death being final.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void ProgressIsSavedToTheFileAndLastsToTheNextRun()
	{
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		// Opening the same file a second time reloads it, so the values read next come from what
		// was written.
		PlayerPrefs.Open(prefs);
		DataController.AddCurrenyToPlayer(30);
		DataController.RemoveCurrenyFromPlayer(12);
		DataController.UpgradeWeapon(1, WeaponType.SubMachine);
		DataController.UpgradePerk(3, PerkType.Reload);
		DataController.AddGrenadeAmount(WeaponType.DistractionGrenade, 2);
		PlayerPrefs.Open(prefs);
		Assert.Equal(18, DataController.GetPlayersCurrency());
		Assert.Equal(1, DataController.GetWeaponUpgrade(WeaponType.SubMachine));
		// Keys that were never written read as 0.
		Assert.Equal(0, DataController.GetWeaponUpgrade(WeaponType.ShotGun));
		Assert.Equal(3, DataController.GetPerkRank(PerkType.Reload));
		Assert.Equal(0, DataController.GetPerkRank(PerkType.Armor));
		Assert.Equal(2, DataController.GetGrenadeAmount(WeaponType.DistractionGrenade));
	}

	[Fact]
	public void WeaponListsKeepTheirOrderAndNoTwins()
	{
		PlayerPrefs.Open(Path.GetTempFileName());
		DataController.SaveEquippedWeapon(WeaponType.ShotGun);
		DataController.SaveEquippedWeapon(WeaponType.Pistol);
		DataController.SaveEquippedWeapon(WeaponType.ShotGun);
		DataController.SaveWeapon(WeaponType.FlameTrower);
		DataController.SaveWeapon(WeaponType.FlameTrower);
		// The second ShotGun equip is ignored and the order is kept: ShotGun (2), then Pistol (0).
		// FlameTrower (3) is likewise unlocked only once.
		Assert.Equal(new[] { 2, 0 }, DataController.GetEquippedWeapons().ToArray());
		Assert.Equal(new[] { 3 }, DataController.GetUnlockedWeapons().ToArray());
		DataController.RemoveEquippedWeapon(WeaponType.ShotGun);
		// Removing a weapon that is not equipped changes nothing.
		DataController.RemoveEquippedWeapon(WeaponType.SubMachine);
		Assert.Equal(new[] { 0 }, DataController.GetEquippedWeapons().ToArray());
	}

	/// <summary>
	/// Builds a bare Weapon whose reloadAfter holds 10 and 20. The reload results show these act as
	/// the clip size at upgrade 0 and at upgrade 1.
	/// </summary>
	static Weapon Gun(WeaponType type, int clip, int reserve)
	{
		Weapon w = new GameObject("Gun").AddComponent<Weapon>();
		w.weaponType = type;
		w.reloadAfter = new float[] { 10, 20 };
		w.bulletsInClip = clip;
		w.amountOfBulletsLeft = reserve;
		return w;
	}

	[Fact]
	public void ReloadTakesTheRoundsFromTheReserveUpToTheClipOfTheUpgrade()
	{
		// ReloadWeapon reads this static, so it is set before each case.
		WeaponController.currentWeaponUpgrade = 0;
		Weapon full = Gun(WeaponType.ShotGun, 4, 50);
		full.ReloadWeapon();
		// 4 in the clip and 50 in reserve: 6 rounds move, giving 10 and 44.
		Assert.Equal(10, full.bulletsInClip);
		Assert.Equal(44, full.amountOfBulletsLeft);

		Weapon short_ = Gun(WeaponType.SubMachine, 2, 3);
		short_.ReloadWeapon();
		// The reserve holds only 3 of the 8 rounds needed, so the clip reaches 5 and the reserve
		// 0.
		Assert.Equal(5, short_.bulletsInClip);
		Assert.Equal(0, short_.amountOfBulletsLeft);

		WeaponController.currentWeaponUpgrade = 1;
		Weapon upgraded = Gun(WeaponType.SubMachine, 0, 100);
		upgraded.ReloadWeapon();
		// At upgrade 1 the clip size is 20: 20 rounds move out of 100, leaving 80.
		Assert.Equal(20, upgraded.bulletsInClip);
		Assert.Equal(80, upgraded.amountOfBulletsLeft);
	}

	[Fact]
	public void ThePistolsReserveIsNotSpent()
	{
		WeaponController.currentWeaponUpgrade = 0;
		Weapon pistol = Gun(WeaponType.Pistol, 0, 1);
		pistol.ReloadWeapon();
		// The pistol fills to 10, while its reserve of 1 is untouched.
		Assert.Equal(10, pistol.bulletsInClip);
		Assert.Equal(1, pistol.amountOfBulletsLeft);
	}

	[Fact]
	public void WavesGrowUntilTheLastIsCleared()
	{
		Play.Game();
		GameController game = GameController.gameController;
		SpawnController spawner = game.spawnController;
		game.zombiesPerWave = 2;
		spawner.maxWaves = 2;
		// No spawning is allowed before StartWave. Once a wave's two zombies are out, spawning
		// stops again.
		Assert.False(GameController.AllowedToSpawnZombie());
		Play.Do("click StartWave");
		Assert.True(GameController.AllowedToSpawnZombie());
		Play.Do("wait 2.1");
		Assert.Equal(2, GameController.zombies.Count);
		Assert.False(GameController.AllowedToSpawnZombie());
		GameController.zombies[0].GetComponent<ZombieStats>().KillZombie();
		// The wave ends only when its last zombie dies. The game then moves to WaveSelect with
		// wave 2 and zombie health 4.
		Assert.Equal(GameController.GameState.InGame, GameController.gameState);
		GameController.zombies[0].GetComponent<ZombieStats>().KillZombie();
		Assert.Equal(GameController.GameState.WaveSelect, GameController.gameState);
		Assert.Equal(2, spawner.wave);
		Assert.Equal(4, spawner.zombieHealthToAssign);
		Assert.Contains("text WaveText: Wave 2 of 2", Play.Screen());

		Play.Do("click StartWave", "wait 9");
		// Wave 2 brings 4 zombies, each with 4 health.
		Assert.Equal(4, GameController.zombies.Count);
		Assert.Equal(4f, GameController.zombies[0].GetComponent<ZombieStats>().health);
		while (GameController.zombies.Count > 0) GameController.zombies[0].GetComponent<ZombieStats>().KillZombie();
		string cleared = Play.Screen();
		// After the last wave the text reports all waves cleared, and no StartWave button is
		// offered.
		Assert.Contains("text WaveText: All waves cleared!", cleared);
		Assert.DoesNotContain("button StartWave", cleared);
	}

	[Fact]
	public void InstantKillKillsOnAnyHitWhileItLasts()
	{
		Play.Game();
		Play.Do("click StartWave", "wait 0.1");
		ZombieStats zombie = GameController.zombies[0].GetComponent<ZombieStats>();
		zombie.TakeDamage(1);
		// One damage takes a fresh zombie from 3 health to 2.
		Assert.Equal(2f, zombie.health);
		GameController.gameController.ActivateTempPerk(DropType.InstantKill);
		zombie.TakeDamage(0.5f);
		// While InstantKill is active, even 0.5 damage kills, and the zombie leaves the list.
		Assert.Empty(GameController.zombies);
	}

	[Fact]
	public void HealingNeverRaisesADeadPlayer()
	{
		Play.Game();
		GameController.DamagePlayer(5);
		// Negative damage would heal, but not once health is 0: the player stays at 0 and the game
		// stays over.
		GameController.DamagePlayer(-1);
		Assert.Equal(0, GameController.gameController.playerController.health);
		Assert.Equal(GameController.GameState.GameOver, GameController.gameState);
	}
}
