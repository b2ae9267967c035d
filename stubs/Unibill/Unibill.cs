// Stand-in for the Unibill billing plug-in. No store is reached: every purchase answers unpaid, restoring
// answers false, and only a test's own call to CompletePurchase makes a purchase complete.
using System;
using System.Collections.Generic;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public string Id, name;
	public decimal priceInLocalCurrency;
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem;
	public string Receipt;
}

public static class Unibiller
{
	static Dictionary<string, PurchasableItem> catalogue = new Dictionary<string, PurchasableItem>();
	static Dictionary<string, int> purchases = new Dictionary<string, int>();

	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

	static Unibiller()
	{
		// These six items are fixed here; Unibill itself takes its items from the project's
		// inventory configuration.
		string[] ids = { "skulls_package_20", "skulls_package_50", "skulls_package_125", "skulls_package_250", "skulls_package_600", "fullhealth_package" };
		decimal[] prices = { 0.99m, 1.99m, 3.99m, 6.99m, 14.99m, 0.99m };
		for (int i = 0; i < ids.Length; i++)
			catalogue[ids[i]] = new PurchasableItem { Id = ids[i], name = ids[i], priceInLocalCurrency = prices[i] };
	}

	public static void Initialise()
	{
		// Readiness is reported at once, with SUCCESS, whereas Unibill itself answers only after
		// reaching the platform store.
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		PurchasableItem item;
		return id != null && catalogue.TryGetValue(id, out item) ? item : null;
	}

	public static void initiatePurchase(string id)
	{
		if (onPurchaseFailed != null) onPurchaseFailed(GetPurchasableItemById(id) ?? new PurchasableItem { Id = id, name = id });
	}

	public static void restoreTransactions()
	{
		if (onTransactionsRestored != null) onTransactionsRestored(false);
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		int count;
		return purchases.TryGetValue(item.Id, out count) ? count : 0;
	}

	/// <summary>For tests only: the store's answer that a purchase of this id went through.</summary>
	public static void CompletePurchase(string id)
	{
		PurchasableItem item = GetPurchasableItemById(id);
		purchases[id] = GetPurchaseCount(item) + 1;
		if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent { PurchasedItem = item, Receipt = "test" });
	}
}
