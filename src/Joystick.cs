using UnityEngine;


/// <summary>
/// Reads touches for one on-screen stick and feeds the result to Movement. It works either as a
/// fixed stick whose graphic follows the finger, or as a touchpad that measures drag from the
/// touch-down point.
/// </summary>
public class Joystick : MonoBehaviour
{
	public delegate void OnShootExit();
	/// <summary>
	/// Shared by every instance so each joystick can tell the others to release a finger it has
	/// just taken.
	/// </summary>
	private static Joystick[] joysticks;					// A static collection of all joysticks
	private static bool enumeratedJoysticks = false;
	public bool touchPad;									// is the joystick a TouchPad?
	public Rect touchZone;
	public bool normalize;									// normalize output after the dead-zoning?
	public Vector2 deadZone = Vector2.zero;	// control the size of the dead zone
	
	public Vector2 position;
	public int tapCount;									// Current tap count

	private int lastFingerId = -1;							// Finger last used for this joystick
	private float tapTimeWindow;							// How much time there is left for a tap to occur
	private Vector2 fingerDownPos;
    private float fingerDownTime;
	private float firstDeltaTime = 0.5f;
	private static float tapTimeDelta = 0.3f;				// Time allowed between taps
	private GUITexture gui;									// Joystick graphic
	private Rect defaultRect;								// Default position / extents of the joystick graphic
	private Boundary guiBoundary = new Boundary();			// Boundary for joystick graphic
	private Vector2 guiTouchOffset;							// Offset to apply to touch input
	private Vector2 guiCenter;								// Center of joystick
	
	public Movement playerMovement;							// Store all the information about player's movements
	private Vector3 tmpv3;
	private Rect tmprect;
	private Color tmpclr;
	
	public float speed;										// Player speed
	public JoystickFunction joyStickFunction;				// Store the function of this joystick
	public GUITexture movementJoyStickBack;					// Joystick for player's movement. In default, it is at the bottom left
	public GUITexture directionJoyStickBack;				// Joystick for player's firing direction. In default, it is at the bottom right.
	public OnShootExit _OnShootExit;



	// Use this for initialization
	public void Awake()
	{
		// Must run before defaultRect is read, so the resized inset becomes the rest position used
		// by ResetJoystick.
		AutoConfigureJoyStickPosition();
		// A newly loaded stick forces the shared list to be collected again, as Disable does.
		enumeratedJoysticks = false;
		gui			= (GUITexture)GetComponent(typeof(GUITexture));
		defaultRect	= gui.pixelInset;
		if (touchPad)
		{
			if (gui.texture)
			{
				touchZone = gui.pixelInset;
			}
		}
		else //  Configure the joystick graphic for keeping track of where the finger was when screen-touch happened.
		{
			// Half the graphic size. Example: a 182 px inset at x=91 gives offset 91, centre 182,
			// and an x boundary of 0..182.
			guiTouchOffset.x = defaultRect.width * 0.5f;
			guiTouchOffset.y = defaultRect.height * 0.5f;
			
			guiCenter.x = defaultRect.x + guiTouchOffset.x;
			guiCenter.y = defaultRect.y + guiTouchOffset.y;
			
			guiBoundary.min.x = defaultRect.x - guiTouchOffset.x;
			guiBoundary.max.x = defaultRect.x + guiTouchOffset.x;
			guiBoundary.min.y = defaultRect.y - guiTouchOffset.y;
			guiBoundary.max.y = defaultRect.y + guiTouchOffset.y;
		}
	}

	/// <summary>
	/// Auto configure joy stick position for devices.
	/// </summary>
	public void AutoConfigureJoyStickPosition()
	{
		transform.position = Vector3.zero;
		directionJoyStickBack.transform.position = Vector3.zero;
		movementJoyStickBack.transform.position = Vector3.zero;
		
		Rect r = guiTexture.pixelInset;
		
		// Integer division on the screen width. Example: 1280 px gives a 182 px stick, a 91 px
		// margin and x=1007 on the right edge.
		r.width = Screen.width / 7;
		r.height = r.width;
		r.x = r.width / 2;
		r.y = r.x;
		r.x = Screen.width - r.x - r.width;
		
		guiTexture.pixelInset = r;
		
		// Only the Movement stick mirrors itself to the left (1280-1007-182=91) and places both
		// background graphics.
		if (joyStickFunction == JoystickFunction.Movement)
		{
			r.x = Screen.width - r.x - r.width;
			guiTexture.pixelInset = r;
			
			//bottom left for the movement joystick backgorund
			Rect r2 = movementJoyStickBack.pixelInset;
			// The background is twice the stick size, anchored at the bottom-left corner.
			r2.width = r.width * 2f;
			r2.height = r2.width;
			r2.x = 0f;
			r2.y = 0f;
			
			movementJoyStickBack.pixelInset = r2;
			
			//bottom right for the direction joystick backgorund
			r2.x = Screen.width - r2.x - r2.width;
			directionJoyStickBack.pixelInset = r2;
		}
	}
	
	//Disable this joystick and force the joystick list to be collected again
	public void Disable()
	{
		gameObject.SetActive(false);
		// Forces the next Update to rebuild the shared list, so the disabled stick drops out of
		// it.
		enumeratedJoysticks = false;
	}
	
	public void ResetJoystick()
	{
		//	Release the finger control and set the joystick to its default position on the screen
		gui.pixelInset	= defaultRect;
		// -1 means no finger is latched. IsFingerDown and the latch test depend on it.
		lastFingerId	= -1;
		position		= Vector2.zero;
		fingerDownPos	= Vector2.zero;
		
		if (touchPad)
		{
			//	Fade the joystick graphic out when the touchpad is released.
			tmpclr	= gui.color;
			tmpclr.a	= 0.025f;
			gui.color	= tmpclr;
		}
	}
	
	//	If finger = false, means that joystick isn't being held by any finger. True, is the opposite
	public bool IsFingerDown()
	{
		return (lastFingerId != -1);
	}
	
	public void LatchedFinger( int fingerId)
	{
		//	If another joystick has latched this finger, then we must release it.
		if (lastFingerId == fingerId)
			ResetJoystick();
	}
	
	/// <summary>
	/// Main update method. This method is in charge to configure the behaviour of the joysticks.
	/// The joysticks are configured with 'Movement' class to pass the informations from the joysticks to
	/// Movement class.
	/// </summary>
	public void Update()
	{
		
		// While time is paused, input is ignored and the stick keeps its last position.
		if (Time.timeScale != 0) {
			if (!enumeratedJoysticks) {
				joysticks = (Joystick[])FindObjectsOfType(typeof(Joystick));
				enumeratedJoysticks = true;
			}
			
			int count = Input.touchCount;

			//	Adjust the tap time window while it falls off.
			if (tapTimeWindow > 0.0f)
				tapTimeWindow -= Time.deltaTime;
			else
				tapCount = 0;
			
			// With no touches, the stick recentres every frame.
			if (count == 0) {
				ResetJoystick();
			} else {
				for (int i = 0; i < count; i++) {
					Touch touch = Input.GetTouch(i);
					
					// Shifts the inset corner so the graphic's centre sits under the finger.
					Vector2 guiTouchPos = touch.position - guiTouchOffset;
					
					bool shouldLatchFinger = false;
					if (touchPad) {
						if (touchZone.Contains(touch.position))
							shouldLatchFinger = true;
					} else if (gui.HitTest(touch.position)) {
						shouldLatchFinger = true;	//it means the finger is currently on te joystick(screen) and it can move the joystick.

						// A release over the direction stick calls _OnShootExit, so that delegate
						// must be assigned on that stick.
						if(touch.phase == TouchPhase.Ended && joyStickFunction == JoystickFunction.Direction){//It is only for direction joystick
							Debug.Log("YEP IT WORKS");
							_OnShootExit();
						}
						
					}
					
					//	Latch the finger if this is a new touch.
					if (shouldLatchFinger && (lastFingerId == -1 || lastFingerId != touch.fingerId)) {
						
						if (touchPad) {
							tmpclr	= gui.color;
							tmpclr.a	= 0.15f;
							gui.color	= tmpclr;
							
							lastFingerId	= touch.fingerId;
							fingerDownPos	= touch.position;
							fingerDownTime	= Time.time;
						}
						
						lastFingerId = touch.fingerId;

						if (tapTimeWindow > 0)
							tapCount++;
						else {
							tapCount = 1;
							tapTimeWindow = tapTimeDelta;
						}
						
						// Makes the other sticks release this finger, so one finger never drives
						// two sticks.
						foreach (Joystick j in joysticks)
							if (j != this)
								j.LatchedFinger(touch.fingerId);
					}
					
					if (lastFingerId == touch.fingerId) {
						
						// Takes the system tap count when it is higher, which restores tapCount
						// while a finger is held after the window expires.
						if (touch.tapCount > tapCount)
							tapCount = touch.tapCount;
						
						if (touchPad) {
							// Drag from the touch-down point, scaled by half the zone and clamped
							// to -1..1. Example: 50 px on a 200 px zone gives 0.5.
							position.x = Mathf.Clamp(( touch.position.x - fingerDownPos.x ) / (touchZone.width / 2), -1, 1);
							position.y = Mathf.Clamp(( touch.position.y - fingerDownPos.y ) / (touchZone.height / 2), -1, 1);
						} else {
							tmprect = gui.pixelInset;
							
							tmprect.x = Mathf.Clamp(guiTouchPos.x, guiBoundary.min.x, guiBoundary.max.x);
							tmprect.y = Mathf.Clamp(guiTouchPos.y, guiBoundary.min.y, guiBoundary.max.y);
							
							gui.pixelInset = tmprect;
						}
						
						if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
							ResetJoystick();
						}
					}
	
					// This is overwritten for each touch, so the last touch in the list decides
					// it.
					if(touch.phase == TouchPhase.Moved){
						speed = 0.7f;
					}else{
						speed = 0.0f;
					}
					
					//It is for directino joystick.
					if(joyStickFunction == JoystickFunction.Direction){
						if(tapCount > 0){
							playerMovement.directionJoystick = true;
						}else{
							playerMovement.directionJoystick = false;
						}
					}else if(joyStickFunction == JoystickFunction.Movement){
						if(tapCount > 0){
							playerMovement.movementJoystick = true;
						}else{
							playerMovement.movementJoystick = false;
						}
					}
					
					
					if(tapCount > 0){
						// The direction sent is the reverse of the stick offset. A centred stick
						// normalizes to zero.
						playerMovement.SetDirection((Vector2.zero - position).normalized,joyStickFunction);
					}
				}
			}
			
			if (!touchPad) {
				// Offset of the graphic from its centre, as a fraction of half its size. Example:
				// 25 px right with a half width of 91 gives about 0.27.
				position.x = ( gui.pixelInset.x + guiTouchOffset.x - guiCenter.x ) / guiTouchOffset.x;
				position.y = ( gui.pixelInset.y + guiTouchOffset.y - guiCenter.y ) / guiTouchOffset.y;
			}
			
			float absoluteX = Mathf.Abs(position.x);
			float absoluteY = Mathf.Abs(position.y);
			
			// Example with dead zone 0.2 and normalize on: 0.6 becomes (0.6-0.2)/0.8 = 0.5. Dead
			// zone values must stay below 1.
			if (absoluteX < deadZone.x) {
				//	Report the joystick as being at the center if it is within the dead zone
				position.x = 0;
			} else if (normalize) {
				//	Rescale the output after taking the dead zone into account.
				position.x = Mathf.Sign(position.x) * ( absoluteX - deadZone.x ) / ( 1 - deadZone.x );
			}
			
			if (absoluteY < deadZone.y) {
				//	Report the joystick as being at the center if it is within the dead zone
				position.y = 0;
			} else if (normalize) {
				//	Rescale the output after taking the dead zone into account.
				position.y = Mathf.Sign(position.y) * ( absoluteY - deadZone.y ) / ( 1 - deadZone.y );
			}
		}
	}
}
