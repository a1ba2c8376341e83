// Stand-in for the Google Mobile Ads plugin's Android BannerClient: only the members this game's scripts call.
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Android
{
	public class BannerClient
	{
		public void LoadAd(AdRequest request)
		{
		}
	}
}
