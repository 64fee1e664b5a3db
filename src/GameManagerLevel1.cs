/*
 * Runs a level: it counts kills toward a target, shows the score, opens the complete or fail
 * panels, unlocks the next level, and offers a continue after a rewarded video. The static
 * instance set in Start lets health and trigger scripts report kills, deaths and mission ends. The
 * continue flow subscribes to the ad library's callbacks, shows a loading window and polls until a
 * video is cached; completing it restores player hit points and shows the continue button, and
 * OnDisable drops the subscriptions. It also stores an axis inversion choice in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ChartboostSDK;
using System;

public class GameManagerLevel1 : GameManager 
{
	public int targetLevelStats;
	public int statsAchieved;
	public int nextLevelToUnlock;

	public Text score;
	public GameObject player;
	public GameObject loadingAdWindow;
	public GameObject continueButton;

	public DateTime dateTime;

    public GameObject[] animationToBeHide;
    public GameObject[] animationToBeShown;
    public bool hasAnimation = false;

    public float animationTime;
    public float invertAxis;
	public static GameManagerLevel1 instance;

	void Start()
	{

		// A stored 0 means nothing was saved and maps to 1; otherwise the saved 1 or -1 is used.
		if(PlayerPrefs.GetInt("axis")==0)
		{
			invertAxis = 1;
		}
		else
		{
			invertAxis=PlayerPrefs.GetInt("axis");
		}
		// Entering the level resumes time and audio, which also hides the banner.
		UITimeScale(1);
		instance = this;
		statsAchieved = 0;
	}

	void Update()  
	{
		// The score label is rewritten every frame while one is assigned.
		if(score)
		{
				UITextSetter();
		}
	}
void OnDisable()
	{
		// Removing the handlers keeps the static ad events from calling into a disabled manager.
		Chartboost.didCompleteRewardedVideo -= VideoWatchedCompletely;
		Chartboost.didFailToLoadRewardedVideo -= FailedToLoad;
	}
	public   void UIToggleInvertAxis(bool bl)
	{
		if (bl) {
			// Only 1 or -1 is ever saved, so a stored 0 always means unset.
			PlayerPrefs.SetInt ("axis", 1);
      		PlayerPrefs.Save();
			invertAxis=PlayerPrefs.GetInt("axis");
		} else {
			PlayerPrefs.SetInt ("axis", -1);
			PlayerPrefs.Save ();
			invertAxis=PlayerPrefs.GetInt("axis");
		}
	}
	public override void UIinGameMenu(int index)
	{
		base.UIinGameMenu(index);
	}
	public override void UIPauseMenu(int index)
	{

		base.UIPauseMenu(index);
	}
	public override void UILevelCompleteMenu(int index)
	{
		
		base.UILevelCompleteMenu(index);

		// Passes the build index after the loaded one, so finishing index 2 unlocks 3.
		ProgressManager.UnLockLevel(Application.loadedLevel+1);

		LevelEndAnimation();
	}
	public override void UILevelFailMenu(int index)
	{
		base.UILevelFailMenu(index);
	}
	public override void UILoadLevel(int levelNumber)
	{
		base.UILoadLevel(levelNumber);
	}
	public void UITextSetter()
	{
        if (Application.loadedLevelName == "1")
            score.text = statsAchieved.ToString() + "/" + (targetLevelStats+5).ToString();
        else
            score.text = statsAchieved.ToString() + "/" + (targetLevelStats).ToString();
	}

	public void UITimeScale(float t)
	{
		TimeScaleSetter(t);
	}
	public void UIContinue()
	{

		StartCoroutine(ShowVideoAd());
	}

	public void UIScreenShot()
	{
		dateTime = System.DateTime.Now;
		
		// The file is named by seconds since startup, such as 12.5.png.
		Application.CaptureScreenshot(Time.time.ToString()+".png");
	}
	public override void UILoadLevel(int levelNumber, float time)
	{
		base.UILoadLevel (levelNumber, time);
	}
	IEnumerator ShowVideoAd()
	{
		// Removing first keeps one subscription of each however often Continue is pressed.
		Chartboost.didFailToLoadRewardedVideo -= FailedToLoad;
		Chartboost.didFailToLoadRewardedVideo += FailedToLoad;
		// The fail handler is attached before caching is requested, so a failure reported during
		// the request still closes the window.
		Chartboost.cacheRewardedVideo(CBLocation.GameOver);
		Chartboost.didCompleteRewardedVideo -= VideoWatchedCompletely;
		Chartboost.didCompleteRewardedVideo += VideoWatchedCompletely;
		loadingAdWindow.SetActive(true);
		// Polls every frame until the GameOver rewarded video is cached, then shows it. A hidden
		// window means the load failed or a video was watched, so polling stops.
		while (!Chartboost.hasRewardedVideo(CBLocation.GameOver))
		{
			if (!loadingAdWindow.activeSelf)
				yield break;
			yield return new WaitForSeconds(0);
		}
		
		Chartboost.showRewardedVideo(CBLocation.GameOver);
	}
	void FailedToLoad(CBLocation arg1, CBImpressionError arg2)
	{
		// Hiding the window also ends the polling loop in ShowVideoAd.
		loadingAdWindow.SetActive(false);
	}
	void VideoWatchedCompletely (CBLocation arg1, int arg2)
	{

		// Hit points are set directly rather than through InputDamage, so no fail check runs; the
		// health bar shows 90 on its next update.
		player.GetComponent<HealthAndStats>().hitPoints = 90;

		continueButton.SetActive(true);

		// With the window hidden, any leftover polling stops.
		loadingAdWindow.SetActive(false);
	}
	public void UtilStatsSetter(int increment)
	{
		statsAchieved += increment;

		// Reaching or passing the target opens complete menu 3, once. With a target of 10, the tenth
		// kill ends the level.
		if(statsAchieved >=targetLevelStats && statsAchieved-increment <targetLevelStats)
		{
			UILevelCompleteMenu(3);
		}
	} 

	public void PlayerDestroyedGO()
	{
		// Only deactivates the player; hit points stay as they are until PlayerRespawn or a
		// continue.
		player.SetActive(false);
	}
	public void PlayerRespawn()
	{
		player.SetActive(true);
	}

    //SETS THE LEVEL END ANIMATION
    public void LevelEndAnimation() 
    {
        // Without an animation the complete menu stays up and no level loads.
        if (hasAnimation == false)
            return;
        // Scene 0 loads after animationTime seconds of scaled time, so a time scale of 0 would
        // hold it back.
        UILoadLevel(0, animationTime);
        //SET ANIMATION SET INACTIVE
        SelectMenuWithIndex(animationToBeHide,-1,false);
        //SET ANIMATION SET ACTIVE
        SelectMenuWithIndex(animationToBeShown,-1,true);
    }
}
