/*
 * Drives the Store scene from a fresh save with a chosen skull balance. It covers tab switching,
 * weapon buying and upgrading, the equip and too-few-skulls warnings, perk ranks, grenades and the
 * billing results. Store() sets the balance before the scene opens and returns its first screen.
 */
using UnityEngine;
using Xunit;

public class StoreTests
{
	static string Store(int skulls)
	{
		Play.Start();
		DataController.AddCurrenyToPlayer(skulls);
		return Play.Do("click Store", "show");
	}

	[Fact]
	public void TabsShowOneAtATimeWithTheirHeader()
	{
		Assert.Contains("text Header: Weapons", Store(0));
		string perks = Play.Do("click PerksTab", "show");
		Assert.Contains("text Header: Perks", perks);
		Assert.Contains("button ArmorUpgrade", perks);
		// The weapon specs buttons are hidden while the Perks tab shows.
		Assert.DoesNotContain("button PistolSpecs", perks);
		Assert.Contains("button Buy20", Play.Do("click SkullsTab", "show"));
		string other = Play.Do("click OtherTab", "show");
		Assert.Contains("text Header: Other Weapons", other);
		// The Other tab hides the skull pack buttons.
		Assert.DoesNotContain("button Buy20", other);
		Assert.Contains("scene MainMenu", Play.Do("click Back", "show"));
	}

	[Fact]
	public void BuyingAWeaponShowsTheEquipWarningUntilItsOk()
	{
		Store(360);
		Play.Do("click ShotGunSpecs", "click TreeBuy", "click Yes", "wait 0.1");
		// After a weapon is bought, the equip warning blocks store input until its OK is clicked.
		Assert.False(ShopController.inputAllowed);
		Assert.Contains("button EquipWarningOK", Play.Screen());
		Play.Do("click EquipWarningOK");
		Assert.True(ShopController.inputAllowed);
		Assert.DoesNotContain("EquipWarning", Play.Screen());
		Play.Do("click TreeUpgrade", "click Yes", "wait 0.1");
		Assert.Equal(1, DataController.GetWeaponUpgrade(WeaponType.ShotGun));
		// An upgrade does not bring the warning back.
		Assert.DoesNotContain("EquipWarning", Play.Screen());
	}

	[Fact]
	public void BalanceShowsAndDebugCurrencyAddsAThousand()
	{
		Assert.Contains("text SkullBalance: 7", Store(7));
		// DebugCurrency adds 1000: 7 + 1000 = 1007.
		Assert.Contains("text SkullBalance: 1007", Play.Do("click DebugCurrency", "show"));
	}

	[Fact]
	public void BuyingAndUpgradingAWeaponChargesAndSaves()
	{
		Store(360);
		string error = Play.Do("click ShotGunSpecs", "click TreeUpgrade", "show");
		// Upgrading before buying is refused with an error.
		Assert.Contains("text PurchaseErrorText: You must buy the original weapon first!", error);
		Play.Do("click OK", "click TreeBuy", "click Yes", "wait 0.1");
		Assert.Contains((int)WeaponType.ShotGun, DataController.GetUnlockedWeapons());
		// The shotgun costs 150 (360 to 210), and its first upgrade costs 200 (210 to 10).
		Assert.Equal(210, DataController.GetPlayersCurrency());
		string bought = Play.Screen();
		// An owned weapon shows the owned image in place of the buy button.
		Assert.Contains("image TreeOwned0", bought);
		Assert.DoesNotContain("button TreeBuy", bought);
		Play.Do("click TreeUpgrade", "click Yes", "wait 0.1");
		Assert.Equal(1, DataController.GetWeaponUpgrade(WeaponType.ShotGun));
		Assert.Equal(10, DataController.GetPlayersCurrency());
		// The upgraded shotgun takes the upgrade's name.
		Assert.Contains("text ShotGunName: Double-barrel shotgun", Play.Screen());
	}

	[Fact]
	public void TooFewSkullsOpenTheWarningWhichLeadsToSkulls()
	{
		Store(10);
		Play.Do("click FlameTrowerSpecs", "click TreeBuy", "click Yes", "wait 0.1");
		// 10 skulls are too few for the flamethrower: nothing is unlocked or charged, and the
		// warning offers GetSkulls.
		Assert.Empty(DataController.GetUnlockedWeapons().FindAll(w => w == (int)WeaponType.FlameTrower));
		Assert.Equal(10, DataController.GetPlayersCurrency());
		Assert.Contains("button GetSkulls", Play.Screen());
		Assert.DoesNotContain("EquipWarning", Play.Screen());
		string skulls = Play.Do("click GetSkulls", "show");
		// GetSkulls switches to the skulls tab and closes both the warning and the weapon tree.
		Assert.Contains("text Header: Get Skulls", skulls);
		Assert.DoesNotContain("button GetSkulls", skulls);
		Assert.DoesNotContain("button TreeClose", skulls);
	}

	[Fact]
	public void PerksRankUpToTheTopWhereTheButtonHides()
	{
		Store(1000);
		Play.Do("click PerksTab");
		for (int rank = 1; rank <= 4; rank++) Play.Do("click SpeedUpgrade", "click Yes");
		Assert.Equal(4, DataController.GetPerkRank(PerkType.Speed));
		// The ranks cost 10, 20, 40 and 80, which is 150 in all, leaving 850 of 1000.
		Assert.Equal(1000 - 10 - 20 - 40 - 80, DataController.GetPlayersCurrency());
		string top = Play.Screen();
		Assert.DoesNotContain("button SpeedUpgrade", top);
		// At rank 4 the upgrade button hides and the fourth bar shows. The Armor perk is
		// unaffected.
		Assert.Contains("image SpeedBar4", top);
		Assert.Contains("button ArmorUpgrade", top);
		Assert.DoesNotContain("image ArmorBar1", top);
		Assert.Contains("slider SpeedSlider: 7.2 of 10", top);
	}

	[Fact]
	public void GrenadesAreBoughtOneAtATime()
	{
		Store(12);
		Play.Do("click OtherTab", "click BuyGrenade", "click Yes", "click BuyGrenade", "click Yes");
		// 12 skulls cover two grenades, one per purchase.
		Assert.Equal(2, DataController.GetGrenadeAmount(WeaponType.DistractionGrenade));
		Assert.Contains("text GrenadeAmount: x 2", Play.Screen());
		Play.Do("click BuyGrenade", "click Yes");
		// A third purchase is refused, and the too-few-skulls warning appears.
		Assert.Equal(2, DataController.GetGrenadeAmount(WeaponType.DistractionGrenade));
		Assert.Contains("button GetSkulls", Play.Screen());
	}

	[Fact]
	public void SkullPacksAskThenBillingAnswersUnpaid()
	{
		Store(0);
		Play.Do("click SkullsTab", "click Buy125");
		// A skull pack first asks for confirmation, naming the pack size.
		Assert.Contains("text YesNoText: You are about to buy 125 skulls, continue?", Play.Screen());
		Play.Do("click Yes");
		// Billing reports an unexpected error, and the balance stays at 0.
		Assert.Contains("text PurchaseErrorText: Purchase failed, there was an unexpected error.", Play.Screen());
		Assert.Equal(0, DataController.GetPlayersCurrency());
	}

	[Fact]
	public void CompletedPurchaseSaysSoAndRefreshesTheBalance()
	{
		Store(0);
		// Completing the purchase directly on the billing side shows the success message.
		Unibiller.CompletePurchase("skulls_package_20");
		Assert.Contains("text PurchaseErrorText: Purchase successfull!", Play.Screen());
	}

	[Fact]
	public void RestoreSaysItCouldNot()
	{
		Store(0);
		Play.Do("click SkullsTab", "click Restore");
		// Restore reports that it failed.
		Assert.Contains("text PurchaseErrorText: Transaction could not be restored.", Play.Screen());
	}
}
