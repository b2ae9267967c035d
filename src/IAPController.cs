/*
 * Wraps the Unibill store. InitIAP, called from Start, hooks the store callbacks and then
 * initialises the store, and purchases start by mapping a SkullPackageSize to its product id. On a
 * completed purchase, onPurchased either runs the full-health branch or shows a success dialog and
 * refreshes the currency display, then fires onBoughtEvent. Cancel, failure and restore results
 * are reported through WarningPurchaseError dialogs.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla;
using Soomla.Store;
using UnityEngine.EventSystems;
using Soomla.Highway;
using UnityEngine.Events;

public class IAPController : MonoBehaviour {
	public enum SkullPackageSize{Skulls20, Skulls50, Skulls125, Skulls250, Skulls600, FullHealth};
	/// <summary>
	/// Fired after every completed purchase, whatever the package; the two-argument
	/// BuySkullsPackage replaces its listeners.
	/// </summary>
	public UnityEvent onBoughtEvent = new UnityEvent();
	// Use this for initialization
	void Start () {
		InitIAP();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitIAP () {
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		// Handlers are attached before Initialise, so callbacks raised during initialisation
		// already have a subscriber.
		Unibiller.Initialise();
	}

	/// <summary>
	/// Takes a product id such as ResolvePackageName returns and gives its price in the store's
	/// local currency.
	/// </summary>
	public decimal GetPackageCost(string id){
		PurchasableItem item = Unibiller.GetPurchasableItemById (id);
		return item.priceInLocalCurrency;
	}
	
	public string ResolvePackageName(SkullPackageSize skullPackage){
		switch(skullPackage){
		case SkullPackageSize.Skulls20:
			return "skulls_package_20";
		case SkullPackageSize.Skulls50:
			return "skulls_package_50";
		case SkullPackageSize.Skulls125:
			return "skulls_package_125";
		case SkullPackageSize.Skulls250:
			return "skulls_package_250";
		case SkullPackageSize.Skulls600:
			return "skulls_package_600";
		case SkullPackageSize.FullHealth:
			return "fullhealth_package";
		}
		// Reached only for a value outside the enum's named members, e.g. a cast integer.
		return null;
	}
	
	/// <summary>
	/// Leaves onBoughtEvent's listeners as they are, so an action registered by an earlier
	/// two-argument call still runs on this purchase.
	/// </summary>
	public void BuySkullsPackage(SkullPackageSize skullPackage){
		Unibiller.initiatePurchase(ResolvePackageName(skullPackage));
	}

	public void BuySkullsPackage(SkullPackageSize skullPackage, UnityAction onBoughtAction){
		// Clearing first means only this action is called back, not the ones from earlier
		// purchases.
		onBoughtEvent.RemoveAllListeners ();
		onBoughtEvent.AddListener (onBoughtAction);
		Unibiller.initiatePurchase(ResolvePackageName(skullPackage));
	}	

	private void onBillerReady(UnibillState state) {
		Debug.Log("onBillerReady:" +state );
	}
	
	private void onTransactionsRestored (bool success) {
		
		
		if(success){
			Debug.Log("Transactions restored.");
			WarningPurchaseError.GetInstance().OpenDialog("Transaction has been restored!");
		}else{
			WarningPurchaseError.GetInstance().OpenDialog("Transaction could not be restored.");
		}
	}
	
	
	private void onPurchased(PurchaseEvent e) {
		Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
		Debug.Log ("Receipt: " + e.Receipt);
		Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
		Debug.Log (e.PurchasedItem.Id + " - " + ResolvePackageName(SkullPackageSize.FullHealth));
		// The full-health product is recognised by comparing the purchased id with its mapped id
		// string.
		if (e.PurchasedItem.Id == ResolvePackageName (SkullPackageSize.FullHealth)) {
			// This branch does nothing when GameController.gameController is unset.
			if(GameController.gameController){
				for(int i=0; i< GameController.gameController.playerController.maxHealth-GameController.gameController.playerController.health; i++){
					GameController.DamagePlayer(-1);
				}
			}
		} else {
			WarningPurchaseError.GetInstance().OpenDialog("Purchase successfull!");
			StoreCurrencyController.UpdateCurrency();
		}
		// Runs after either branch, so listeners see the purchase already applied.
		onBoughtEvent.Invoke ();
		
	}
	
	public void RestoreTransactions()
	{
		Unibiller.restoreTransactions();
		
	}
	
	
	private void OnRestoreComplete()
	{
		WarningPurchaseError.GetInstance().OpenDialog("Your transactions have been restored!");
		StoreCurrencyController.UpdateCurrency();
	}
	
	private void onCancelled(PurchasableItem item) {
		Debug.Log("Purchase cancelled: " + item.Id);
		WarningPurchaseError.GetInstance().OpenDialog("Purchase cancelled!");
	}
	
	private void onFailed(PurchasableItem item) {
		Debug.Log("Purchase failed: " + item.Id);
		WarningPurchaseError.GetInstance().OpenDialog("Purchase failed, there was an unexpected error.");
	}

}
