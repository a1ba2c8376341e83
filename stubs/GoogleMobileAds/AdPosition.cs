// Stand-in for the Google Mobile Ads plugin's AdPosition: only the members this game's scripts call.
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Bottom,
	}
}
