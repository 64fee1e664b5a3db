/*
 * Turns the camera every frame to face the player's position.
 */
using UnityEngine;

public class MenuCameraScript : MonoBehaviour
{
	public Transform player;
	void Start () 
	{
	}
	void Update ()
	{
		transform.LookAt(player.position);
	}
}
