// Stand-in for the Google Mobile Ads plugin's AdRequest: only the members this game's scripts call.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
