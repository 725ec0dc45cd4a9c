/// <summary>
/// Joystick axis modes; AllAxis is 0, so it is the default for an unset field.
/// </summary>
public enum JoystickMode
{
	AllAxis,
	Horizontal,
	Vertical
}
