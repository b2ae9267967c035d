/*
 * One-button message dialog, reached through GetInstance once Start has run. Each open replaces
 * any earlier OK action, so only the latest one runs. Pressing OK closes any yes/no windows, hides
 * the panel, then invokes the action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class WarningPurchaseError : MonoBehaviour {
	private static WarningPurchaseError instance;
	
	
	public Transform parentPanel;
	public Button okButton;
	public Text infoText;
	
	/// <summary>
	/// Holds at most one listener, because both OpenDialog overloads clear it first.
	/// </summary>
	private UnityEvent onOkayClickedEvent = new UnityEvent();
	
	// Use this for initialization
	void Start () {
		instance = this;
		okButton.onClick.AddListener(()=>CloseDialog());
		// This first close also invokes the event, which has no listeners yet.
		CloseDialog();
	}
	
	public static WarningPurchaseError GetInstance() {
		if (instance) {
			return instance;
		} else {
			Debug.LogError("purchase error panel not in scene");
			return null;
		}
	}

	/// <summary>
	/// A message alone closes with no OK action.
	/// </summary>
	public void OpenDialog(string message) {
		onOkayClickedEvent.RemoveAllListeners();
		parentPanel.gameObject.SetActive(true);
		infoText.text = message;
	}
	
	public void OpenDialog(UnityAction onOkayClickedAction, string message) {
		onOkayClickedEvent.RemoveAllListeners();			
		onOkayClickedEvent.AddListener(onOkayClickedAction);			
		parentPanel.gameObject.SetActive(true);
		infoText.text = message;
	}
	
	private void CloseDialog() {
		if (YesNoDialog.GetInstance())
			YesNoDialog.CloseWindows();
		parentPanel.gameObject.SetActive(false);
		onOkayClickedEvent.Invoke();
	}
}
