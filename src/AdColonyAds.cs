using ChartboostSDK;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AdColonyAds : MonoBehaviour
{
    public string AppID;
    public string zoneID;
    /// <summary>
    /// Static, so the count carries over between instances and scene loads within one run, but
    /// starts again at zero each time the app starts.
    /// </summary>
    static int startCount = 0;

    void Start() // Use this for initialization 
    {
        // The count goes up before the ads-free check, so the turns keep alternating even for
        // players who bought ad removal.
        startCount++;
        if (PlayerPrefs.GetInt("isAdsFree") == 100)
        {
            return;
        }
        Initialize();
        // Only every second Start plays an ad: the 2nd, 4th and so on.
        if(startCount%2 ==0)
            PlayV4VCAd(zoneID, false, false);
    }

    void OnDisable()
    {
        Chartboost.didCompleteRewardedVideo -= VideoWatchedCompletely;
        Chartboost.didFailToLoadRewardedVideo -= FailedToLoad;
    }

    public void Initialize()
    {
        //Listen for V4VC responses.
        AdColony.OnVideoFinished = OnVideoFinished;
        AdColony.OnV4VCResult = OnV4VCResult;
        AdColony.Configure(
                "version:1.0,store:google", // Arbitrary app version and the store you are distributing your release to.
                AppID,                  // Ad Colony App ID.
                new string[] { zoneID });  // Array of all used Zone ID's.
    }


    public void PlayV4VCAd(string zoneID, bool prePopup, bool postPopup)
    {
        if (AdColony.IsV4VCAvailable(zoneID))
        {
            Debug.LogError("Play AdColony V4VC Ad");
            if (prePopup)
            {
                //prePopup will be shown and add will be provided on clicking ok
                AdColony.OfferV4VC(postPopup, zoneID);

            }
            else
            {
                //In startup add will be directly provided without showing pre popup
                AdColony.ShowV4VC(postPopup, zoneID);
            }

        }
        else
        {
            Debug.LogError("V4VC Ad Not Available");
            //Show Chartboost rewarded video when V4VC ads are not available
            StartCoroutine(ShowVideoAd());
        }
    }

    void OnVideoFinished(bool ad_was_shown)
    {
        Debug.LogError("On Video Finished");
    }

    void OnV4VCResult(bool success, string name, int amount)
    {
        if (success)
        {
            Debug.LogError("V4VC SUCCESS: name = " + name + ", amount = " + amount);
        }
        else
        {
            Debug.LogWarning("V4VC FAILED!");
        }
    }

    IEnumerator ShowVideoAd()
    {
        // Removing first keeps one subscription of each, which OnDisable removes.
        Chartboost.didFailToLoadRewardedVideo -= FailedToLoad;
        Chartboost.didFailToLoadRewardedVideo += FailedToLoad;
        Chartboost.cacheRewardedVideo(CBLocation.GameOver);
        Chartboost.didCompleteRewardedVideo -= VideoWatchedCompletely;
        Chartboost.didCompleteRewardedVideo += VideoWatchedCompletely;

        // Polls about once per frame until Chartboost reports a cached video for this location.
        while (!Chartboost.hasRewardedVideo(CBLocation.GameOver))
        {
            yield return new WaitForSeconds(0f);
        }
        Chartboost.showRewardedVideo(CBLocation.GameOver);
    }

    void FailedToLoad(CBLocation arg1, CBImpressionError arg2)
    {
        // Stops the polling in ShowVideoAd, so no video shows later.
        StopAllCoroutines();
    }

    void VideoWatchedCompletely(CBLocation arg1, int arg2)
    {
    }
}
