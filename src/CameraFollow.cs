using UnityEngine;

/// <summary>
/// Keeps the main camera at its offset from the player, looking at it.
/// </summary>
public class CameraFollow : MonoBehaviour {

	public Transform target;
	public Vector3 offset = new Vector3 (0, 3, -6);

	void Update ()
	{
		transform.position = target.position + offset;
		transform.LookAt (target);
	}

	// Sent when another player object comes into play: follows the active one tagged Player.
	void SetTar ()
	{
		target = GameObject.FindWithTag("Player").transform;
	}
}
