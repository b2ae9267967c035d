/*
 * Pages through tutorial screens with game time frozen, unless the player earlier chose never to
 * see them. Each advance hides the current screen and shows the next. After the last screen it
 * saves a checked never-show choice. On the first completion it grants 10 skulls and unpauses only
 * when the message's OK is pressed; otherwise it unpauses at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScreenController : MonoBehaviour {
	public Transform[] tutorialScreenObjects;
	
	public Image checkMark;
	public Button checkButton;
	
	private int index = 0;
	
	private bool isChecked;
	
	// Use this for initialization
	void Start () {
		checkButton.onClick.AddListener(()=>CheckNeverShowAgain());
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows the tutorial.
		if (PlayerPrefs.GetInt("NeverShowTutorial") == 0) {
			Time.timeScale = 0;
			tutorialScreenObjects[0].gameObject.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void SwitchToNextTutorialScreen () {
		tutorialScreenObjects[index].gameObject.SetActive(false);
		// With 3 screens, indexes 0 and 1 advance, and at index 2 the tutorial ends.
		if (index <= tutorialScreenObjects.Length-2) {
			index++;
			tutorialScreenObjects[index].gameObject.SetActive(true);
		} else {
			if(isChecked) {
				NeverShowAgainClicked();
			}
			if(PlayerPrefs.GetInt("GotTutorialMoney") == 0) {
				PlayerPrefs.SetInt("GotTutorialMoney", 1);
				DataController.AddCurrenyToPlayer(10);
				WarningPurchaseError.GetInstance().OpenDialog(()=>OnYesNoYesClicked(), "Killing zombies has a chance to drop skulls. Here is 10 skulls to start you off. Good Luck...");
				StoreCurrencyController.UpdateCurrency();
			} else {
				GameController.gameController.UnPause();
			}
		}
	}
	
	private void OnYesNoYesClicked() 
	{
		YesNoDialog.CloseWindows();
		GameController.gameController.UnPause();
	}
	
	public void CheckNeverShowAgain() {
		isChecked = !isChecked;
		checkMark.gameObject.SetActive(isChecked);
	}
	
	public void NeverShowAgainClicked() {
		PlayerPrefs.SetInt("NeverShowTutorial",1);
	}
}
