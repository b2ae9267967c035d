/*
 * Keeps the store's currency display in step with DataController. The static methods reach the
 * instance that Start sets, so Start must run before any of them. Show and hide toggle every child
 * object, and show also refreshes the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreCurrencyController : MonoBehaviour {
	public static StoreCurrencyController instance;
	public Text currencyText;
	public Text[] otherCurrencyText;

	void Start () {
		instance = this;
		UpdateCurrency();
		HideCurrency();
	}
	
	void Update () {
	
	}
	
	public void AddDebugCurrency() {
		DataController.AddCurrenyToPlayer(1000);
		UpdateCurrency();
	}
	
	public static void UpdateCurrency () {
		instance.currencyText.text = DataController.GetPlayersCurrency().ToString();
		// The in-game score text is refreshed only when a GameController exists.
		if(GameController.gameController)
			GameController.guiController.guiIngame.UpdateScoreText(0);
	}
	
	public static void ShowCurrency () {
		for (int i = 0; i < instance.transform.childCount; i++) {
			instance.transform.GetChild(i).gameObject.SetActive(true);
		}
		StoreCurrencyController.UpdateCurrency();
	}
	
	public static void HideCurrency () {
		for (int i = 0; i < instance.transform.childCount; i++) {
			instance.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
}
