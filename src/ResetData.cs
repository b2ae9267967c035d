using UnityEngine;

public class ResetData : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ResetDataPlayer(){
		// Deletes every PlayerPrefs key, including those written by other scripts.
		PlayerPrefs.DeleteAll ();
	}
}
