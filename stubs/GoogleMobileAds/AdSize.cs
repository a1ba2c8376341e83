// Stand-in for the Google Mobile Ads plugin's AdSize: only the members this game's scripts call.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}
}
