/*
 * Removes lock overlays from level buttons based on saved PlayerPrefs. Each frame it checks either
 * the stored unlocked level index or the paid flag. The static UnLockLevel raises the stored index
 * and reports completion to GameAnalytics.
 */
using UnityEngine;

public class ProgressManager : MonoBehaviour {

    public int myLevelIndex;

    public enum Type
    {
        Progress,
        Paid
    }

    /// <summary>
    /// Chooses which saved value Update checks each frame.
    /// </summary>
    public Type myType;

    Vector3 gg;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (myType == Type.Progress)
        {
            CheckProgress();
        }
        else
        {
            CheckPaid();
        }

    }

    void CheckProgress()
    {
        // If no key is saved, GetInt returns 0, so objects with myLevelIndex 0 are destroyed
        // immediately.
        if (myLevelIndex <= PlayerPrefs.GetInt("LevelIndex"))
        {
            Destroy(gameObject);
        }
    }

    void CheckPaid()
    {
        if (PlayerPrefs.GetInt("IsPaid") == (int)100) { Destroy(gameObject); }
    }

    public static void UnLockLevel(int index)
    {

        var levelNo = PlayerPrefs.GetInt("LevelIndex");
        // The stored index only ever rises, so replaying an earlier level keeps later levels
        // unlocked.
        if (levelNo <= index)
        {
            PlayerPrefs.SetInt("LevelIndex", index);
            PlayerPrefs.Save();
        }
        // Any analytics failure is swallowed so that unlocking is never interrupted.
        try {
            GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, index.ToString());
        } catch { }
    }
}
