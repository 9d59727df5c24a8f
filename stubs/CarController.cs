// Stand-ins for the car-controller asset: its car camera (a script with no behaviour here) and
// its camera-change flag.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour { }

public static class RCCCarChange
{
	public static bool camerachange = true;
}
