/// <summary>
/// Stage counters of the car and the truck: 1 until robotLoading moves them to stage 2.
/// </summary>
public class CarLoading {

	public static int truckPauseCounter = 1;
	public static int carCamCounter = 1;
}
