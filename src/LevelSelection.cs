/*
 * Drives the level-select menu: Awake clamps the saved LevelOpen progress, Update unlocks that
 * many level buttons each frame and handles the Android back key and click sound, and button loads
 * the chosen scene by name while keeping its number in the static lnumber.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{

    public bool check;
    public GameObject backBtn, loading;
    public GameObject left, rite;

    public GameObject secpart1, secpart2;
    public GameObject lev;
    RaycastHit hit;
    public GameObject button01;
    public GameObject[] levels;
    GameObject lockicon;

    public int levelOpen;

    public static int lnumber;
    public AudioClip bsound;


    private AndroidJavaClass exitClass;
    private AndroidJavaObject exitClassObject;



    // Use this for initialization

    void Awake()
    {
        // A missing key reads as 0, so progress starts with one level open; a stored 16 is lowered
        // to 15, which caps how many buttons the Update loop unlocks.
        if (PlayerPrefs.GetInt("LevelOpen") == 0)
        {
            PlayerPrefs.SetInt("LevelOpen", 1);

        }

        if (PlayerPrefs.GetInt("LevelOpen") == 16)
        {
            PlayerPrefs.SetInt("LevelOpen", 15);

        }
        levelOpen = PlayerPrefs.GetInt("LevelOpen");
    }

    void Start()
    {
        lnumber = 0;
    if (Application.platform == RuntimePlatform.Android) 
    {
      exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
      exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
      exitClassObject.Call("CreateExitDialog");
    
    }
}


	// Update is calded by frame 
    void Update()
    {

		if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{
			Application.LoadLevel (Application.loadedLevel - 2);
		}

        // Runs every frame. For levelOpen 3, buttons 0 to 2 are enabled and each one's first child
        // is hidden, so levels needs at least levelOpen entries.
        for (int i = 0; i < levelOpen; i++)
        {

            levels[i].GetComponent<Button>().enabled = true;
            lockicon = levels[i].transform.GetChild(0).gameObject;
            lockicon.SetActive(false);

        }


        check = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
        if (check && Input.GetMouseButtonDown(0))
        {
            GetComponent<AudioSource>().PlayOneShot(bsound);
        }

    }

	// This is button function which loads the chosen level
	// This function is invoked by clicking of level in level selection menu.
    public void button(int lnum)
    {

        lnumber = lnum;
        loading.SetActive(true);
        // The scene name is built from the number, so button(5) loads "level5"; lnumber keeps 5
        // until Start sets it back to 0.
        Application.LoadLevelAsync("level" + lnumber);

    }

	// this is back button function which loads the main menu
    public void backbuttton()
    {
        Application.LoadLevel(0);
    }
}
