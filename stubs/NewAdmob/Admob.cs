// Stand-in for the ad plug-in: each call prints what it would show; no ad service is reached.
using UnityEngine;

namespace NewAdmob
{
	public static class Admob
	{
		public static void ShowInterstitial() { Debug.Log("[ads] interstitial shown"); }
		public static void ShowBanner() { Debug.Log("[ads] banner shown"); }
		public static void HideBanner() { Debug.Log("[ads] banner hidden"); }
	}
}
