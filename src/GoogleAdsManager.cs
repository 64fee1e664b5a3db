using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAdsManager : MonoBehaviour
{
	public string adUnitId;
	/// <summary>
	/// Made once per run in Awake, before any Start, so GameManager.TimeScaleSetter finds it.
	/// </summary>
	public static BannerView bannerView;

	void Awake()
	{
		if (bannerView != null)
			return;
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}
}
