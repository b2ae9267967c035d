/*
 * Drives whole games through Play's typed commands, then checks the scene, the HUD text and the
 * game state. Each test starts from a fresh save through Play.Game or Play.Start, and may seed
 * weapons, perks or grenades before the Game scene loads. The helpers turn aim-stick offsets into
 * touch moves and judge shot directions in screen pixels, so the checks hold at any camera angle.
 * Tests read static singletons such as GameController and WeaponController directly. The
 * assembly-wide attribute in Play.cs runs the tests one at a time, so they never share that state
 * at once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Reads the live weapon in a slot. The ammo tests set slot 1 and then see the submachine gun's
	/// counts change, so they expect the second weapon passed to EquipAndPlay to sit there.
	/// </summary>
	static Weapon Equipped(int slot) { return WeaponController.instance.equippedWeapons[slot]; }

	/// <summary>
	/// Saves the pistol plus one other weapon as equipped before the Game scene loads; the second
	/// weapon is then reached with the SwitchWeapon button.
	/// </summary>
	static void EquipAndPlay(WeaponType second)
	{
		Play.Game(() => {
			DataController.SaveEquippedWeapon(WeaponType.Pistol);
			DataController.SaveEquippedWeapon(second);
		});
	}

	// The aim stick's centre is (1098, 182); a drag is a step of 82 px from it, dy up the screen.
	static string Aim(int dx, int dy) { return "move 1 " + (1098 + 82 * dx) + " " + (182 + 82 * dy); }

	// How far a point lies from the player along a screen direction, seen through the main camera.
	static float OnScreen(Vector3 position, int dx, int dy)
	{
		// Subtracts viewport positions, which run from 0 to 1 on each axis, so the difference is a
		// fraction of the screen rather than world units.
		Vector3 d = Camera.main.WorldToViewportPoint(position) - Camera.main.WorldToViewportPoint(GameController.player.position);
		// Scales by the screen size before normalizing. On a wide screen a viewport step in x
		// covers more pixels than the same step in y, so without this a diagonal would be skewed.
		Vector2 pixels = new Vector2(d.x * Screen.width, d.y * Screen.height).normalized;
		// Dot product of the unit screen direction with (dx, dy). For a cardinal drag, a result
		// above 0.9 means the point lies within about 26 degrees of that direction; dx and dy are
		// not normalized, so a diagonal pair can score up to about 1.41.
		return pixels.x * dx + pixels.y * dy;
	}

	// The bullets fired last are the active ones nearest the player.
	static Transform[] Newest(Shoot shoot, int count)
	{
		// Pooled bullets that are inactive are skipped. Distance stands in for firing time because
		// bullets fly outward. Take returns fewer than count when fewer bullets are active, and
		// then indexing [0] on an empty result throws.
		return shoot.bullets.Where(b => b.gameObject.activeSelf).OrderBy(b => Vector3.Distance(b.position, GameController.player.position)).Take(count).ToArray();
	}

	[Fact]
	public void LoadingScreenShowsUntilTheBulletsArePooled()
	{
		// Loads the Game scene straight from the menu rather than through Play.Game, so the first
		// frames, while the loading text is up, can still be seen.
		Play.Start();
		// Set before the load so that the tutorial panel does not cover the screen.
		PlayerPrefs.SetInt("NeverShowTutorial", 1);
		Engine.LoadLevel("Game");
		Assert.Contains("text LoadingText: Loading...", Play.Screen());
		Play.Do("wait 0.02");
		Assert.DoesNotContain("LoadingText", Play.Screen());
		Shoot shoot = Play.Find<Shoot>("Gun");
		// The pool holds 50 bullets. Index 49 is the last one, so matching its trail tint to the
		// weapon's first bullet colour shows that the colouring reached the end of the pool.
		Assert.Equal(50, shoot.bullets.Count);
		Assert.Equal(shoot.weapon.bulletColor[0].r, shoot.bullets[49].GetComponent<TrailRenderer>().material.GetColor("_TintColor").r);
	}

	[Fact]
	public void TutorialFreezesTheGameAndGivesTenSkullsOnce()
	{
		// tutorial: true leaves NeverShowTutorial unset, so the tutorial opens and holds time at
		// zero.
		Play.Game(tutorial: true);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("text TutorialText1", Play.Screen());
		// NeverShow is clicked between the Next clicks; the later check reads the flag back as 1.
		Play.Do("click TutorialNext", "click TutorialNext", "click NeverShow", "click TutorialNext");
		Assert.Contains("text PurchaseErrorText: Killing zombies has a chance", Play.Screen());
		Assert.Equal(10, DataController.GetPlayersCurrency());
		// The skull reward message keeps the game frozen until OK is pressed.
		Assert.Equal(0, Time.timeScale);
		Play.Do("click OK");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("NeverShowTutorial"));
		// Reloading the scene directly, without Play.Game, shows that the saved flag alone keeps
		// the tutorial away. The balance staying at 10 shows the reward is not paid again.
		Application.LoadLevel("Game");
		Play.Do("wait 0.1");
		Assert.DoesNotContain("TutorialText", Play.Screen());
		Assert.Equal(10, DataController.GetPlayersCurrency());
	}

	[Fact]
	public void ZombiesSpawnOffScreenChaseAndHit()
	{
		Play.Game();
		Play.Do("click StartWave", "wait 0.1");
		Assert.Equal(GameController.GameState.InGame, GameController.gameState);
		Assert.Single(GameController.zombies);
		Assert.True(Vector3.Distance(new Vector3(25, 0, 25), GameController.zombies[0].position) < 1);
		// A second zombie follows within two seconds. After a further 14 seconds the first is
		// within 2 units of the player and has taken health below the starting 3.
		Play.Do("wait 2");
		Assert.Equal(2, GameController.zombies.Count);
		Play.Do("wait 14");
		Assert.True(Vector3.Distance(GameController.zombies[0].position, GameController.player.position) < 2);
		Assert.True(GameController.gameController.playerController.health < 3);
	}

	[Fact]
	public void MovementStickMovesAndTurnsThePlayerWithTheSpeedPerk()
	{
		// Speed perk rank 2 gives a movement speed of 5, checked before any input.
		Play.Game(() => DataController.UpgradePerk(2, PerkType.Speed));
		Assert.Equal(5, Play.Find<Movement>("Player").speed);
		// Finger 2 goes down on the movement stick at (182, 182), drags 82 px to x = 100, is held
		// for a second and is then lifted.
		Play.Do("touch 2 182 182", "wait 0.1", "move 2 100 182", "wait 1", "release 2", "wait 0.5");
		Vector3 moved = GameController.player.position;
		// The drag moves the player along world +x with little z drift, and the player turns to
		// face that way.
		Assert.True(moved.x > 2 && Mathf.Abs(moved.z) < 1);
		Assert.True(GameController.player.forward.x > 0.9f);
		Play.Do("wait 0.5");
		// After release, x must stay the same to one decimal place: the player stops when the
		// stick is let go.
		Assert.Equal(moved.x, GameController.player.position.x, 1);
		Play.Do("click Jump");
		// The Jump button sets the Animator's Jump trigger.
		Assert.Contains("Jump", Play.Find<Animator>("Player").triggers);
		// In a later game, a finger dragged onto the aim stick leaves the movement stick.
		Application.LoadLevel("Game");
		// The first 0.1 s wait lets the reloaded scene set up its sticks before the touch lands.
		Play.Do("wait 0.1", "touch 2 182 182", "wait 0.1", "move 2 1098 182", "wait 0.1");
		Assert.False(Play.Find<Joystick>("MovementStick").IsFingerDown());
	}

	[Fact]
	public void AimStickFiresTowardTheDragAndAnEmptyClipReloads()
	{
		Play.Game();
		Shoot shoot = Play.Find<Shoot>("Gun");
		// Finger 1 holds the aim stick one step right, Aim(1, 0) = "move 1 1180 182", for 3.5 s.
		// That is long enough to empty the pistol's clip and start a reload.
		Play.Do("touch 1 1098 182", "wait 0.1", Aim(1, 0), "wait 3.5");
		Assert.Contains("text Reloading: Reloading...", Play.Screen());
		Play.Do("release 1", "wait 1.1");
		// After release and 1.1 s the clip is back to 8. The reserve reads 99, and the HUD shows
		// it as inf.
		Assert.Contains("text Bullets: 8 / inf", Play.Screen());
		Assert.Equal(99, shoot.weapon.amountOfBulletsLeft);
		// A 0.1 s burst is fired and then Reload is clicked, so this reload is started by the
		// button.
		Play.Do("touch 1 1098 182", "wait 0.1", Aim(1, 0), "wait 0.1", "release 1", "click Reload");
		Assert.Contains("text Reloading: Reloading...", Play.Screen());
		Play.Do("wait 1.1");
		Assert.Equal(8, shoot.weapon.bulletsInClip);
		// The player turns toward each drag and fires that way on the screen.
		foreach (int[] drag in new[] { new[] { 1, 0 }, new[] { 0, 1 }, new[] { -1, 0 }, new[] { 0, -1 } }) {
			// The 0.5 s after release lets the newest bullet move away from the player before its
			// direction is measured; a bullet still at the player gives no usable direction.
			Play.Do("touch 1 1098 182", "wait 0.1", Aim(drag[0], drag[1]), "wait 0.5", "release 1", "wait 0.5");
			Assert.True(OnScreen(Newest(shoot, 1)[0].position, drag[0], drag[1]) > 0.9f);
		}
	}

	[Fact]
	public void FlamesBurnWhileTheAimIsHeldAndStopWhenItLifts()
	{
		EquipAndPlay(WeaponType.FlameTrower);
		Shoot shoot = Play.Find<Shoot>("Gun");
		// SwitchWeapon comes first because the pistol is active at the start and the flamethrower
		// is the second weapon.
		Play.Do("click SwitchWeapon", "touch 1 1098 182", "wait 0.1", Aim(1, 0), "wait 0.5");
		Assert.True(shoot.flameTrowerPS.isPlaying);
		// The point one unit along the particle system's forward axis must lie to the right of the
		// player on screen, so the flames point the way the stick is dragged.
		Assert.True(OnScreen(shoot.flameTrowerPS.transform.position + shoot.flameTrowerPS.transform.forward, 1, 0) > 0.9f);
		// After half a second the clip must read from 90 to 99. The HUD shows that same count
		// against a reserve of 300.
		Assert.InRange(shoot.weapon.bulletsInClip, 90, 99);
		Assert.Contains("text Bullets: " + shoot.weapon.bulletsInClip + " / 300", Play.Screen());
		Play.Do("release 1", "wait 0.1");
		// Lifting the finger stops the flames within 0.1 s.
		Assert.False(shoot.flameTrowerPS.isPlaying);
	}

	[Fact]
	public void SwitchWeaponSwapsTheTwoEquippedWeapons()
	{
		EquipAndPlay(WeaponType.ShotGun);
		Shoot shoot = Play.Find<Shoot>("Gun");
		// The pistol is active first, with 8 in the clip and an unlimited reserve.
		Assert.Contains("text Bullets: 8 / inf", Play.Screen());
		Play.Do("click SwitchWeapon");
		Assert.Equal(WeaponType.ShotGun, shoot.weapon.weaponType);
		// The shotgun shows 6 in the clip and 36 in reserve.
		Assert.Contains("text Bullets: 6 / 36", Play.Screen());
		Play.Do("touch 1 1098 182", "wait 0.1", Aim(1, 0), "wait 1", "release 1", "wait 0.1");
		// One second of holding fires two shots: 12 active bullets while the clip falls from 6 to
		// 4. So each shot spreads six pellets, and the newest six all head right on screen.
		Assert.Equal(12, shoot.bullets.Count(b => b.gameObject.activeSelf));
		Assert.All(Newest(shoot, 6), b => Assert.True(OnScreen(b.position, 1, 0) > 0.9f));
		Assert.Contains("text Bullets: 4 / 36", Play.Screen());
		Play.Do("click SwitchWeapon");
		// Switching again returns to the pistol, with its clip as before.
		Assert.Contains("text Bullets: 8 / inf", Play.Screen());
	}

	[Fact]
	public void BulletsKillAZombieWhichBurstsCountsAndDrops()
	{
		Play.Game();
		// dropChance 1 and a one-entry drops array make the kill always leave that first drop,
		// which the SkullDrop check then expects.
		Droptable.instance.dropChance = 1;
		Droptable.instance.drops = new[] { Droptable.instance.drops[0] };
		Play.Do("click StartWave", "wait 0.1");
		ZombieStats zombie = GameController.zombies[0].GetComponent<ZombieStats>();
		// Aim(-1, -1) gives "move 1 1016 100", down and left of the stick centre. Four seconds of
		// fire that way kill the first zombie.
		Play.Do("touch 1 1098 182", "wait 0.1", Aim(-1, -1), "wait 4", "release 1");
		Assert.DoesNotContain(zombie.transform, GameController.zombies);
		// A killed zombie leaves the zombies list and is retagged DeadNPC, while its burst effect
		// plays in place of the normal model.
		Assert.Equal("DeadNPC", zombie.tag);
		Assert.True(zombie.zombieExplode.activeSelf);
		Assert.False(zombie.normalZombie.activeSelf);
		Assert.True(zombie.zombieExplode.GetComponent<Zombie_Explode>().explodePS.isPlaying);
		Assert.Contains("SkullDrop(Clone)", Play.Screen());
		Play.Do("wait 3");
		// Three seconds later the object is destroyed; Unity's overloaded bool conversion makes a
		// destroyed object test false.
		Assert.False(zombie);
	}

	[Fact]
	public void PickupsGiveSkullsInstantKillAndAmmoThenVanish()
	{
		EquipAndPlay(WeaponType.SubMachine);
		// The full list is kept before the loop replaces drops with one entry at a time.
		Transform[] drops = Droptable.instance.drops;
		Droptable.instance.dropChance = 1;
		Equipped(1).bulletsInClip = 3;
		Equipped(1).amountOfBulletsLeft = 5;
		foreach (Transform drop in drops) {
			Droptable.instance.drops = new[] { drop };
			// Each drop spawns in turn at the origin and is given 0.1 s. The checks that follow
			// expect the set to include a skull, InstantKill and an ammo refill of slot 1 from 3/5
			// to 30/120.
			Droptable.instance.SpawnDrop(Vector3.zero);
			Play.Do("wait 0.1");
		}
		Assert.Equal(1, DataController.GetPlayersCurrency());
		Assert.Contains("text Skulls: 1", Play.Screen());
		Assert.Equal(DropType.InstantKill, GameController.gameController.tempDropActivated);
		Assert.Equal(30, Equipped(1).bulletsInClip);
		Assert.Equal(120, Equipped(1).amountOfBulletsLeft);
		Assert.Contains("text PickupMessage: Ammo reloaded!", Play.Screen());

		// drops still holds only the last entry from the loop, so that drop spawns away from the
		// player and is not picked up. Its pin marker hangs 10 units above it.
		Droptable.instance.SpawnDrop(new Vector3(5, 0, -5));
		GameObject pin = Engine.Scene().Last(go => go.name.EndsWith("Pin(Clone)"));
		Assert.Equal(new Vector3(5, 10, -5), pin.transform.position);
		// InstantKill has ended by 10.1 s. After a further 33 s the unclaimed drop and its pin
		// have been removed.
		Play.Do("wait 10.1");
		Assert.Equal(DropType.None, GameController.gameController.tempDropActivated);
		Play.Do("wait 33");
		Assert.False(pin);
		Assert.DoesNotContain("Drop(Clone)", Play.Screen());
	}

	[Fact]
	public void GrenadeIsThrownOnTheAreaAndZombiesChaseIt()
	{
		// The setup adds one distraction grenade to the save before the game starts.
		Play.Game(() => DataController.AddGrenadeAmount(WeaponType.DistractionGrenade, 1));
		Play.Do("click StartWave", "wait 0.1");
		Assert.Contains("text Grenades: 1 x", Play.Screen());
		Play.Do("click Grenade");
		Assert.Contains("object ThrowArea", Play.Screen());
		// Finger 3 taps inside the throw area at (400, 360). The tap spends the grenade and closes
		// the area.
		Play.Do("touch 3 400 360", "wait 0.1", "release 3", "wait 0.1");
		Assert.Equal(0, DataController.GetGrenadeAmount(WeaponType.DistractionGrenade));
		Assert.Contains("text Grenades: 0 x", Play.Screen());
		Assert.DoesNotContain("object ThrowArea", Play.Screen());
		ZombieMovement zombie = GameController.zombies[0].GetComponent<ZombieMovement>();
		// The zombie switches its target to the thrown grenade's clone.
		Assert.Equal("DistractionGrenade(Clone)", zombie.TargetTran.name);
		Play.Do("wait 1");
		// A second later the grenade has travelled past world x = 3.
		Assert.True(zombie.TargetTran.position.x > 3);
		Play.Do("wait 4");
		// Four seconds after that, the zombie's target is the player again.
		Assert.Equal(GameController.player, zombie.TargetTran);
		Play.Do("click Grenade");
		// With no grenades left, the Grenade button no longer opens the throw area.
		Assert.DoesNotContain("object ThrowArea", Play.Screen());
	}

	[Fact]
	public void FlamesSetOffABarrelWhoseBlastHurtsAndComesBack()
	{
		EquipAndPlay(WeaponType.FlameTrower);
		Barrel barrel = Play.Find<Barrel>("Barrel1");
		// The barrels and the zombie are moved so that one burst of flame reaches Barrel1, whose
		// blast then reaches the player, the zombie and Barrel2.
		barrel.transform.position = new Vector3(2.5f, 0, 2.5f);
		Play.Find<Barrel>("Barrel2").transform.position = new Vector3(5.5f, 0, 1);
		Play.Do("click StartWave", "wait 0.1");
		ZombieStats zombie = GameController.zombies[0].GetComponent<ZombieStats>();
		zombie.transform.position = new Vector3(0, 0, 5);
		// Stored so that the camera shake from the blast can be detected.
		Vector3 cameraAt = Camera.main.transform.position;
		Play.Do("click SwitchWeapon", "touch 1 1098 182", "wait 0.1", Aim(-1, -1), "wait 0.3", "release 1");
		PlayerController player = GameController.gameController.playerController;
		// Polls in 0.05 s steps, at most 20 times or 1 s, until the player's health drops below
		// its starting 3.
		for (int i = 0; i < 20 && player.health == 3; i++) Play.Do("wait 0.05");
		Assert.False(barrel.renderer.enabled);
		// The blast takes 2 health, leaving 1. It also shows the hurt flash and moves the camera.
		Assert.Equal(1, player.health);
		Assert.Contains("image HurtFlash", Play.Screen());
		Assert.NotEqual(cameraAt, Camera.main.transform.position);
		Play.Do("wait 0.5");
		// Half a second later the zombie is down to 1 health, and Barrel2 has gone off too.
		Assert.Equal(1, zombie.health);
		Assert.False(Play.Find<Barrel>("Barrel2").renderer.enabled);
		Play.Do("wait 5.1");
		// About five seconds after exploding, the spent barrel object is destroyed. Five seconds
		// later a new Barrel clone stands at Barrel1's spot.
		Assert.False(barrel);
		Play.Do("wait 5");
		Assert.Contains("object Barrel(Clone) at (2.5, 0.0, 2.5)", Play.Screen());
	}

	[Fact]
	public void AmmoShopRefillsSlotOneForTwoSkulls()
	{
		EquipAndPlay(WeaponType.SubMachine);
		Equipped(1).bulletsInClip = 3;
		Equipped(1).amountOfBulletsLeft = 5;
		// Standing at (10, 0, -6) opens the ammo shop, which pauses the game.
		GameController.player.position = new Vector3(10, 0, -6);
		Play.Do("wait 0.1");
		Assert.Equal(0, Time.timeScale);
		// The panel reads slot 1's ammo as clip/reserve.
		Assert.Contains("text AmmoText: Submachine gun: 3/5", Play.Screen());
		Play.Do("click AmmoBuy", "click Yes");
		// With no skulls the purchase does not go through. A popup offering a video appears
		// instead, and the clip is unchanged.
		Assert.Contains("button PopupWatchVideo", Play.Screen());
		Assert.Equal(3, Equipped(1).bulletsInClip);
		Play.Do("click PopupClose");
		// Two skulls are exactly the price: the balance goes to 0, and slot 1 is refilled to 30 in
		// the clip and 120 in reserve.
		DataController.AddCurrenyToPlayer(2);
		Play.Do("click AmmoBuy", "click Yes");
		Assert.Equal(0, DataController.GetPlayersCurrency());
		Assert.Equal(30, Equipped(1).bulletsInClip);
		Assert.Equal(120, Equipped(1).amountOfBulletsLeft);
		Assert.Contains("text AmmoText: Ammo clip is full.", Play.Screen());
		Play.Do("click AmmoBack");
		// Leaving the shop restores a time scale of 1 and removes the panel.
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("AmmoBack", Play.Screen());
	}

	[Fact]
	public void HealthShopHealsForSkullsOrVideoAndFullHealthGoesToBilling()
	{
		// Armor rank 4 raises the maximum health to 7, as the HUD shows.
		Play.Game(() => DataController.UpgradePerk(4, PerkType.Armor));
		DataController.AddCurrenyToPlayer(5);
		// From 7, 5 damage leaves 2. Standing at (-10, 0, -6) opens the health shop.
		GameController.DamagePlayer(5);
		GameController.player.position = new Vector3(-10, 0, -6);
		Play.Do("wait 0.1");
		// HealthText counts the packages used out of 3 in this game.
		Assert.Contains("text HealthText: 0/3", Play.Screen());
		Assert.Equal(0, Time.timeScale);
		Play.Do("click HealthBuy", "click Yes", "click HealthBuy", "click Yes");
		// Two purchases at 2 skulls each take the balance from 5 to 1 and health from 2 to 4.
		Assert.Equal(4, GameController.gameController.playerController.health);
		Assert.Equal(1, DataController.GetPlayersCurrency());
		Assert.Contains("text HealthText: 2/3", Play.Screen());
		Assert.Contains("text Health: Health 4 / 7", Play.Screen());
		Play.Do("click HealthVideo", "click WatchVideo");
		// The video gives the third package, raising health to 5. No packages remain, so the buy
		// button hides.
		Assert.Equal(5, GameController.gameController.playerController.health);
		Assert.Contains("text HealthText: Out of health packages", Play.Screen());
		Assert.DoesNotContain("button HealthBuy", Play.Screen());
		// Full health goes through billing, which reports failure here.
		Play.Do("click FullHealth", "click Yes");
		Assert.Contains("text PurchaseErrorText: Purchase failed", Play.Screen());
		Play.Do("click OK", "click HealthBack");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AFailedPurchaseOkAfterTheTutorialLeavesTheShopFrozen()
	{
		// The tutorial is shown with Armor rank 4. Three Next clicks and OK close it and restore
		// time.
		Play.Game(() => DataController.UpgradePerk(4, PerkType.Armor), tutorial: true);
		Play.Do("click TutorialNext", "click TutorialNext", "click TutorialNext", "click OK");
		Assert.Equal(1, Time.timeScale);
		GameController.DamagePlayer(5);
		GameController.player.position = new Vector3(-10, 0, -6);
		// Three packages are bought, using 6 of the 10 tutorial skulls.
		Play.Do("wait 0.1", "click HealthBuy", "click Yes", "click HealthBuy", "click Yes", "click HealthBuy", "click Yes");
		Play.Do("click FullHealth", "click Yes", "click OK", "wait 0.5");
		// The OK after the failed purchase does not resume the game while the shop is open; only
		// HealthBack sets the time scale back to 1.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("button HealthBack", Play.Screen());
		Play.Do("click HealthBack");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AVideoHealsOnceInALaterGameToo()
	{
		Play.Game();
		// A second game in the same run. Health starts at 3, so 2 damage leaves 1, and the video
		// heals it to 2.
		Application.LoadLevel("Game");
		Play.Do("wait 0.1");
		GameController.DamagePlayer(2);
		GameController.player.position = new Vector3(-10, 0, -6);
		Play.Do("wait 0.1", "click HealthVideo", "click WatchVideo");
		Assert.Equal(2, GameController.gameController.playerController.health);
		// The package count restarts in each game, so the video counts as the first of 3.
		Assert.Contains("text HealthText: 1/3", Play.Screen());
	}

	[Fact]
	public void VideoPanelFetchesAVideoAndTheShopGivesItsReward()
	{
		EquipAndPlay(WeaponType.SubMachine);
		Equipped(1).bulletsInClip = 0;
		GameController.player.position = new Vector3(10, 0, -6);
		// AmmoVideo opens the video panel, which reports that a video is ready to watch.
		Play.Do("wait 0.1", "click AmmoVideo");
		Assert.Contains("text VideoInfo: Video is now ready to be watched", Play.Screen());
		// Cancelling closes the panel without a reward: the clip stays at 0.
		Play.Do("click VideoCancel");
		Assert.DoesNotContain("button WatchVideo", Play.Screen());
		Assert.Equal(0, Equipped(1).bulletsInClip);
		Play.Do("click AmmoVideo", "click WatchVideo");
		// Watching through the panel refills slot 1's clip to 30 and closes the panel.
		Assert.Equal(30, Equipped(1).bulletsInClip);
		Assert.DoesNotContain("text VideoInfo", Play.Screen());
	}

	[Fact]
	public void InGameSkullPacksBuyThroughBilling()
	{
		EquipAndPlay(WeaponType.SubMachine);
		Equipped(1).bulletsInClip = 0;
		GameController.player.position = new Vector3(10, 0, -6);
		// With no skulls and an empty clip, buying ammo opens the popup; its skulls button leads
		// to the in-game packs.
		Play.Do("wait 0.1", "click AmmoBuy", "click Yes", "click PopupBuySkulls");
		Assert.Contains("text IAPPack50Amount: Package contains 50", Play.Screen());
		Play.Do("click IAPBuy50", "click Yes");
		// Billing answers with a failure message. OK and IAPClose then remove the pack panel.
		Assert.Contains("text PurchaseErrorText: Purchase failed", Play.Screen());
		Play.Do("click OK", "click IAPClose");
		Assert.DoesNotContain("IAPBuy50", Play.Screen());
	}

	[Fact]
	public void PlayerDiesAndTheGameOverPanelLeadsToTheMenu()
	{
		Play.Game();
		// With no shots fired, 16 seconds of the first wave bring a zombie to the player for a
		// first hit. Ten seconds more use up the player's 3 health.
		Play.Do("click StartWave", "wait 16");
		Assert.True(GameController.gameController.playerController.health < 3);
		Play.Do("wait 10");
		Assert.Equal(GameController.GameState.GameOver, GameController.gameState);
		Assert.False(PlayerController.isAlive);
		Assert.Contains("text GameOverText: Game over! Score: 0", Play.Screen());
		Assert.Contains("text Health: Health 0 / 3", Play.Screen());
		// After game over, the last zombie's position stays fixed for the next second.
		Vector3 zombieAt = GameController.zombies.Last().position;
		Play.Do("wait 1");
		Assert.Equal(zombieAt, GameController.zombies.Last().position);
		// Play.Do returns the output of all its commands, so the show after the click reports the
		// scene that was loaded.
		Assert.Contains("scene MainMenu", Play.Do("click MainMenu", "show"));
	}

	[Fact]
	public void LightningFlashesRainFallsInItsZoneAndTheMinimapShows()
	{
		Play.Game();
		// The lightning light starts at intensity 0.5 in a pale blue with its sound playing. A
		// second later it has dimmed to 0.3.
		Assert.Contains("light Lightning: intensity 0.5, RGBA(0.80, 0.80, 1.00, 1.00)", Play.Do("wait 0.05", "show"));
		Assert.True(Play.Find<Light>("Lightning").audio.isPlaying);
		Assert.Contains("light Lightning: intensity 0.3", Play.Do("wait 1", "show"));
		// At (0, 0, 12) the player is in the rain zone and its particles play. Back at the origin
		// they are gone from the screen.
		GameController.player.position = new Vector3(0, 0, 12);
		Assert.Contains("particles RainZone playing", Play.Do("wait 0.1", "show"));
		GameController.player.position = Vector3.zero;
		string screen = Play.Do("wait 0.1", "show");
		Assert.DoesNotContain("particles RainZone", screen);
		// The minimap and both sticks are drawn with their textures.
		Assert.Contains("texture Minimap [minimap]", screen);
		Assert.Contains("texture AimStick [stick]", screen);
		Assert.Contains("texture MovementStick [stick]", screen);
	}
}
