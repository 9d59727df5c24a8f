/*
 * Runs one level's countdown timer and its on-screen touch input, and switches the player between
 * a car and a robot. Start resets the shared static flags and looks up the level's time limit by
 * scene index. After that, Update chooses the white or yellow car/robot set, shows the level's
 * cash, turns screen taps into button actions with a raycast and counts the timer down.
 * robootConvertion and carConvertion are public and act on whichever set Update last chose, so
 * they rely on Update having run first.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
using UnityEngine.UI;

public class TimeController : MonoBehaviour {
	public GameObject excavator1;
	public GameObject dumper;
	public GameObject fixCrane;
	public GameObject fixAnim;
	public GameObject	roof	;
	public GameObject mycrane;
	public GameObject carcamera;
	public TextMesh		timeTM	;
	public float		timeToCompleteLevel	;
	/// <summary>
	/// Static, so other scripts can read it and it survives scene loads; Start resets this flag and
	/// the other statics for each level.
	/// </summary>
	public static       bool    isTimeOver  ;
	public static bool isGamePaused;
	public static bool controlltilt;
	public static bool controllbutton;
	public static bool controllsteer;

	public GameObject buttonPaused;
	public GameObject camera;
	public GameObject carbutton;
	public GameObject cartilt;
	public GameObject carsteer;
	public GameObject diggerIcon;
	public GameObject pizzaboy;
	public GameObject controls;
	public GameObject settings;
	
	
	public Camera cam;
	RaycastHit hit;
	Ray ray;
	private static bool digCount;
	public static bool digCount2;
	public static bool levelCompl;
	/// <summary>
	/// Time limits in seconds, indexed by the loaded scene index: scene 3 gets 200 seconds, scene 0
	/// gets 180 and scenes 1 and 2 get 0.
	/// </summary>
	private int[] timeToCompleteLevels = {180,0,0,200,200,200,200,200,200,200,200,200,200,200,200,200,200,200,200,200,200,200,220};

	public GameObject gamecontrol;
	private bool checkIt;
	public static int buttonEnabling = 1;
	public static int counter = 1;
	public static int conversionCounter = 1;
	public TextMesh cash;
	public GameObject Roboot;
	public GameObject Car;
	
	
	public GameObject carBtn;
	public GameObject robootBtn;

	
	public GameObject joyStick;
	public GameObject joyStick1;
	public GameObject joyStick2;
	
	public GameObject whiteCar;
	public GameObject whiteRoboot;
	
	public GameObject yellowCar;
	public GameObject yellowRoboot;
	
	public GameObject carCam;
	
	public GameObject gas;
	public GameObject brake;
	public GameObject handbrake;
	public GameObject right;
	public GameObject left;
	public GameObject kkmh;
	public GameObject rpm;
	public GameObject carcontrol;
	
	public GameObject loadedTruck;
	
	public GameObject limocarcamera;
	public GameObject Whitelimocarcamera;
	public GameObject yellowlimocarcamera;
	public GameObject rebootcamera;
	
	public GameObject mainCam;
	public GameObject wallCrane;
	public GameObject wallCrane2;
	void Start (){
		Chartboost.cacheInterstitial (CBLocation.Default);
		conversionCounter = 1;
		buttonEnabling = 1;
				controlltilt = false;
				controllbutton = false;
						controllsteer = false;
				digCount = false;
				digCount2 = false;
				levelCompl = false;
				// Overwrites any value set in the Inspector, so the limit always comes from the
				// table.
				timeToCompleteLevel = timeToCompleteLevels[Application.loadedLevel];
				// Only scenes 4, 9 and 14 turn on the Level2 script on the loaded truck.
				if(Application.loadedLevel==4||Application.loadedLevel==9||Application.loadedLevel==14){loadedTruck.GetComponent<Level2>().enabled = true;}
				checkIt = false;
				
				counter = 1;
				isTimeOver  = false;
				isGamePaused  = false;
				joyStick1.SetActive(true);
				whiteCar.SetActive(false);
		yellowRoboot.SetActive(false);
		carBtn.SetActive(true);
	}
	
	void Update () {
		carcamera.GetComponent<RCCCarCamera>().enabled = true;

		// Runs every frame, so a change to conversionCounter takes effect on the next frame; any
		// value other than 1 or 2 keeps the last chosen set.
		if(conversionCounter == 1){
		Car = whiteCar;
		Roboot = whiteRoboot;
		joyStick = joyStick1;
		limocarcamera = Whitelimocarcamera;
	}
	else if (conversionCounter == 2){
		Car = yellowCar;
		Roboot = yellowRoboot;
		joyStick = joyStick2;
		limocarcamera = yellowlimocarcamera;
	}
		
			// Scenes 3 to 17 show a fixed cash amount; any other scene keeps the text the cash
			// mesh already has.
			if (Application.loadedLevel == 3) {
				cash.text = "100$";
				
			}
			if (Application.loadedLevel == 4) {
				cash.text = "500$";
				
			}
			if (Application.loadedLevel == 5) {
				cash.text = "800$";
				
			}
			if (Application.loadedLevel == 6) {
				cash.text = "1200$";
				
			}
			if (Application.loadedLevel == 7) {
				cash.text = "1600$";
				
			}
			if (Application.loadedLevel == 8) {
				cash.text = "1800$";
				
			}
			if (Application.loadedLevel == 9) {
				cash.text = "2000$";
				
			}
			if (Application.loadedLevel == 10) {
				cash.text = "2200$";
				
			}
			if (Application.loadedLevel == 11) {
				cash.text = "2600$";
				
			}
			if (Application.loadedLevel == 12) {
				cash.text = "2800$";
				
			}
			
			
			if (Application.loadedLevel == 13) {
				cash.text = "3000$";
				
			}
			
			
			if (Application.loadedLevel == 14) {
				cash.text = "3100$";
				
			}
			if (Application.loadedLevel == 15) {
				cash.text = "3200$";
				
			}
			
			if (Application.loadedLevel == 16) {
				cash.text = "3300$";
				
			}
			if (Application.loadedLevel == 17) {
				cash.text = "3400$";
				
			}
		
		// On Android, the back key loads scene 2.
		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android){
			Application.LoadLevel (2);
		}

		ray = cam.ScreenPointToRay (Input.mousePosition);
		if(Input.GetMouseButtonDown(0)){
			// A tap only counts if the ray from the tapped screen point hits a collider; the
			// checks below compare that collider's object with each button.
			if (Physics.Raycast (ray, out hit)){
		     if (hit.collider.gameObject == buttonPaused){
             GetComponent<GameDialogs>().Dia_Paused(true);
			isGamePaused = true;
			   Chartboost.showInterstitial(CBLocation.Default);
					 // With timeScale at 0, Time.deltaTime is also 0, so the countdown below stops
					 // even without the isGamePaused check.
					 Time.timeScale = 0;

		
			}
		if (hit.collider.gameObject == settings){
             // Brings back the three control-choice buttons hidden by the handlers below.
             StartCoroutine("buttons");
			}
		if (hit.collider.gameObject == camera){
			RCCCarChange.camerachange = false;
			}
		// Each of the three control choices sets only its own static flag and then hides all three
		// buttons, so one choice is made per settings visit.
		if (hit.collider.gameObject == carbutton){
			controllbutton = true;
			print ("carbutton");
			cartilt.SetActive(false);
			carsteer.SetActive(false);
			carbutton.SetActive(false);
		}
		if (hit.collider.gameObject == cartilt){
			controlltilt = true;
			print ("tilt");
			cartilt.SetActive(false);
			carsteer.SetActive(false);
			carbutton.SetActive(false);
		}
		if (hit.collider.gameObject == carsteer){
			controllsteer = true;
			print ("steering");
			cartilt.SetActive(false);
			carsteer.SetActive(false);
			carbutton.SetActive(false);
		}
				if (hit.collider.gameObject == fixCrane){
						fixAnim.GetComponent<Animation>().Play();
						
						hit.collider.gameObject.SetActive(false);
						// Calling fixcran sets levelCompl right away; the success dialog follows
						// two seconds later.
						StartCoroutine("fixcran");
				}
            if(hit.collider.tag == "digger"){
				diggerIcon.SetActive(false);
                pizzaboy.SetActive(true);
				controls.SetActive(true);
			    // SendMessageUpwards calls SetTar on the main camera's scripts and on those of its
			    // parents.
			    GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar");
			}
			
			if(hit.collider.tag == "SaltSpaghetti"){
				
				Debug.Log("SaltSpaghetti");
			}
		}
		}
				// The timer only counts down while it is at or above zero, so it stops soon after
				// it drops below zero.
				if (timeToCompleteLevel >= 0 && ! isGamePaused) {
						timeToCompleteLevel -= Time.deltaTime;
				}

				// isTimeOver makes the times-up dialog appear only once. For example, at -0.02 the
				// dialog opens and the game freezes.
				if (timeToCompleteLevel < 0 && ! isTimeOver) {
								GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_TimesUp ();
								isTimeOver = true;
								Time.timeScale = 0;
				}
				// The cast to int drops the fraction, so 199.7 shows as "199 / 200" and -0.02
				// shows as "0 / 200".
				timeTM.text = ((int)timeToCompleteLevel).ToString() + " / " + timeToCompleteLevels[Application.loadedLevel].ToString();
	}
	/// <summary>
	/// Reactivates the buttons one after another, 0.1 seconds apart, in game time.
	/// </summary>
	IEnumerator buttons(){
		yield return new WaitForSeconds(0.1f);
		cartilt.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		carsteer.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		carbutton.SetActive(true);}
	// The crane is fixed: the level is complete, and success shows as robotLoading's does.
	IEnumerator fixcran()
	{
		// fixcran is not an iterator, so this line runs as soon as it is called, and its caller
		// runs the enumerator that Delay returns.
		levelCompl = true;
		return Delay(2f);
	}
	IEnumerator Delay(float t)
		{
				yield return new WaitForSeconds(t);
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
		}
	
	public void robootConvertion()
	{
		// Turns the robot on and the car off, moves the robot to the car's position and rotation,
		// and hides the car's driving HUD.
		joyStick.SetActive(true);
		
		
		// A value of 1 means the robot is active, and 2 means the car is active, as set in
		// carConvertion.
		buttonEnabling = 1;
		carBtn.SetActive(true);
		robootBtn.SetActive(false);
		Car.SetActive(false);
		Roboot.SetActive(true);
		rebootcamera.GetComponent<Camera>().enabled = true;
		limocarcamera.SetActive(false);
		Roboot.transform.position = Car.transform.position;
		Roboot.transform.rotation = Car.transform.rotation;	
		
		gas.GetComponent<Image>().enabled = false;
		brake.GetComponent<Image>().enabled = false;
		handbrake.GetComponent<Image>().enabled = false;
		right.GetComponent<Image>().enabled = false;
		left.GetComponent<Image>().enabled = false;
		kkmh.SetActive(false);
		rpm.SetActive(false);
		carcontrol.SetActive(false);
	}
	public void carConvertion()
	{
		carBtn.SetActive(false);
		buttonEnabling = 2;
		robootBtn.SetActive(true);
		Roboot.SetActive(false);
		
		rebootcamera.GetComponent<Camera>().enabled = false;
		limocarcamera.SetActive(true);
		Car.SetActive(true);
		// Only when carCamCounter is 2 does the car get its camera, a physics-driven rigidbody and
		// the on-screen controls.
		if(CarLoading.carCamCounter == 2){
			carCam.SetActive(true);
			Car.GetComponent<Rigidbody>().isKinematic = false;
			controls.SetActive(true);
		}
		
		// Places the car one unit above the robot.
		Car.transform.position = new Vector3(Roboot.transform.position.x,Roboot.transform.position.y + 1,Roboot.transform.position.z );
		Car.transform.rotation = Roboot.transform.rotation;
		joyStick.SetActive(false);
		
		gas.GetComponent<Image>().enabled = true;
		brake.GetComponent<Image>().enabled = true;
		handbrake.GetComponent<Image>().enabled = true;
		right.GetComponent<Image>().enabled = true;
		left.GetComponent<Image>().enabled = true;
		kkmh.SetActive(true);
		rpm.SetActive(true);
		carcontrol.SetActive(true);
	}
	
}
