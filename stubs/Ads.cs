// Stand-ins for the ad SDKs: each call prints one line that says what the ad service was asked,
// and does nothing else. No ad is served here.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ();

		public override string ToString ()
		{
			return "Default";
		}
	}

	public static class Chartboost
	{
		public static void cacheInterstitial (CBLocation location)
		{
			Debug.Log ("(ad) Chartboost: cache an interstitial at " + location);
		}

		public static void showInterstitial (CBLocation location)
		{
			Debug.Log ("(ad) Chartboost: show an interstitial at " + location);
		}
	}
}

public class GoogleMobileAdsDemoScript
{
	public static void RequestInterstitial ()
	{
		Debug.Log ("(ad) Google Mobile Ads: request an interstitial");
	}

	public static void ShowInterstitial ()
	{
		Debug.Log ("(ad) Google Mobile Ads: show an interstitial");
	}
}
