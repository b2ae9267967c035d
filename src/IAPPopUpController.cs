/*
 * Popup panel opened and closed through static methods on the instance set in Start; it starts
 * hidden and the cancel button closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPPopUpController : MonoBehaviour {
	private static IAPPopUpController instance;

	public Button cancelButton;
	public GameObject panelObject;

	private static IAPPopUpController GetInstance () {
		if (instance) {	
			return instance;
		}
		// ShowDialog and CloseDialog use this result without a check, so calling them before Start
		// logs this and then throws a NullReferenceException.
		Debug.LogError ("No instance found");
		return null;
	}

	void Start () {
		instance = this;
		cancelButton.onClick.AddListener(CloseDialog);
		CloseDialog ();
	}

	public static void ShowDialog(){
		GetInstance ().panelObject.gameObject.SetActive (true);
	}

	public static void CloseDialog(){
		GetInstance ().panelObject.gameObject.SetActive (false);
	}
}
