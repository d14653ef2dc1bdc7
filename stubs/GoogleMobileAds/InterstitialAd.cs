// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): an interstitial that loads when online and plays at once.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd : FullScreenAd
    {
        private readonly string adUnitId;

        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Destroy()
        {
            Unload();
        }

        protected override string Describe()
        {
            return "interstitial " + adUnitId;
        }
    }
}
