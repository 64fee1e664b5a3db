/*
 * Base for menu controllers: it shows one menu panel at a time, ties pause state to Time.timeScale
 * and AudioListener.volume, and loads levels at once or after a delay. Each menu method pairs a
 * panel switch with a time scale, so pause and fail freeze the game and the in-game menu resumes
 * it.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
	public GameObject[] menus;
	protected void TimeScaleSetter(float scale)
	{
		try
		{
		// The banner shows for scales from -1 up to below 0.5, such as pause's 0, and hides
		// otherwise; ad errors are only logged, so the time scale is still applied.
		if(scale >= -1f && scale <0.5f)
			GoogleAdsManager.bannerView.Show();
		else
			GoogleAdsManager.bannerView.Hide();

		}
		catch(System.Exception e)
		{
			Debug.Log(e.ToString());
		}

		// One value drives both, so 0 mutes audio as it freezes time and 1 restores both.
		AudioListener.volume = scale;
		Time.timeScale = scale;
	}
	public static void SelectMenuWithIndex(GameObject[] menuArray,int index)
	{
		// Only the entry at index ends up active; an index outside the array deactivates every
		// entry.
		for(int i=0;i<menuArray.Length;i++)
		{
			if(i==index)
			{
				menuArray[i].SetActive(true);
			}
			else
			{
				menuArray[i].SetActive(false);
			}
		}
	}
	public static void SelectMenuWithIndex(GameObject[] menuArray,int index,bool stateToSet)
	{
		// Both branches set stateToSet, so every entry gets the same state whatever index is
		// passed.
		for(int i=0;i<menuArray.Length;i++)
		{
			if(i==index)
			{
				menuArray[i].SetActive(stateToSet);
			}
			else
			{
				menuArray[i].SetActive(stateToSet);
			}
		}
	}
	public virtual void UIPauseMenu(int index)
	{
		SelectMenuWithIndex(menus,index);
		TimeScaleSetter(0);
	}
	public virtual void UILevelCompleteMenu(int index)
	{
		SelectMenuWithIndex(menus,index);
	}
	public virtual void UILevelFailMenu(int index)
	{
		SelectMenuWithIndex(menus,index);
		TimeScaleSetter(0);
	}
	public virtual void UIinGameMenu(int index)
	{
		SelectMenuWithIndex(menus,index);
		TimeScaleSetter(1);
	}

	public virtual void UILoadLevel(int levelNumber)
	{
		// Any negative number reloads the current scene.
		if(levelNumber<0)
		{
			Application.LoadLevel(Application.loadedLevel);
			return;
		}

			Application.LoadLevel(levelNumber);
			StartCoroutine(Load());

	}
	public virtual void UILoadLevel(int levelNumber,float time)
	{
		StartCoroutine (UILoadLevelAfterTime (levelNumber, time));
	}
	IEnumerator UILoadLevelAfterTime(int levelNumber,float time)
	{
		yield return new WaitForSeconds (time);
		// If loading by number throws, the scene named MainMenu loads instead.
		try 
		{
			Application.LoadLevel (levelNumber);
			StartCoroutine (Load ());
		}
		catch
		{
			Application.LoadLevel("MainMenu");
			StartCoroutine (Load ());
		}

	}
	IEnumerator Load()
	{
		
		Handheld.SetActivityIndicatorStyle( AndroidActivityIndicatorStyle.Large );
		Handheld.StartActivityIndicator();
		
		yield return new WaitForSeconds(0);
	}
	
}
