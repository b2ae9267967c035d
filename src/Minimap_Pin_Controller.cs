using UnityEngine;

public class Minimap_Pin_Controller : MonoBehaviour {

	private Transform myTran;	
	private void Awake(){
		myTran = transform;
	}

	// Update is called once per frame
	void Update () {
		// Resets the world rotation each frame, so the pin stays upright whatever its parent does.
		myTran.rotation = Quaternion.identity;
	}
}
