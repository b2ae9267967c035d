/*
 * Steers a NavMeshAgent toward a target transform. Update samples the target's position at most
 * once a second, and FixedUpdate resends it as the destination every physics step.
 */
using UnityEngine;

public class ZombieMovement : MonoBehaviour {

	NavMeshAgent agent;
	[HideInInspector]

	public Transform player;
    private Transform targetTran;
    public Vector3 targetPos;

    public Transform TargetTran
    {
        get { return targetTran; }
    }

    private float previousTargetSetTime;

	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent>();
        SetTargetTran(player);
	}
	
	// Update is called once per frame
	void Update () {
        if(previousTargetSetTime < Time.fixedTime) {
            targetPos = targetTran.position;
            previousTargetSetTime = Time.fixedTime + 1f;
        }
		
	}

	void FixedUpdate() {
		agent.SetDestination(targetPos);
	}


    public void SetTargetTran(Transform tran) {
        targetTran = tran;

        // A stopping distance of 2 matches the 2-unit attack range checked in ZombieStats, so the
        // zombie halts where it can hit the player.
        if (tran.tag == "Player") {
            //setting stopping disntace to being able to kill player
            agent.stoppingDistance = 2;
        } else {
            agent.stoppingDistance = 0;
        }
        
        Debug.Log("Stoppint distance set to: " + agent.stoppingDistance);
    }

}
