// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): an interstitial that loads when online and plays at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;
        private bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            PlayerLoop.NextFrame(() => {
                if (destroyed) {
                    return;
                }
                if (AdService.Online()) {
                    loaded = true;
                    if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
                } else if (OnAdFailedToLoad != null) {
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = AdService.NoNetworkMessage });
                }
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded || destroyed) {
                return;
            }
            loaded = false;
            Debug.Log("[AdMob] interstitial " + adUnitId + " shown");
            PlayerLoop.NextFrame(() => {
                if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
