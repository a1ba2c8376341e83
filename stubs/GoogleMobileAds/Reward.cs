// Stand-in for the Google Mobile Ads plugin's Reward: what a rewarded video pays.
using System;

namespace GoogleMobileAds.Api
{
	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}
}
