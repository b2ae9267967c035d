/*
 * Keeps minimap layout settings; Awake points the target at the start position.
 */
using UnityEngine;

public class MinimapController : MonoBehaviour {

	public GUITexture minimapTexture;

	public Vector2 startPos;
	public Vector2 fullPos;
	public float zoomTime=5f;
	
	private Vector3 targetPos;
	private bool toFullScreen;

	private void Awake(){
		// The Vector2 converts with z set to zero.
		targetPos = startPos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
