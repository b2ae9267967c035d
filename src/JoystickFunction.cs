/// <summary>
/// Two roles a joystick can take: movement or direction.
/// </summary>
public enum JoystickFunction {
	Movement,
	Direction
}
