/*
 * Runs one store panel for a skull package. Clicking buy opens a confirmation dialog naming
 * skullAmount, whose action passes skullPackageSize to the IAP controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreIAPPanelController : MonoBehaviour {
	public IAPController iapController;
	public int skullAmount;
	public IAPController.SkullPackageSize skullPackageSize;
	public Button buyButton;
	public Text skullAmountText;
	
	// Use this for initialization
	void Start () 
	{
		buyButton.onClick.AddListener(()=>OnBuyClicked());
		// The label is "x " followed by the amount, for example "x 50".
		skullAmountText.text = "x "+skullAmount.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void OnBuyClicked () 
	{
		YesNoDialog.OpenDialog(()=>BuyPackage(), "You are about to buy "+skullAmount.ToString()+" skulls, continue?");
	}
	
	private void BuyPackage() 
	{
		iapController.BuySkullsPackage(skullPackageSize);
	}
}
