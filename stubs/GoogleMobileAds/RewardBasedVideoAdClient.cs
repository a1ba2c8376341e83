// Stand-in for the Google Mobile Ads plugin's Android RewardBasedVideoAdClient:
// the video loads at once, shows by printing, and pays its reward when it ends a moment later.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Android
{
	public class RewardBasedVideoAdClient
	{
		bool loaded;

		public event EventHandler<Reward> OnAdRewarded;

		public void CreateRewardBasedVideoAd()
		{
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// Showing uses up the load; the reward comes on a later frame, not inside this call.
		public void ShowRewardBasedVideoAd()
		{
			if (!loaded) return;
			loaded = false;
			Debug.Log("Ad: rewarded video shown");
			AdEnding.After(() =>
			{
				Debug.Log("Ad: rewarded video ended, reward paid");
				Reward reward = new Reward();
				reward.Type = "reward";
				reward.Amount = 1;
				if (OnAdRewarded != null) OnAdRewarded(this, reward);
			});
		}
	}
}
