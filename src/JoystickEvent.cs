/// <summary>
/// Which robot the joystick drives: 1 the white one, 2 the yellow one.
/// </summary>
public class JoystickEvent {

	public static int conversionCounter = 1;
}
