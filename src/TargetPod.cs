/*
 * Turns this object each frame to face a destination chosen from shared state. conversionCounter
 * picks destination1 or destination2, and the scene checks after it can override that with
 * destination3 or destination4, since a later LookAt replaces an earlier one.
 */
using UnityEngine;


public class TargetPod : MonoBehaviour {

	public GameObject destination1;
	public GameObject destination2;
	public GameObject destination3;
	public GameObject destination4;
	

	// Use this for initialization
	void Start () 
	{
	
		
	}
	

	void Update () 
	{
		if (TimeController.conversionCounter == 1) 
		{
		
			transform.LookAt (destination1.transform);
		}

		else if (TimeController.conversionCounter == 2) 
		{

			transform.LookAt (destination2.transform);
		}

		// Scenes 4, 9 and 14 always use destination3, whatever conversionCounter is.
		if(Application.loadedLevel == 4 || Application.loadedLevel == 9 || Application.loadedLevel == 14)
		{
			transform.LookAt (destination3.transform);
		}

		if(Application.loadedLevel == 6 && CarLoading.truckPauseCounter == 2)
		{

			transform.LookAt (destination4.transform);
		}

		if(Application.loadedLevel == 11 && CarLoading.truckPauseCounter == 2)
		{
			
			transform.LookAt (destination4.transform);
		}

		if(Application.loadedLevel == 16 && CarLoading.truckPauseCounter == 2)
		{
			
			transform.LookAt (destination4.transform);
		}
	}
		
}
