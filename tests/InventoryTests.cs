/*
 * Checks the inventory's two backpack slots, equip toggling, and its buttons to the Store, the
 * menu and the game. The pistol stays equipped throughout.
 */
using Xunit;

public class InventoryTests
{
	[Fact]
	public void EquipsAtMostTwoAndThePistolStays()
	{
		Play.Start();
		DataController.SaveWeapon(WeaponType.SubMachine);
		DataController.SaveWeapon(WeaponType.ShotGun);
		DataController.UpgradeWeapon(1, WeaponType.ShotGun);
		Play.Do("click Inventory", "wait 0.1");
		string first = Play.Screen();
		Assert.Contains("image Backpack1 [pistol]", first);
		Assert.Contains("image Backpack2 [backpack]", first);
		Assert.Contains("button PistolEquip \"Always equipped\"", first);
		Assert.Contains("text ShotGunName: Double-barrel shotgun", first);
		Assert.Contains("button FlameTrowerBuy", first);

		// Equipping SubMachine and then ShotGun leaves just the pistol and the shotgun, 0 and 2;
		// the second pick replaces the first.
		Play.Do("click SubMachineEquip", "click ShotGunEquip");
		Assert.Equal(new[] { 0, 2 }, DataController.GetEquippedWeapons().ToArray());
		string swapped = Play.Screen();
		Assert.Contains("image Backpack2 [double-barrel_shotgun]", swapped);
		Assert.Contains("button SubMachineEquip \"equip\"", swapped);
		Assert.Contains("button ShotGunEquip \"Unequip\"", swapped);

		// Unequipping the shotgun leaves the pistol. Clicking PistolEquip does not remove it.
		Play.Do("click ShotGunEquip", "click PistolEquip");
		Assert.Equal(new[] { 0 }, DataController.GetEquippedWeapons().ToArray());
		Assert.Contains("scene Store", Play.Do("click FlameTrowerBuy", "show"));
		Play.Do("click Back", "click Inventory", "wait 0.1");
		Assert.Contains("scene MainMenu", Play.Do("click Back", "show"));
		Play.Do("click Inventory", "wait 0.1");
		Assert.Contains("scene Game", Play.Do("click Play", "show"));
	}
}
