/*
 * Types a per-level mission message into a TextMesh one character per step, with a sound on each
 * step, then hides the label after a delay. Start picks the text by scene index and calls the
 * timed StartMissionMessage, which resets the shared state and launches a chain of coroutines:
 * each link waits, appends a character through missionOne and starts the next link. When the
 * characters run out, missionOne sets isMissionTyping, which ends the chain, and schedules
 * DeActiveUIlable. The parameterless overload does the same for mission2.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class Missions : MonoBehaviour {
	
	public AudioClip clip;
	/// <summary>
	/// Index of the next character to append. Both typing routines share it, and each
	/// StartMissionMessage overload resets it.
	/// </summary>
	private int charIndex;
	
	public TextMesh missionTextMesh;
	
	public AudioSource audioSource;
	public bool isMissionTyping;
	string mission1 = string.Empty;
	string mission2 = "Criminal is Breaking Out his Gang Members";
	// Use this for initialization
	void Start () {
		// Scenes 3, 8 and 13 get the transport text, 4, 9 and 14 the parking text, 6, 11 and 16
		// the combined text, and 5, 7, 10, 12, 15 and 17 the unloading text; any other scene
		// leaves mission1 empty and shows nothing.
		if(Application.loadedLevel == 3)
		{
			mission1 =  "Our mission is to Transport Aliens to the \nTruck.";
			StartMissionMessage (0.1f,mission1);
		}
		else if(Application.loadedLevel == 4)
		{
			mission1 = "Our mission is to park Trcuk to the Destination.";
			StartMissionMessage (0.1f,mission1);
		}
		else if(Application.loadedLevel == 5)
		{
			mission1 = "Our mission is to Unload Aliens from the \nTruck.";
			StartMissionMessage (0.1f,mission1);
		}
		else if(Application.loadedLevel == 6)
		{
			mission1 = "Our mission is to Transport Aliens and park \nTruck to the Destination.";
			StartMissionMessage (0.1f,mission1);
		}else if(Application.loadedLevel == 7)
		{
			mission1 = "Our mission is to Unload Aliens from the \nTruck.";
			StartMissionMessage (0.1f,mission1);
		}
		else if(Application.loadedLevel == 8)
		{
			mission1 = "Our mission is to Transport Aliens to the \nTruck.";
			StartMissionMessage (0.1f,mission1);
		}
		else if(Application.loadedLevel == 9)
		{
			mission1 = "Our mission is to park Trcuk to the Destination.";
			StartMissionMessage (0.1f,mission1);
		}
		else if(Application.loadedLevel == 10)
		{
			mission1 = "Our mission is to Unload Aliens from the \nTruck.";
			StartMissionMessage (0.1f,mission1);
		}
		else if(Application.loadedLevel == 11)
		{
			mission1 = "Our mission is to Transport Aliens and park \nTruck to the Destination.";
			StartMissionMessage (0.1f,mission1);
		}
		else if(Application.loadedLevel == 12)
		{
			mission1 = "Our mission is to Unload Aliens from the \nTruck.";
			StartMissionMessage (0.1f,mission1);
		}
		else if(Application.loadedLevel == 13)
		{
			mission1 = "Our mission is to Transport Aliens to the \nTruck.";
			StartMissionMessage (0.1f,mission1);
		}
		else if(Application.loadedLevel == 14)
		{
			mission1 = "Our mission is to park Truck to the Destination.";
			StartMissionMessage (0.1f,mission1);
		}
		else if(Application.loadedLevel == 15)
		{
			mission1 = "Our mission is to Unload Aliens from the \nTruck.";
			StartMissionMessage (0.1f,mission1);
		}
		else if(Application.loadedLevel == 16)
		{
			mission1 = "Our mission is to Transport Aliens and park \nTruck to the Destination.";
			StartMissionMessage (0.1f,mission1);
		}
		else if(Application.loadedLevel == 17)
		{
			mission1 = "Our mission is to Unload Aliens from the \nTruck.";
			StartMissionMessage (0.1f,mission1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartMissionMessage(float showtime,string str)
	{
		// Ends any typing chain still running, so it cannot append characters into the message
		// started here.
		StopAllCoroutines ();
		missionTextMesh.gameObject.SetActive (true);
		// A new message starts from an empty label, and a pending hide of the last one is dropped.
		CancelInvoke ();
		missionTextMesh.text = string.Empty;
		charIndex = 0;
		// If this stayed true from a finished message, the new chain would end before typing its
		// first character.
		isMissionTyping = false;
		StartCoroutine (MissionCorutine (showtime,str));
	}
	public void StartMissionMessage(){
		missionTextMesh.gameObject.SetActive(true);
		CancelInvoke ();
		missionTextMesh.text = string.Empty;
		charIndex = 0;
		isMissionTyping = false;
		// Types at a fixed 0.1 s per character; unlike the timed overload, running coroutines are
		// not stopped first.
		StartCoroutine (MissionCorutine2 (mission2));
	}
	IEnumerator MissionCorutine(float t,string str)
	{
		if (isMissionTyping == false) {
			yield return new WaitForSeconds (t);
			audioSource.GetComponent<AudioSource> ().PlayOneShot (clip);
			missionOne (str);
			// For the 48-character parking text at 0.1 s, 48 links have typed it all by 4.8 s, a
			// 49th link at 4.9 s finds no characters left and finishes, and the label hides about
			// 2 s later.
			StartCoroutine (MissionCorutine (t,str));
		}
	}

	IEnumerator MissionCorutine2(string str)
	{
		if (isMissionTyping == false) {
			yield return new WaitForSeconds (0.1f);
			audioSource.GetComponent<AudioSource> ().PlayOneShot (clip);
			missionTwo (str);
			StartCoroutine (MissionCorutine2 (str));
		}
	}
	public void missionOne(string st)
	{
		if (charIndex < st.Length) {
			
			// Characters are taken from the mission1 field; st only sets how many are typed.
			missionTextMesh.text = missionTextMesh.text + mission1 [charIndex];
			charIndex++;
		} else {
			isMissionTyping = true;
			Invoke("DeActiveUIlable",2);
		}
	}
	/// <summary>
	/// Mirrors missionOne, but reads mission2 and keeps the finished text for 5 s instead of 2.
	/// </summary>
	public void missionTwo(string st)
	{
		if (charIndex < st.Length) {
			
			missionTextMesh.text = missionTextMesh.text + mission2 [charIndex];
			charIndex++;
		} else {
			isMissionTyping = true;
			Invoke("DeActiveUIlable",5);
		}
	}
	void DeActiveUIlable(){
		// Hides the label and readies it for the next message.
		missionTextMesh.gameObject.SetActive (false);
		missionTextMesh.text = string.Empty;
		charIndex = 0;
	}
}
