// Stand-in for the Chartboost SDK (a plain stand-in for the ad service): caching keeps one
// placeholder per kind; showing says so on standard output and uses it up.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		static bool interstitial;
		static bool moreApps;

		static Chartboost()
		{
			Host.Resetting += () => interstitial = moreApps = false;
		}

		public static void cacheInterstitial(CBLocation location)
		{
			interstitial = true;
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return interstitial;
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!interstitial)
				return;
			interstitial = false;
			Host.Write("[chartboost] interstitial shown");
		}

		public static void cacheMoreApps(CBLocation location)
		{
			moreApps = true;
		}

		public static bool hasMoreApps(CBLocation location)
		{
			return moreApps;
		}

		public static void showMoreApps(CBLocation location)
		{
			if (!moreApps)
				return;
			moreApps = false;
			Host.Write("[chartboost] more apps shown");
		}
	}
}
