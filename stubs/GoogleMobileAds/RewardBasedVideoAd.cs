// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): the one rewarded video, which loads when online and rewards one coin.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; private set; }

        static RewardBasedVideoAd()
        {
            Instance = new RewardBasedVideoAd();
            PlayerLoop.Resetting += () => Instance = new RewardBasedVideoAd();
        }

        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            PlayerLoop.NextFrame(() => {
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
            if (!loaded) {
                return;
            }
            loaded = false;
            Debug.Log("[AdMob] rewarded video shown");
            PlayerLoop.NextFrame(() => {
                if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
                if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
                if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "coin", Amount = 1 });
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }
    }
}
