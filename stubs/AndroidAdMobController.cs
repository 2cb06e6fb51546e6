// Stand-in for the AdMob plugin's controller (AndroidAdMobController).
using UnityEngine;

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	public bool IsInited { get; private set; }
	public string InterstisialUnitId { get; private set; }
	public string BannersUunitId { get; private set; }

	public AndroidAdMobController()
	{
		InterstisialUnitId = string.Empty;
		BannersUunitId = string.Empty;
	}

	// One unit id for both banners and interstitials until either is set on its own.
	public void Init(string unitId)
	{
		IsInited = true;
		InterstisialUnitId = unitId;
		BannersUunitId = unitId;
		ServiceLog.Record("AdMob: init with unit " + unitId);
	}

	public void SetInterstisialsUnitID(string unitId)
	{
		InterstisialUnitId = unitId;
		ServiceLog.Record("AdMob: interstitial unit set to " + unitId);
	}

	public void SetBannersUnitID(string unitId)
	{
		BannersUunitId = unitId;
		ServiceLog.Record("AdMob: banner unit set to " + unitId);
	}

	/// <summary>
	/// Only logs here, while the plugin's call loads and shows a full-screen ad.
	/// </summary>
	public void StartInterstitialAd()
	{
		ServiceLog.Record("AdMob: interstitial started");
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		ServiceLog.Record("AdMob: banner made (" + anchor + ", " + size + ")");
		return new GoogleMobileAdBanner(anchor, size);
	}
}
