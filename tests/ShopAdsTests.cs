/*
 * These tests cover the shop and AdsManager: shop rows and the free-coin ad row, in-app purchases
 * through Purchaser, when interstitial and reward videos are ready, reward cooldowns, an offline
 * start and the in-stage ad item popup. Ads fetches the AdsManager singleton on each use. The
 * "offline" and "online" script commands switch network reachability between checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IgaworksUnityAOS;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopAdsTests
{
    static AdsManager Ads { get { return AdsManager.GetInstance(); } }

    [Fact]
    public void ShopShowsBalanceAndRowsAndTheAdRowCredits200CoinsOnce()
    {
        Game.Start();
        Game.Run("frames 2", "click _Director MainMenu.OnShop", "frames 1");
        Transform shop = Game.Get<Shop>("MainCanvas/ShopPanel").transform;
        // A row is an active child of the shop that carries PurchaseItem.
        var rows = Enumerable.Range(0, shop.childCount).Select(shop.GetChild)
            .Where(t => t.gameObject.activeSelf && t.GetComponent<PurchaseItem>() != null).ToList();
        Assert.StartsWith("Balance", Game.Text("MainCanvas/ShopPanel/Balance"));
        // There are seven rows: six paid ones labelled Purchase and, last, the ad row offering 200
        // Gold, while the ShopBonus marker shows that the ad reward is available.
        Assert.Equal(7, rows.Count);
        Assert.Equal(6, rows.Count(r => r.Find("Button/Text").GetComponent<Text>().text == "Purchase"));
        Assert.Equal("200 Gold", rows[6].Find("Product").GetComponent<Text>().text);
        Assert.True(Game.Active("MainCanvas/Top/ShopBonus"));

        // Watching the ad on row 6 credits 200 coins and updates both coin labels, then hides the
        // row and the marker and disables the shop reward.
        Game.Run("click MainCanvas/ShopPanel Shop.ShowAdv 6", "frames 2");
        Assert.Equal(200, Game.User.NumofCoin);
        Assert.Equal("200", Game.Text("MainCanvas/Top/Coin"));
        Assert.Equal("Balance 200", Game.Text("MainCanvas/ShopPanel/Balance"));
        Assert.False(Ads.IsEnableShopRewardVideoAds());
        Assert.False(rows[6].gameObject.activeSelf);
        Assert.False(Game.Active("MainCanvas/Top/ShopBonus"));
    }

    [Fact]
    public void PaidRowsCreditOnlyAnApprovedKnownProduct()
    {
        Game.Start();
        // Without approval, buying row 2 credits nothing.
        Game.Run("frames 2", "click _Director MainMenu.OnShop", "click MainCanvas/ShopPanel Shop.BuyItem 2", "frames 2");
        Assert.Equal(0, Game.User.NumofCoin);

        var results = new List<bool>();
        // The event is reached through the class, so the handler is removed in finally to keep it
        // from recording later purchases.
        Action<bool> record = results.Add;
        Purchaser.ActionPurchased += record;
        try
        {
            // An unknown product reports false, credits nothing and records no event.
            Singleton<Purchaser>.Instance.ProcessPurchase(new PurchaseEventArgs(new Product("unknown")));
            Assert.Equal(0, Game.User.NumofCoin);
            Assert.Empty(IgaworksUnityPluginAOS.Adbrix.Events);

            // With test approval on, buying row 2 reports true, credits 1000 coins and records a
            // Purchase event naming product003.
            UnityPurchasing.approvePurchasesForTests = true;
            Game.Run("click MainCanvas/ShopPanel Shop.BuyItem 2", "frames 2");
        }
        finally { Purchaser.ActionPurchased -= record; }
        Assert.Equal(new[] { false, true }, results);
        Assert.Equal(1000, Game.User.NumofCoin);
        Assert.Equal("1,000", Game.Text("MainCanvas/Top/Coin"));
        Assert.Equal("Balance 1,000", Game.Text("MainCanvas/ShopPanel/Balance"));
        Assert.Contains(IgaworksUnityPluginAOS.Adbrix.Events, e => e.StartsWith("Purchase:") && e.Contains("product003"));
    }

    [Fact]
    public void InterstitialIsOfferedOnEveryThirdFailedStageAndNeverOffline()
    {
        Game.Start();
        Game.Run("frames 2");
        // A failed stage counts once however often it is checked.
        bool[] failed = { false, true, false, true, true, false };
        // Trace: start true; first failure false; plain check true; second failure false; third
        // failure true; plain check true. Offline the answer is false.
        var answers = failed.Select(f => { if (f) Ads.SetIsPrevStageFailed(true); return Ads.IsReadySkippableAds(); }).ToList();
        Assert.Equal(new[] { true, false, true, false, true, true }, answers);
        Game.Run("offline");
        Assert.False(Ads.IsReadySkippableAds());
    }

    [Fact]
    public void PushAlertIsAFlagOfItsOwn()
    {
        var alert = AdColony.PubServicesPushNotificationType.Alert;
        var badgeAndSound = AdColony.PubServicesPushNotificationType.Badge | AdColony.PubServicesPushNotificationType.Sound;
        // Alert is a separate bit: it is neither in Badge|Sound nor does it contain Badge.
        Assert.False(badgeAndSound.HasFlag(alert));
        Assert.False(alert.HasFlag(AdColony.PubServicesPushNotificationType.Badge));
    }

    [Fact]
    public void RewardVideoIsReadyOnceLoadedAndShowingCallsFinishedThenCloseNextFrame()
    {
        Game.Start();
        Game.Run("frames 2", "offline");
        // Once online the reward video is ready; showing it makes it not ready at once, and the
        // finished and close callbacks run on the next frame in that order.
        Assert.False(Ads.IsReadyRewardVideoAds());
        Game.Run("online");
        Assert.True(Ads.IsReadyRewardVideoAds());

        var log = new List<string>();
        Ads.ShowRewardAds(() => log.Add("finished"), () => log.Add("close"));
        Assert.False(Ads.IsReadyRewardVideoAds());
        Assert.Empty(log);
        Game.Run("frames 1");
        Assert.Equal(new[] { "finished", "close" }, log);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ShopAndEndlessRewardCooldownsAreSeparate(bool shop)
    {
        Game.Start();
        Game.Run("frames 2");
        // Each kind of reward ad turns off only its own availability.
        if (shop) Ads.ShowShopRewardAds(() => { });
        else Ads.ShowInfinityModeRewardAds(() => { }, null);
        Assert.Equal(!shop, Ads.IsEnableShopRewardVideoAds());
        Assert.Equal(shop, Ads.IsEnableInfinityModeRewardVideoAds());
    }

    [Fact]
    public void OfflineStartHidesBannersGrantsRewardsAtOnceAndRequestsFailedBannersAgain()
    {
        Game.Start();
        // The player is restarted without a network, so the whole startup runs offline and each of
        // the three ad units reports its banner hidden.
        PlayerLoop.Quit();
        Application.internetReachability = NetworkReachability.NotReachable;
        Player.Start();
        Game.Run("frames 2");
        foreach (string id in new[] { "BANNER", "EXTRA_BANNER", "EXTRA_NATIVE" })
            Assert.Contains("[AdMob] banner YOUR_ADMOB_" + id + "_AD_UNIT_ID hidden", PlayerLoop.Output);

        int granted = 0;
        // Offline the reward is granted at once, and right after going online the video is still
        // not ready, so it is again granted at once.
        Ads.ShowRewardAds(() => granted++);
        Assert.Equal(1, granted);
        Game.Run("online");
        Assert.False(Ads.IsReadyRewardVideoAds());
        Ads.ShowRewardAds(() => granted++);
        Assert.Equal(2, granted);

        // The extra banner makes a second native request, the count including the one from
        // startup; the banner reports false until two frames have passed, then true.
        Ads.ShowExtraBannerAds();
        Assert.Equal(2, PlayerLoop.Output.Count(l => l.StartsWith("RequestAdMobNativeExpressExtraAdView width")));
        Assert.False(Ads.ShowBannerAds());
        Game.Run("frames 2");
        Assert.True(Ads.ShowBannerAds());
    }

    [Theory]
    [InlineData(2, 3, "UI/icon_item2", "SceneMain/Item2", "3")]
    [InlineData(4, 500, "UI/icon_gold", "SceneMain/Coin", "500")]
    public void AdItemShowsTheRewardAndConfirmCreditsItToTheHud(int type, int count, string icon, string hud, string shown)
    {
        Game.Start();
        Game.Run("frames 2", "click MainCanvas/StageList/Content/1 MissionBtn.OnClick", "frames 3");
        Assert.False(Game.Active("SceneMain/ReceiveAdItem"));
        Game.Run("click SceneMain/ReceiveAdItem GameObject.SetActive true", "click SceneMain/ReceiveAdItem ReceiveAdItem.Init " + type + " " + count);
        Assert.Equal(icon, Game.Get<Image>("SceneMain/ReceiveAdItem/Icon").sprite.name);
        Assert.Equal("x " + count, Game.Text("SceneMain/ReceiveAdItem/Count"));
        Assert.Equal("Free Item", Game.Text("SceneMain/ReceiveAdItem/Title"));
        Assert.Equal("Watch a video to receive this item", Game.Text("SceneMain/ReceiveAdItem/Explain"));

        // Confirm closes the popup and credits the HUD, and reopening it still shows the same
        // count.
        Game.Run("click SceneMain/ReceiveAdItem ReceiveAdItem.OnConfirm", "frames 2");
        Assert.False(Game.Active("SceneMain/ReceiveAdItem"));
        Assert.Equal(shown, Game.Text(hud));
        Game.Run("click SceneMain/ReceiveAdItem GameObject.SetActive true");
        Assert.Equal("x " + count, Game.Text("SceneMain/ReceiveAdItem/Count"));
    }
}
