// Stand-in for the Chartboost SDK's interstitial calls (ChartboostSDK.Chartboost).
using System.Collections.Generic;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		// Locations with a cached interstitial; showing one uses it up.
		private static readonly HashSet<string> cached = new HashSet<string>();

		public static void cacheInterstitial(CBLocation location)
		{
			if (cached.Add(location.ToString())) ServiceLog.Record("Chartboost: interstitial cached at " + location);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return cached.Contains(location.ToString());
		}

		public static void showInterstitial(CBLocation location)
		{
			cached.Remove(location.ToString());
			ServiceLog.Record("Chartboost: interstitial shown at " + location);
		}
	}
}
