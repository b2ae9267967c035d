/*
 * Popup panel reached statically: Start registers the instance, wires the close button and hides
 * the panel; ShowPopup does nothing before Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPPOPUp : MonoBehaviour {
	private static IAPPOPUp instance;

	public Transform parentPanel;
	public Button closeButton;
	
	public static void ShowPopup(){
		if (instance) {
			instance.ShowDialog();
		}

	}
	
	// Use this for initialization
	void Start () {
		instance = this;
		closeButton.onClick.AddListener (CloseDialog);
		CloseDialog ();
	}
	
	public void ShowDialog(){
		parentPanel.gameObject.SetActive (true);
	}
	
	public void CloseDialog(){
		parentPanel.gameObject.SetActive (false);
	}
}
