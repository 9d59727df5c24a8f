using UnityEngine;

/// <summary>
/// Sits on the loaded truck: parking it at the truckDes marker ends the level in success, once.
/// </summary>
public class Level2 : MonoBehaviour {

	bool parked;

	void OnTriggerEnter (Collider other)
	{
		// Trigger messages reach disabled scripts too, so it acts only while enabled.
		if (enabled && !parked && other.name == "truckDes")
		{
			parked = true;
			GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
		}
	}
}
