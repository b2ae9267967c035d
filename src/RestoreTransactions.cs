using UnityEngine;
using UnityEngine.UI;

public class RestoreTransactions : MonoBehaviour {

	public Button restoreButton;
	public IAPController iapController;

	// Use this for initialization
	void Start () {
		// The click is wired in code, so no listener is needed on the button in the scene.
		restoreButton.onClick.AddListener (Restore);
	}
	
	// Update is called once per frame
	void Update () {

	}

	void Restore(){
		iapController.RestoreTransactions ();
	}
}
