// Stand-in for the ad mediation helper (AdMediator).
public static class AdMediator
{
	public static void showInterstitial()
	{
		ServiceLog.Record("AdMediator: interstitial shown");
	}
}
