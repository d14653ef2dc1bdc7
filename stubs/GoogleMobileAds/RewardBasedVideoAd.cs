// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): the one rewarded video, which loads when online and rewards one coin.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd : FullScreenAd
    {
        public static RewardBasedVideoAd Instance { get; private set; }

        static RewardBasedVideoAd()
        {
            Instance = new RewardBasedVideoAd();
            PlayerLoop.Resetting += () => Instance = new RewardBasedVideoAd();
        }

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        protected override string Describe()
        {
            return "rewarded video";
        }

        protected override void Play()
        {
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "coin", Amount = 1 });
        }
    }
}
