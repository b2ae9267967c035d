/*
 * Lets the player throw one distraction grenade by tapping a surface tagged GrenadeArea.
 * EnableGrenadeControl arms it only when the stored grenade count is positive. Update then turns
 * the first valid new touch into a direction through GetValidPosition. TrowGrenade spawns and
 * launches the grenade, lowers the count by one, refreshes the counter text and disarms again, so
 * each activation allows a single throw.
 */
using UnityEngine;

public class GrenadeController : MonoBehaviour {
	public Transform grenadePrefab;
	public Transform spawnTran;
	public Collider[] collidersToIgnore;
	public Projector lightProjector;
	public Transform trowableArea;
	private bool allowedToTrow;
	public static GrenadeController instance;

	// Use this for initialization
	void Start () {
		instance = this;
		DisableGrenadeControl();
		UpdateGraphics();

		// This setting applies to the whole physics engine, not just to this object.
		Physics.IgnoreLayerCollision(16, 15, true);
	}
	
	// Update is called once per frame
	void Update () {
		if(allowedToTrow){
			for(int i = 0; i < Input.touchCount; i++){
				if(Input.GetTouch(i).phase == TouchPhase.Began){
					Vector3 position;
					if(GetValidPosition(Input.GetTouch(i).position, out position)){
						// Overwrites y of the unit direction with 1, so every throw gets an upward
						// part; e.g. a flat (0,0,1) becomes (0,1,1), giving a velocity of (0,5,5).
						position.y = 1;
						TrowGrenade(position);
						// Stops after the first throw, so several new touches in one frame launch
						// only one grenade.
						break;
					}
				}
			}
		}
	}

	public void EnableGrenadeControl(){
		if(DataController.GetGrenadeAmount(WeaponType.DistractionGrenade) > 0){
			allowedToTrow = true;
			trowableArea.gameObject.SetActive(true);
			lightProjector.enabled = true;
		}
	}

	public void DisableGrenadeControl(){
		allowedToTrow = false;
		trowableArea.gameObject.SetActive(false);
		lightProjector.enabled = false;
	}
	
	public void TrowGrenade(Vector3 direction){
		Transform grenade = Instantiate(grenadePrefab, spawnTran.position, Quaternion.identity) as Transform;
		
		grenade.rigidbody.velocity = (direction * 5);
		DataController.AddGrenadeAmount(WeaponType.DistractionGrenade, -1);
		UpdateGraphics();
		DisableGrenadeControl();
	}

	public bool GetValidPosition(Vector3 mousePosition, out Vector3 trowDirection){
		Ray ray = Camera.main.ScreenPointToRay (mousePosition);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit)) {
			if(hit.transform.tag == "GrenadeArea"){

				// The direction runs from this object's position to the hit point; any other hit
				// or a miss yields Vector3.zero and false.
				trowDirection = (hit.point - transform.position).normalized;
				return true;
			}
			trowDirection = Vector3.zero;
			return false;
			
		} else {
			trowDirection =Vector3.zero;
			return false;//No valid input location detected
		}
	}

	private static void UpdateGraphics(){
		GameController.guiController.guiIngame.grenadeAmount.text = DataController.GetGrenadeAmount(WeaponType.DistractionGrenade).ToString() + " x";
	}
}
