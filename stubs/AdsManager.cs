// Stand-in for the ads service (AdsManagerAPI): it shows no ad. It keeps whether the banner is up and
// how many interstitials were asked for, and says each call on the console.
using System;

namespace AdsManagerAPI {

	public class AdsManager {
		public static AdsManager Instance = new AdsManager ();
		public bool bannerShown;
		public int interstitials;

		public void ShowBanner () {
			bannerShown = true;
			Console.WriteLine ("Ads: banner shown");
		}

		public void HideBanner () {
			bannerShown = false;
			Console.WriteLine ("Ads: banner hidden");
		}

		public void ShowInterstitial () {
			interstitials++;
			Console.WriteLine ("Ads: interstitial asked for");
		}
	}
}
