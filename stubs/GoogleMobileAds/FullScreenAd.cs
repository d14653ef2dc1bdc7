// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): what an interstitial and the
// reward video share. A load answers on the next frame, loaded when online; showing a loaded ad raises
// opening, the ad's own events and closed on the next frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public abstract class FullScreenAd
    {
        private bool loaded;
        protected bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        protected void Load()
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
            Debug.Log("[AdMob] " + Describe() + " shown");
            PlayerLoop.NextFrame(() => {
                if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
                Play();
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }

        protected void Unload()
        {
            destroyed = true;
            loaded = false;
        }

        protected abstract string Describe();

        /// <summary>Raises what happens between opening and closing.</summary>
        protected virtual void Play()
        {
        }
    }
}
