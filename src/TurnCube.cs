/*
 * Rolls the object a fixed angle about the world up axis around a pivot when the left or right
 * arrow is released. The turn is spread over timeForOneRotation seconds. Update picks the
 * direction and pivot, Rotate records the target, and FixedUpdate applies each step's change.
 */
using UnityEngine;

public class TurnCube : MonoBehaviour {
	public float rotationDegrees = 90;
	public float timeForOneRotation = 1;
	
	private float endTime;
	private float targetRot;
	private float differenceRot;
	private float previousRot;
	public Transform[] pivotPoints;
	Transform currentRotationPoint;
	
	int indexRot = 0;
	void Start () {
	 
	}

	void Update () {
		if(Input.GetKeyUp(KeyCode.LeftArrow)) {
			Rotate(indexRot, rotationDegrees);
			indexRot--;
			// The index wraps, so pivots cycle in both directions.
			if(indexRot < 0) {
				indexRot = pivotPoints.Length-1;
			}
		} else if (Input.GetKeyUp (KeyCode.RightArrow)) {
			Rotate(indexRot, -rotationDegrees);
			indexRot++;
			if(indexRot > pivotPoints.Length-1) {
				indexRot = 0;
			}
		}
	}
	 
	void FixedUpdate () {
		// Steps run until the turn reaches targetRot; Lerp clamps the last one to it.
		if (previousRot != targetRot) {
			// With timeForOneRotation 1, t is 1 minus the seconds left, so half a second in the
			// angle is half of targetRot.
			float targetAngle = Mathf.Lerp(0, targetRot, (timeForOneRotation - (timeForOneRotation * ((endTime) - Time.fixedTime))));
			differenceRot = previousRot - targetAngle;
			transform.RotateAround(currentRotationPoint.position, Vector3.up, differenceRot);
			previousRot = targetAngle;
		}
	}
	
	void Rotate (int index, float degrees) {
		currentRotationPoint = pivotPoints[index];
		endTime = Time.fixedTime + timeForOneRotation;
		targetRot = degrees;
		previousRot = 0;
	}
}
