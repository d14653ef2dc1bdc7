// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): a banner that logs when shown, hidden or destroyed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdSize size;
        private bool destroyed;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
        }

        public BannerView(string adUnitId, AdSize size, int x, int y)
        {
            this.adUnitId = adUnitId;
            this.size = size;
        }

        /// <summary>
        /// Only an offline failure is ever raised and no loaded event exists, unlike the plugin,
        /// which requests and shows a real banner.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            PlayerLoop.NextFrame(() => {
                if (!destroyed && !AdService.Online() && OnAdFailedToLoad != null) {
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = AdService.NoNetworkMessage });
                }
            });
        }

        public void Show()
        {
            Debug.Log("[AdMob] banner " + adUnitId + " shown (" + size.Width + "x" + size.Height + ")");
        }

        public void Hide()
        {
            Debug.Log("[AdMob] banner " + adUnitId + " hidden");
        }

        public void Destroy()
        {
            destroyed = true;
            Debug.Log("[AdMob] banner " + adUnitId + " destroyed");
        }
    }
}
