// Stand-in for the AdMob plugin's banner (GoogleMobileAdBanner).
using UnityEngine;

public class GoogleMobileAdBanner
{
	public TextAnchor Anchor { get; private set; }
	public GADBannerSize Size { get; private set; }

	// Loaded as soon as it is made; not on screen until shown.
	public bool IsLoaded { get { return true; } }
	public bool IsOnScreen { get; private set; }
	public bool ShowOnLoad { get; set; }

	public GoogleMobileAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		Anchor = anchor;
		Size = size;
		ShowOnLoad = true;
	}

	public void Show()
	{
		IsOnScreen = true;
		ServiceLog.Record("AdMob: banner shown");
	}

	public void Hide()
	{
		IsOnScreen = false;
		ServiceLog.Record("AdMob: banner hidden");
	}
}
