// Stand-in for the Google Mobile Ads plugin's GoogleMobileAdsClientFactory: builds the Android clients.
using GoogleMobileAds.Android;

namespace GoogleMobileAds
{
	public class GoogleMobileAdsClientFactory
	{
		public static InterstitialClient BuildInterstitialClient()
		{
			return new InterstitialClient();
		}

		public static RewardBasedVideoAdClient BuildRewardBasedVideoAdClient()
		{
			return new RewardBasedVideoAdClient();
		}
	}
}
