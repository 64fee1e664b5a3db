/*
 * A trigger zone that completes the level when an object whose name contains Spaceship enters,
 * deactivates ones named with sample ship, and destroys anything else.
 */
using UnityEngine;

public class LevelMissionManager : MonoBehaviour
{
	public string fucntionName;
	void Start () 
	{
	}
	

	void Update () 
	{
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.name.Contains("Spaceship"))
		{
			GameManagerLevel1.instance.UILevelCompleteMenu(3);
		}
		else if(col.name.Contains("sample ship"))
		{
			col.gameObject.SetActive(false);
		}
		else
		{
			Destroy(col.gameObject);
		}
	}
}
