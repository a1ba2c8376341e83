// Stand-in for the Google Mobile Ads plugin's BannerView: a banner that loads at once and shows by printing.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		bool loaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public void Show()
		{
			if (loaded) Debug.Log("Ad: banner shown");
		}

		public void Hide()
		{
			if (loaded) Debug.Log("Ad: banner hidden");
		}
	}
}
