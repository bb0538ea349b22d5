/// <summary>
/// Lists two controller kinds; Joystick, valued zero, is the default.
/// </summary>
public enum ControllerType {
	Joystick,
	Finger,
}
