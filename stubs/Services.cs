// Stand-ins for the ad networks (Chartboost, AdColony, Google Mobile Ads), the device's local
// notifications and sharing, and the analytics service, none of which is here. Each keeps what it
// was asked so that a run can see it. An ad network holds a video unless hasVideo is cleared.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation GameOver = new CBLocation();
	}

	public enum CBImpressionError
	{
		NoAdFound
	}

	public static class Chartboost
	{
		public static bool hasVideo = true;
		public static int videosShown;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		static int loading;
		static bool cached;

		public static void cacheRewardedVideo(CBLocation location)
		{
			loading = 2;
		}

		/// <summary>
		/// The network answers a cache request at the second poll after it, a frame after the call.
		/// </summary>
		public static bool hasRewardedVideo(CBLocation location)
		{
			if (loading > 0 && --loading == 0)
			{
				cached = hasVideo;
				if (!hasVideo && didFailToLoadRewardedVideo != null)
					didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
			}
			return cached;
		}

		public static void showRewardedVideo(CBLocation location)
		{
			cached = false;
			videosShown++;
			if (didCompleteRewardedVideo != null)
				didCompleteRewardedVideo(location, 1);
		}
	}
}

public static class AdColony
{
	public static bool hasVideo = true;
	public static int videosShown, offers;
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;

	public static void Configure(string appVersion, string appId, string[] zoneIds)
	{
	}

	public static bool IsV4VCAvailable(string zoneId)
	{
		return hasVideo;
	}

	public static void ShowV4VC(bool postPopup, string zoneId)
	{
		videosShown++;
		OnVideoFinished(true);
		OnV4VCResult(true, "reward", 1);
	}

	/// <summary>
	/// The player is offered the video first; here the offer is always taken.
	/// </summary>
	public static void OfferV4VC(bool postPopup, string zoneId)
	{
		offers++;
		ShowV4VC(postPopup, zoneId);
	}
}

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Bottom
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public bool loaded, shown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request) { loaded = true; }
		public void Show() { shown = true; }
		public void Hide() { shown = false; }
	}
}

public static class LocalNotification
{
	public enum NotificationExecuteMode
	{
		Inexact
	}

	/// <summary>
	/// Pending notifications by id.
	/// </summary>
	public static Dictionary<int, string> pending = new Dictionary<int, string>();

	public static void CancelNotification(int id)
	{
		pending.Remove(id);
	}

	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
	{
		pending[id] = delay + " " + title + ": " + message;
	}
}

public static class SocialNetworks
{
	public static List<string> shared = new List<string>();

	public static void ShareURL(string title, string url)
	{
		Debug.Log("Share " + title + " " + url);
		shared.Add(title + " " + url);
	}
}

namespace GameAnalyticsSDK
{
	public class GA_Progression
	{
		public enum GAProgressionStatus
		{
			GAProgressionStatusComplete
		}
	}

	public static class GameAnalytics
	{
		public static List<string> events = new List<string>();

		public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus, string progression01)
		{
			Debug.Log("Analytics " + progressionStatus + " " + progression01);
			events.Add(progressionStatus + ":" + progression01);
		}
	}
}
