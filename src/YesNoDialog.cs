/*
 * Provides a single yes/no prompt reached through static calls: OpenDialog shows the message and
 * binds one yes action, the no button hides the dialog, and CloseWindows hides it from outside.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class YesNoDialog : MonoBehaviour {
	private static YesNoDialog instance;

	public GameObject parentObj;
	
	public Button yesButton;
	public Button noButton;
	
	public Text infoText;		


	private UnityEvent onYesClickedEvent = new UnityEvent();

	// Use this for initialization
	void Start () {
		instance = this;

		yesButton.onClick.AddListener (OnYesClicked);
		noButton.onClick.AddListener (CloseDialog);

		CloseDialog ();
	}
	
	public static YesNoDialog GetInstance() {
		if (instance) {
			return instance;
		} else {
			Debug.Log ("yes or no not found");
			return null;
		}
	}

	public static void OpenDialog(UnityAction onYesClickedAction, string message) {
		// Removing earlier listeners means only the latest action runs on yes.
		GetInstance ().onYesClickedEvent.RemoveAllListeners ();
		GetInstance ().onYesClickedEvent.AddListener (onYesClickedAction);

		GetInstance ().parentObj.gameObject.SetActive (true);

		GetInstance ().infoText.text = message;
	}
	
	public static void CloseWindows() {
		GetInstance ().CloseDialog ();
	}

	void OnYesClicked() {
		// Yes does not hide the dialog itself; the bound action must call CloseWindows if the
		// dialog should close.
		onYesClickedEvent.Invoke ();
	}

	void CloseDialog() {
		parentObj.gameObject.SetActive (false);
	}
}
