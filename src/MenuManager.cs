/*
 * Main menu controller: it inherits panel switching and level loading from GameManager, replaces
 * the local notification with id 1 on start, and opens share and store pages.
 */
using UnityEngine;

public class MenuManager : GameManager
{
	void Start () 
	{
		LocalNotification.CancelNotification(1);
		// Cancelling id 1 first leaves a single scheduled reminder however often the menu opens.
		LocalNotification.SendNotification(1, 259200L ,"Space Civil Wars","Lets Destroy some Feeka's", new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);
	}

	void Update ()
	{
	}

	public override void UILoadLevel(int levelNumber)
	{
		base.UILoadLevel(levelNumber);
	}
	
	public void UIShare()
	{
		SocialNetworks.ShareURL("Space Civil Wars", "https://play.google.com/store/apps/details?id=com.ixlador.space.shooter.action");
    }

	public void UIMoreApps()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=IxlaDor");
    }
}
