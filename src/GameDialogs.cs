using UnityEngine;
using UnityEngine.UI;


public class GameDialogs : MonoBehaviour
{

    int cash;
    public GameObject success;
    public GameObject failed;
	public GameObject timesup;
	public GameObject gameover;

    public static bool restartcar = false;
    // paused menu
    public GameObject paused;
    public GameObject allBG;

    // list of vehicles controlls 
    public GameObject carcamera;
    public GameObject carConverButton;
    public GameObject robootConvertButton;
    public GameObject carControls;
	public GameObject joyStick1;
	public GameObject joyStick2;
	public GameObject truckControlls;
	public GameObject gearpad;
	public GameObject breakpad;
	public GameObject racepad;
	public GameObject siren;

    // This is time to complete one stage of all levels, in seconds
    private int[] timeToCompleteLevels = new int[] {0, 0, 0, 10, 160, 140, 120, 100, 120, 130, 145, 150, 165};

    public TextMesh timesuccess, timefail, tmcash;


    public GameObject btn_Paused;
    public static bool ads;


    public GameObject joystickcontrols;

    public GameObject loading;


    /// <summary>
    /// Initializetion
    /// </summary>
    void Start()
    {
		// Time.timeScale carries over between scene loads, so each level starts again at normal
		// speed.
		Time.timeScale = 1;
        GoogleMobileAdsDemoScript.RequestInterstitial();

        btn_Paused = GameObject.Find("controllers/pause");
        tmcash.text = PlayerPrefs.GetInt("myCash").ToString();
    }

    void Update()
    {
        restartcar = false;
        Debug.Log("buttonEnabling is = " + TimeController.buttonEnabling);
    }


    /// <summary>
    /// Shows an interstitial ad and hides the pause button
    /// </summary> 
    public void ShowAdd()
    {
		GoogleMobileAdsDemoScript.ShowInterstitial();
        // The Find in Start can return null, so the pause button is hidden only if it was found.
        if (btn_Paused)
        {
            btn_Paused.SetActive(false);
        }
    }


    /// <summary>
    /// at the completion of a level success, dialogue will be displayed
    /// </summary>
    public void Dia_Success()
    {
        ShowAdd();
        // Marks the game paused in TimeController before the dialog shows. Only Btn_Resume clears
        // the flag.
        TimeController.isGamePaused = true;

        success.SetActive(true);
        //for BG
        allBG.SetActive(true);
								 //Disabling Vehicle Controls
        DisableVehControls(false);

        // Stores the scene index minus one as the highest unlocked level, and only ever raises it.
        // For example, finishing scene 5 stores 4 unless LevelOpen is already 4 or more.
        if (PlayerPrefs.GetInt("LevelOpen") < Application.loadedLevel - 1)        // this is for unlokking level one by one
        {
            PlayerPrefs.SetInt("LevelOpen", Application.loadedLevel - 1);
        }
}

/// <summary>
/// at the failure  of a level  due to distance or any thing, dialogue will be displayed
/// </summary>
public void Dia_Failed()
{
    ShowAdd();
    TimeController.isGamePaused = true;

    failed.SetActive(true);
    //for BG
    allBG.SetActive(true);
    ////Disabling Vehicle Controls
    DisableVehControls(false);
}

    // This function is used at the time of pause has actived
    public void Dia_Paused(bool show)
    {
        paused.SetActive(show);
        allBG.SetActive(show);
        // The controls are the inverse of the pause menu: hidden while it shows and restored when
        // it closes.
        DisableVehControls(!show);
    }


    /// <summary>
    /// at the failure  of a level  due to life finished, dialogue will be displayed
    /// </summary>
		public void Dia_GameOver()
    {
		ShowAdd();
		TimeController.isGamePaused = true;

		gameover.SetActive(true);
        //for BG
        allBG.SetActive(true);
        ////Disabling Vehicle Controls
        DisableVehControls(false);
    }



    /// <summary>
    /// at the failure  of a level  due to time out, dialogue will be displayed
    /// </summary>
		public void Dia_TimesUp()
    {
        ShowAdd();
		TimeController.isGamePaused = true;

        timesup.SetActive(true);
        //for BG
        allBG.SetActive(true);
        ////Disabling Vehicle Controls
        DisableVehControls(false);
    }


    /// <summary>
    /// This function contains the controlls of vehicles, which vehicle controlls are needed to display for
    ///   particular level
    /// </summary>
    public void DisableVehControls(bool active)
    {
		// Scenes 4, 9 and 14 toggle the truck controls.
		if (Application.loadedLevel == 4 || Application.loadedLevel == 9 || Application.loadedLevel == 14) 
		{
			truckControlls.SetActive (active);
		}

		// In scenes 6, 11 and 16, once truckPauseCounter is 2, buttonEnabling is forced to 3. This
		// hides the car and robot buttons and both joysticks. Since 3 matches neither branch
		// below, only the truck controls follow active.
		if(Application.loadedLevel == 6 && CarLoading.truckPauseCounter == 2 ) 
		{
			TimeController.buttonEnabling = 3;
			carConverButton.SetActive (false);
			joyStick1.SetActive (false);
			joyStick2.SetActive (false);
			robootConvertButton.SetActive (false);
			truckControlls.SetActive (active);
		
		}

		if(Application.loadedLevel == 11 && CarLoading.truckPauseCounter == 2 ) 
		{
			TimeController.buttonEnabling = 3;
			carConverButton.SetActive (false);
			joyStick1.SetActive (false);
			joyStick2.SetActive (false);
			robootConvertButton.SetActive (false);
			truckControlls.SetActive (active);
		}

		if(Application.loadedLevel == 16 && CarLoading.truckPauseCounter == 2 ) 
		{
			TimeController.buttonEnabling = 3;
			carConverButton.SetActive (false);
			joyStick1.SetActive (false);
			joyStick2.SetActive (false);
			robootConvertButton.SetActive (false);
			truckControlls.SetActive (active);
		}

		// Mode 1 toggles the car-convert button plus the joystick picked by conversionCounter (1
		// or 2). Mode 2 toggles the car controls and the robot-convert button. Any other mode
		// changes nothing here.
		if (TimeController.buttonEnabling == 1) {
			
			carConverButton.SetActive (active);
			if (TimeController.conversionCounter == 1) {
			
				joyStick1.SetActive (active);
				
			}
			else if (TimeController.conversionCounter == 2) {
				
				joyStick2.SetActive (active);
				
			}

		}
		else if (TimeController.buttonEnabling == 2) {
			
			carControls.SetActive (active);
			robootConvertButton.SetActive (active);
		

		}

    }


    /// <summary>
    /// This is a main button function to load main menu
    /// </summary>
    public void Btn_Main()
    {
        // Scene 0 is the main menu.
        Application.LoadLevel(0);
    }


    /// <summary>
    /// This is a restart the game button function
    /// </summary>
    public void Btn_Restart()
    {
        // LoadLevel takes effect on the next frame, so the lines below still act on the current
        // scene.
        Application.LoadLevel(Application.loadedLevel);
        loading.SetActive (true);
        joystickcontrols.SetActive (false);

        // Update resets this to false every frame.
        restartcar = true;
    }


    /// <summary>
    /// This is a button function to play next level
    /// </summary>
    public void Btn_Next()
    {
        // The next level is taken to be the next scene in build order.
        Application.LoadLevel(Application.loadedLevel + 1);
    }


    /// <summary>
    /// This is a resume button from the pause menu to resume the game again from pause
    /// </summary>
    public void Btn_Resume()
    {
        Dia_Paused(false);
        TimeController.isGamePaused = false;
        Time.timeScale = 1;
    }
}
