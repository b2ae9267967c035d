/*
 * Buy button for one skull package: a click opens a yes/no dialog naming the skull count, and only
 * Yes starts the purchase through iapController.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPInGameController : MonoBehaviour {
	public IAPController iapController;
	public IAPController.SkullPackageSize skullPackage;
	public int amountOfSkulls;
	public Button buyButton;
	public Text amountText;

	// Use this for initialization
	void Start () {
		amountText.text = "Package contains " + amountOfSkulls.ToString ();
		buyButton.onClick.AddListener (OnBuyClicked);
	}
	
	void OnBuyClicked () {
		YesNoDialog.OpenDialog (OnYesClicked, "You are about to buy " + amountOfSkulls.ToString () + " skulls, continue?");
	}

	private void OnYesClicked(){
		iapController.BuySkullsPackage (skullPackage);

	}
}
