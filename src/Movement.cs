using UnityEngine;

/// <summary>
/// Class for movements ( character ).
/// </summary>
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(Animator))]
public class Movement : MonoBehaviour
{

	/// <summary>
	/// Note that in this class, player's movements and direction are not handled directly.
	/// This class is for constructing,  minor details relative tp actions - for example, muzzle FX, walking FX, etc...
	/// </summary>
	/// 
	/// The structure of player's movement comes from with 'joystick'.
	/// The relation between 'joystick' and 'movement' is that joystick class passes stuffs to 'SetDirection' method so that
	/// the direction can be adjusted accordingly when joystick moves.
	/// 
	/// 

	public enum MovementState 
	{Idle, Walk, Run, Jump, Attack}

	//Public components
	public MovementState movementState; 
	public Joystick joystick;
	public Shoot shoot;
	public Transform weapon;


	private Vector3 lookPosition;
	private Vector3 weaponForward;

	//Private components
	private Animator anim;
	private CharacterController charController;
	private Transform myTran;
	private Vector3 movementValue;
	private Vector3 movementValueTarget;
	private Vector3 forwardValueTarget;
	private ParticleSystem walkingPS;
	private bool isAttacking;
	public bool movementJoystick;
	public bool directionJoystick;

	//Effect For Rain
	public ParticleSystem rainTrail;

	//Public Variables
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	public float rotateSpeed = 2.5f;
	public float lookSmoothness=5f;
	public float attackTime=1f;
	
	private Vector3 moveDirection = Vector3.zero;



	// Use this for initialization
	void Awake()
	{
		charController = GetComponent<CharacterController> ();
		anim = GetComponent<Animator> ();
		walkingPS = GetComponentInChildren<ParticleSystem> ();
		myTran = transform;
	}


	// Update is called once per frame
	void Update()
	{
		// Input affects velocity only in these two states. In other states moveDirection keeps its
		// last value and FixedUpdate still applies it.
		if (GameController.gameState == GameController.GameState.InGame
		    || GameController.gameState == GameController.GameState.WaveSelect) {
			// A missing or centred stick clears the target, so the character eases to a stop.
			if (!(joystick && joystick.position.sqrMagnitude > 0f)) {
				movementValue = Vector3.zero;
			}
			
			// Horizontal velocity changes only on the ground. In the air, the previous velocity
			// carries on.
			if (charController.isGrounded) {
				
				// The easing factor is deltaTime*10, about 0.17 of the remaining gap per frame at
				// 60 fps.
				movementValueTarget = Vector3.Lerp (movementValueTarget, movementValue, Time.deltaTime*10f);
				moveDirection = movementValueTarget;
				
				moveDirection *= speed;
			}

			// Gravity builds up every frame and is cleared only when the grounded branch replaces
			// moveDirection with a flat vector.
			moveDirection.y -= gravity * Time.deltaTime;
		}
	}
	

	/// <summary>
	/// Moves using the velocity built in Update. Note that FixedUpdate applies it with
	/// Time.deltaTime.
	/// </summary>
	void FixedUpdate(){
		//add up the above values  to move player
		charController.Move(moveDirection * Time.deltaTime);

		if (joystick) {
			anim.SetFloat ("Speed", joystick.position.sqrMagnitude);
		}
		
		transform.forward = Vector3.Lerp (transform.forward, forwardValueTarget, Time.deltaTime*10f);
	}
    
    /// <summary>
    /// This method is for adjusting the rotation of player constantly whenever joysticks move.
    /// 'Dir' is 3D(z and x) position vector of joysticks.( The last input position)
    /// </summary>
    /// <param name="dir">Dir(Direction).</param>
    /// <param name="function">Function of joystick. It is for determining a joystick for movement or rotation</param>
    public void SetDirection(Vector3 dir, JoystickFunction function)
	{
		// Which sticks are active decides the roles. With both active, the direction stick aims
		// and fires while the movement stick moves.
		if( directionJoystick && movementJoystick ) {//If two joystick can be worked at the same time...

			if (function == JoystickFunction.Direction) {
				// The stick's y axis maps to the world z axis.
				forwardValueTarget = new Vector3 (dir.x, 0.0f, dir.y);
				if (dir != Vector3.zero) {
					shoot.Fire ();
				}
			} else if (function == JoystickFunction.Movement) {
				movementValue = new Vector3 (dir.x, 0.0f, dir.y);		
			}

		} else if (movementJoystick && !directionJoystick) {//If only one joystick can be worked...

			// With the movement stick alone, the character turns to the stick and walks along its
			// current facing.
			if (function == JoystickFunction.Movement) {
				forwardValueTarget = new Vector3 (dir.x, 0.0f, dir.y);
				movementValue = transform.TransformDirection (Vector3.forward);
			}

		} else if (!movementJoystick && directionJoystick) {//Again, If only one joystick can be worked...
			
			
			if (function == JoystickFunction.Direction) {
				forwardValueTarget = new Vector3 (dir.x, 0.0f, dir.y);
				if (dir != Vector3.zero) {
					shoot.Fire ();
				}
			}
		}
	}

	private void SetWeaponDirection(Vector3 dirNorm)
	{
		if (dirNorm != Vector3.zero) {
			weaponForward = Quaternion.Euler(180,180,0)*dirNorm;
			shoot.Fire ();
		}
	}

	//Jump actions
    public void Jump()
	{
		// The jump trigger is set only on the ground, so presses in the air are dropped.
		if (charController.isGrounded) {
			anim.SetTrigger ("Jump");
		}
	}
	
    public void Attack()
	{
	
	}
}
