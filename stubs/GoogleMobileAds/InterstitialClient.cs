// Stand-in for the Google Mobile Ads plugin's Android InterstitialClient:
// the ad loads at once, shows by printing, and closes a moment later.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Android
{
	public class InterstitialClient
	{
		bool loaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public void CreateInterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// Showing uses up the load; the ad closes on a later frame.
		public void ShowInterstitial()
		{
			if (!loaded) return;
			loaded = false;
			Debug.Log("Ad: interstitial shown");
			AdEnding.After(() =>
			{
				Debug.Log("Ad: interstitial closed");
				if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
			});
		}
	}
}
