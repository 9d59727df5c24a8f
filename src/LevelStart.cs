/*
 * Gates the start of a level. MD is shown at Start, and a click whose raycast from cam hits the
 * LSB object hides it, shows Loading and starts the levelStart coroutine. After a short wait, that
 * coroutine swaps Loading for the time and cash displays and enables the pause collider and
 * TimeController.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelStart : MonoBehaviour
{

    public GameObject MD, LSB, Loading;

    public GameObject pizzaWalkChar;

	public GameObject checklist;
	public GameObject cartiltcontroll;
	public GameObject timegame;
	public GameObject cash;
	public GameObject carcanvas;
	public GameObject gas;
	public GameObject brake;
	public GameObject handbrake;
	public GameObject kkmh;
	public GameObject rpm;
	public GameObject right;
	public GameObject left;
	public GameObject carcontrol;
	public GameObject joystick;
   


    public Camera cam;
    RaycastHit hit;
    Ray ray;
    // Use this for initialization
    void Start()
    {
        MD.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

        ray = cam.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit))
        {

            if (hit.collider.gameObject == LSB)
            {


                MD.SetActive(false);
                Loading.SetActive(true);
                StartCoroutine("levelStart");
                


            }
        }
    }
    /// <summary>
    /// The wait is 0.1 seconds of scaled time, and the step relies on objects tagged pause and
    /// MainCamera carrying a BoxCollider and a TimeController.
    /// </summary>
    IEnumerator levelStart()
    {
        yield return new WaitForSeconds(0.1f);
        Loading.SetActive(false);
        timegame.SetActive(true);
        cash.SetActive(true);
        GameObject.FindWithTag("pause").GetComponent<BoxCollider>().enabled = true;
        GameObject.FindWithTag("MainCamera").GetComponent<TimeController>().enabled = true;
    }
}
