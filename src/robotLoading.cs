/*
 * Drives a two-stage sequence from a CharacterController's collisions with two named cubes. Start
 * resets static counters shared with TimeController, JoystickEvent and CarLoading to 1. Hitting
 * des1Cube sets them to 2, swaps the first destination and joystick for the second, and enables
 * the main camera. Hitting des2Cube hides the driving UI and parts of the robot, then either shows
 * the success dialog after 2 s or, on levels 6, 11 and 16, activates the loaded truck with its
 * controls.
 */
using System.Collections;

using UnityEngine;

using System.Collections.Generic;

using UnityEngine.UI;


public class robotLoading : MonoBehaviour
{

	public GameObject slope1;

	public GameObject gas;

	public GameObject brake;

	public GameObject handbrake;

	public GameObject rpm;

	public GameObject left;

	public GameObject right;

	public GameObject truckDes;

	public GameObject slope2;

	public GameObject des1;

	public GameObject des2;

	public GameObject carControles;

	public GameObject truckControles;

	public GameObject joyStic1;

	public GameObject joyStic2;

	public GameObject carbtn;

	public GameObject robootbtn;

	public GameObject whiteRobot;

	public GameObject tempWhiteLimo;

	public GameObject yellowRobot;

	public GameObject tempYellow;

	public GameObject loadedtruck;

	public GameObject truck2;

	public GameObject carCam;

	public GameObject mainCam;

	public GameObject loadedTruckCam;

	/// <summary>
	/// Static, so its value outlives the scene; Start puts it back to 1 and the des1Cube hit sets
	/// it to 2.
	/// </summary>
	public static int robotCamCounter = 1;
	// Use this for initialization
	void Start ()
	{
		// Static fields survive scene loads, so without this a restarted level would begin in
		// stage 2.
		robotCamCounter = 1;
		TimeController.conversionCounter = 1;
		JoystickEvent.conversionCounter = 1;
		CarLoading.truckPauseCounter = 1;
		CarLoading.carCamCounter = 1;
	}
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.collider.name == "des1Cube") {

			// Deactivating the cube stops repeat hits while the controller keeps pushing against
			// it.
			hit.collider.gameObject.SetActive(false);

			Debug.Log("Car Collided with the box!");

			TimeController.conversionCounter = 2;
			JoystickEvent.conversionCounter = 2;
			robotCamCounter = 2;
			CarLoading.carCamCounter = 2;

			TimeController.buttonEnabling = 1;

			des1.SetActive (false);

			des2.SetActive (true);

			joyStic1.SetActive(false);

			joyStic2.SetActive(true);

			carControles.SetActive(false);

			tempWhiteLimo.SetActive(true);

			yellowRobot.SetActive(true);

			whiteRobot.SetActive(false);

			mainCam.GetComponent<Camera>().enabled=true;

			// Needs an active object tagged MainCamera; SetTar is sent to it and to its parents.
			GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar");
		}

		else if (hit.collider.name == "des2Cube") {

			hit.collider.gameObject.SetActive(false);

			Debug.Log("Car2 Collided with the box!");

			carbtn.SetActive(false);

			robootbtn.SetActive(false);

			slope1.SetActive (false);

			slope2.SetActive (false);

			des2.SetActive (false);

			joyStic1.SetActive(false);

			joyStic2.SetActive(false);

			carControles.SetActive(false);

			tempYellow.SetActive(true);

			// yellowRobot needs at least four children: indices 0, 1 and 3 are hidden, and child 1
			// is hidden again through leftArm.
			yellowRobot.transform.GetChild(0).gameObject.SetActive(false);

			yellowRobot.transform.GetChild(1).gameObject.SetActive(false);
			GameObject leftArm =yellowRobot.transform.GetChild(1).gameObject;			
			GameObject rightArm=yellowRobot.transform.GetChild(3).gameObject;
			leftArm.SetActive(false);
			rightArm.SetActive(false);

			// Levels 3, 5, 7, 8, 10, 12, 13, 15 and 17 end with the success dialog. Levels 6, 11
			// and 16 hand over to the truck. Other levels do neither.
			if (Application.loadedLevel == 3 || Application.loadedLevel == 5 || Application.loadedLevel == 7 || Application.loadedLevel == 8 || Application.loadedLevel == 10 || Application.loadedLevel == 12 || Application.loadedLevel == 13 || Application.loadedLevel == 15 || Application.loadedLevel == 17) {

				// Started by name, so the string must match the method name below exactly.
				StartCoroutine ("showSuccessDailog");
			}
			if(Application.loadedLevel == 6 || Application.loadedLevel == 11 || Application.loadedLevel == 16)
			{
				CarLoading.truckPauseCounter = 2;
				truckDes.SetActive(true);
				truck2.SetActive(false);
				loadedTruckCam.SetActive(true);
				truckControles.SetActive(true);
				// Only the Image components are enabled; the button objects themselves are not
				// activated here.
				gas.GetComponent<Image>().enabled=true;
				brake.GetComponent<Image>().enabled=true;
				handbrake.GetComponent<Image>().enabled=true;
				right.GetComponent<Image>().enabled=true;
				left.GetComponent<Image>().enabled=true;
				rpm.SetActive(true);
				loadedtruck.SetActive(true);

			}
		}
	}


	IEnumerator showSuccessDailog(){
		
		yield return new WaitForSeconds(2f);
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
		
	}

}
