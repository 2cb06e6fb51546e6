// Stand-in for the AdMob plugin's banner sizes (GADBannerSize).
public enum GADBannerSize
{
	BANNER,
	SMART_BANNER,
}
