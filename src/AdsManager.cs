/*
 * Runs the game's ads as one persistent component reached through GetInstance, covering AdMob
 * banners, one interstitial and the shared rewarded video, plus Unity Ads playback. Start creates
 * the three banner views, hooks the rewarded-video events and requests an interstitial. The load,
 * open and close handlers then keep the loaded, loading and showing flags in step. Callers ask an
 * IsReady or IsEnable method, which also re-requests missing ads, and then call a Show method that
 * stores callbacks in shared fields for the event handlers to invoke later; each Show call
 * overwrites them, so only the latest caller's callbacks run.
 */
using UnityEngine;
using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AdsManager : MonoBehaviour {
  /// <summary>
  /// Set by the first instance to reach Awake; null until then.
  /// </summary>
  private static AdsManager Instance;
  /// <summary>
  /// Minutes added to the current time when a skippable ad is shown. At 0, the ShowAdsTime cooldown
  /// checked in IsReadySkippableAds has already passed on the next check.
  /// </summary>
  private int SkippedAdsIntervalMinute = 0;
  /// <summary>
  /// Counts failed stages that have held back an interstitial since the last reset;
  /// IsReadySkippableAds compares it with SkippedAdsIntervalByFailedStage.
  /// </summary>
  private int FailedStageNum = 0;
  /// <summary>
  /// Set from outside through SetIsPrevStageFailed and cleared by the next IsReadySkippableAds call
  /// made after the cooldown.
  /// </summary>
  private bool IsPrevStageFailed = false;

  public bool IsUnityAdsDebugMode = false;

  public string UnityAdsIOSGameID;
  public string UnityAdsAndroidGameID;
  private string UnityAdsRewardVideoID = "rewardedVideo";
  private string UnityAdsSkippedVideoID = "video";

  /// <summary>
  /// With 2, three checks in a row after failed stages go 0→1 (false), 1→2 (false), then 2 is not
  /// below 2, so the count resets to 0 and the interstitial may show. Checks after passed stages
  /// leave the count alone.
  /// </summary>
  private int SkippedAdsIntervalByFailedStage = 2;
  private int ShopRewardAdsIntervalMinute = 5;
  private int InfinityModeRewardAdsIntervalMinute = 5;

  //##### AdMob #####//
  private BannerView BannerAds;
  private BannerView ExtraBannerResultAds;
  private BannerView ExtraBannerAds;
  private RewardBasedVideoAd RewardBasedVideo;
  private InterstitialAd Interstitial;
  /// <summary>
  /// Loaded flags are set by OnAdLoaded and cleared on open or load failure. Loading flags stop a
  /// second request while one is still pending.
  /// </summary>
  private bool IsLoadedInterstitialAds = false;
  private bool IsLoadingInterstitialAds = false;
  private bool IsLoadedRewaredBasedAds = false;
  private bool IsLoadingRewaredBasedAds = false;
  private string GoogleAdMobNativeAdsID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
  private string GoogleAdMobNativeExtraAdsID = "YOUR_ADMOB_EXTRA_NATIVE_AD_UNIT_ID";
  private string GoogleAdMobBannerExtraAdsID = "YOUR_ADMOB_EXTRA_BANNER_AD_UNIT_ID";
  private string GoogleAdMobRewardVieoAdsID = "YOUR_ADMOB_REWARDED_VIDEO_AD_UNIT_ID";
  private string GoogleAdMobInterstitialID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
  private string GoogleAdMobNativeExtraResultAdsID = "YOUR_ADMOB_EXTRA_NATIVE_AD_UNIT_ID";
  public string GoogleMobTestDeviceID = "0123456789ABCDEF0123456789ABCDEF";
  /// <summary>
  /// Earliest time the next rewarded-video request may be sent. Its default is DateTime.MinValue,
  /// so the first request always passes.
  /// </summary>
  private DateTime LoadIntervalRewaredBasedAds = new DateTime();
  //Event Handler
  private Action FinishedCallbackFunc;
  private Action SkippedCallbackFunc;
  private Action FailedCallbackFunc;
  private Action OnContinueCallback;

  /// <summary>
  /// All three cooldowns start at DateTime.MinValue, so no cooldown blocks ads at launch.
  /// </summary>
  private DateTime ShowAdsTime = new DateTime();
  private DateTime ShowRewardAdsTime = new DateTime();
  private DateTime ShowInfinityModeRewardAdsTime = new DateTime();
  /// <summary>
  /// True from Show or the open event until the matching close event.
  /// </summary>
  private bool IsShowingAds = false;

  public static AdsManager GetInstance()
  {
    return Instance;
  }

  private void Awake()
  {
    // A later instance removes its own component and returns, so Instance keeps pointing at the
    // first one.
    if (Instance != this && Instance != null) {
      Destroy(this);
      return;
    }
    Instance = this;
    // Keeps the component alive across scene loads, so ad state and callbacks survive scene
    // changes.
    DontDestroyOnLoad(this);
  }

  private AdRequest CreateAdMobAdRequest(Gender gender = Gender.Unknown, bool TagForChild = false, string[] keywords = null)
  {
    AdRequest.Builder builder = new AdRequest.Builder();
    // Test devices are added in debug builds or when the inspector flag is on.
    if (Debug.isDebugBuild || IsUnityAdsDebugMode) {
      builder = builder.AddTestDevice("SIMULATOR")
                       .AddTestDevice(GoogleMobTestDeviceID);
    }
    if (keywords != null) {
      foreach (string keyword in keywords) {
        builder = builder.AddKeyword(keyword);
      }
    }
    // With the defaults, gender is Unknown and child-directed treatment is false.
    builder = builder.SetGender(gender)
                     .TagForChildDirectedTreatment(TagForChild);
    return builder.Build();
  }

  private void RequestAdMobBannerView()
  {
    // Divides pixels by density for the size in units. For example, 1080×1920 px at density 3
    // gives width 360 and height 1920/8/3 = 80, a strip one eighth of the screen.
    int BannerWidth = (int)(DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.Density);
    int BannerHeight = (int)(DisplayMetricsAndroid.HeightPixels / 8 / DisplayMetricsAndroid.Density);
    // バナービューを生成.
    this.BannerAds = new BannerView( this.GoogleAdMobNativeAdsID,
                                     new AdSize(BannerWidth, BannerHeight),
                                     AdPosition.TopLeft);
    // Register for ad events.
    this.BannerAds.OnAdFailedToLoad += this.HandleNativeExpressAdViewFailedToLoad;
    // 広告リクエストを作成.
    this.BannerAds.LoadAd(CreateAdMobAdRequest());
  }
  
  private void RequestAdMobNativeExpressExtraAdView(){
    int BannerWidth = (int)(DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.Density);
    int BannerHeight = (int)(DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.Density);
    Debug.Log("RequestAdMobNativeExpressExtraAdView width " + Screen.width + " " + BannerWidth.ToString() + "height" + BannerHeight.ToString());
    // Multiplies before dividing to lose less to integer truncation. With a height of 640 units,
    // the view is 224 tall and placed at y 352, so it covers 352–576.
    this.ExtraBannerAds = new BannerView( this.GoogleAdMobBannerExtraAdsID,
                                    new AdSize(BannerWidth, BannerHeight * 7 / 20),
                                    0, BannerHeight * 11 / 20);
    this.ExtraBannerAds.OnAdFailedToLoad += this.HandleNativeExpressExtraAdViewFailedToLoad;
    this.ExtraBannerAds.LoadAd(CreateAdMobAdRequest());
    Debug.Log("RequestAdMobNativeExpressExtraAdView Finished");
  }

  private void RequestAdMobNativeExpressExtraResultAdView(){
    int BannerWidth = (int)(DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.Density);
    int BannerHeight = (int)(DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.Density);
    // With a height of 640 units, the view is 128 tall at y 512, so it fills the bottom fifth of
    // the screen.
    this.ExtraBannerResultAds = new BannerView( this.GoogleAdMobNativeExtraResultAdsID,
                                    new AdSize(BannerWidth, BannerHeight * 4 / 20),
                                    0, BannerHeight * 16 / 20);
    this.ExtraBannerResultAds.OnAdFailedToLoad += this.HandleNativeExpressExtraResultAdViewFailedToLoad;
    this.ExtraBannerResultAds.LoadAd(CreateAdMobAdRequest());
    Debug.Log("RequestAdMobNativeExpressExtraResultAdView Finished");
  }

  private void RequestAdMobInterstitial()
  {
    // The previous interstitial is destroyed and replaced, so each load uses a new object with
    // fresh event handlers.
    if ( this.Interstitial != null ) {
      this.Interstitial.Destroy();
      this.Interstitial = null;
    }

    // インタースティシャル広告を生成.
    this.Interstitial = new InterstitialAd(this.GoogleAdMobInterstitialID);
    // Register for ad events.
    this.Interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
    this.Interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
    this.Interstitial.OnAdOpening += this.HandleInterstitialOpened;
    this.Interstitial.OnAdClosed += this.HandleInterstitialClosed;
    this.Interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

    // 広告リクエストを作成.
    this.IsLoadingInterstitialAds = true;
    // IsLoadingInterstitialAds, set just above, stays true until the loaded or failed handler
    // clears it. This keeps IsReadySkippableAds from requesting again meanwhile.
    this.Interstitial.LoadAd(CreateAdMobAdRequest());
  }
  
  private void InitAdMobRewardBasedVideo()
  {
    // RewardBasedVideoAd.Instance is a shared object, and its handlers are attached here, once,
    // from Start.
    this.RewardBasedVideo = RewardBasedVideoAd.Instance;
    this.RewardBasedVideo.OnAdLoaded             += this.HandleRewardBasedVideoLoaded;
    this.RewardBasedVideo.OnAdFailedToLoad       += this.HandleRewardBasedVideoFailedToLoad;
    this.RewardBasedVideo.OnAdOpening            += this.HandleRewardBasedVideoOpened;
    this.RewardBasedVideo.OnAdClosed             += this.HandleRewardBasedVideoClosed;
    this.RewardBasedVideo.OnAdStarted            += this.HandleRewardBasedVideoStarted;
    this.RewardBasedVideo.OnAdRewarded           += this.HandleRewardBasedVideoRewarded;
    this.RequestAdMobRewardBasedVideo();
  }

  private void RequestAdMobRewardBasedVideo()
  {
    // Throttles requests to one per 10 seconds and none while one is pending. If a request is sent
    // at t=0 and fails at t=2, calls before t=10 do nothing.
    if(this.LoadIntervalRewaredBasedAds < DateTime.Now && !this.IsLoadingRewaredBasedAds) {
      this.IsLoadingRewaredBasedAds = true;
      this.LoadIntervalRewaredBasedAds = DateTime.Now.AddSeconds(10);
      this.RewardBasedVideo.LoadAd(CreateAdMobAdRequest(),
                                   this.GoogleAdMobRewardVieoAdsID);
    }
  }
  
  private void ShowAdMobRewardBasedVideo()
  {
    // Shows only when the plugin reports a loaded video; otherwise it just logs.
    if (this.RewardBasedVideo.IsLoaded()) {
      this.RewardBasedVideo.Show();
    }
    else {
      print("Reward based video ad is not ready yet");
    }
  }
  public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    this.IsLoadingRewaredBasedAds = false;
    this.IsLoadedRewaredBasedAds = true;
  }

  public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
  {
    MonoBehaviour.print("HandleRewardBasedVideoFailedToLoad event received with message: "
                              + args.Message);
    // On failure both flags clear, so the next IsReady or IsEnable check sends a new throttled
    // request.
    this.IsLoadingRewaredBasedAds = false;
    this.IsLoadedRewaredBasedAds = false;
    if(!object.ReferenceEquals(this.FailedCallbackFunc, null)) {
      this.FailedCallbackFunc();
    }
  }

  public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    // Opening uses up the loaded video, so the loaded flag drops at once.
    this.IsShowingAds = true;
    this.IsLoadedRewaredBasedAds = false;
  }

  public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
  }

  public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
    this.IsShowingAds = false;
    // Runs SkippedCallbackFunc, which holds ShowRewardAds' close callback, on every close, whether
    // or not the reward event fired.
    if(!object.ReferenceEquals(this.SkippedCallbackFunc, null)) {
      this.SkippedCallbackFunc();
    }
    // Asks for the next video. If the 10-second throttle is still active, a later IsReady or
    // IsEnable check re-requests it.
    this.RequestAdMobRewardBasedVideo();
  }

  public void HandleRewardBasedVideoRewarded(object sender, Reward args)
  {
    string type = args.Type;
    double amount = args.Amount;
    MonoBehaviour.print("HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
    // FinishedCallbackFunc runs on the reward event and is kept separate from the close callback.
    if(!object.ReferenceEquals(this.FinishedCallbackFunc, null)) {
      this.FinishedCallbackFunc();
    }
  }

  public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
  }

  public void HandleInterstitialLoaded(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleInterstitialLoaded event received");
    this.IsLoadingInterstitialAds = false;
    this.IsLoadedInterstitialAds = true;
  }

  public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
  {
    MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: "
                        + args.Message);
    this.IsLoadingInterstitialAds = false;
    // Once loading has stopped and the loaded flag is clear, IsReadySkippableAds will request
    // again.
    this.IsLoadedInterstitialAds = false;
  }

  public void HandleInterstitialOpened(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleInterstitialOpened event received");
    this.IsShowingAds = true;
    // A shown interstitial is no longer loaded, so the flag clears on opening.
    this.IsLoadedInterstitialAds = false;
  }

  public void HandleInterstitialClosed(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleInterstitialClosed event received");
    this.IsShowingAds = false;
    // The replacement is requested before the callback runs, so a check made inside the callback
    // already sees loading in progress.
    this.RequestAdMobInterstitial();
    if(!object.ReferenceEquals(this.SkippedCallbackFunc, null)) {
      this.SkippedCallbackFunc();
    }
  }

  public void HandleInterstitialLeftApplication(object sender, EventArgs args)
  {
    MonoBehaviour.print("HandleInterstitialLeftApplication event received");
  }

  public void HandleNativeExpressAdViewFailedToLoad(object sender, AdFailedToLoadEventArgs args)
  {
    MonoBehaviour.print("HandleNativeExpressAdViewFailedToLoad event received with message: "
                        + args.Message);
    // The failed view is destroyed and nulled, so the next ShowBannerAds call sees null and builds
    // a new one.
    this.BannerAds.Destroy();
    this.BannerAds = null;
  }

  public void HandleNativeExpressExtraAdViewFailedToLoad(object sender, AdFailedToLoadEventArgs args)
  {
    MonoBehaviour.print("HandleNativeExpressExtraAdViewFailedToLoad event received with message: "
                        + args.Message);
    // Nulling the field makes ShowExtraBannerAds request a new view on its next call.
    this.ExtraBannerAds.Destroy();
    this.ExtraBannerAds = null;
  }

  public void HandleNativeExpressExtraResultAdViewFailedToLoad(object sender, AdFailedToLoadEventArgs args)
  {
    MonoBehaviour.print("HandleNativeExpressExtraResultAdViewFailedToLoad event received with message: "
                        + args.Message);
    // Nulling the field makes ShowExtraResultBannerAds request a new view on its next call.
    this.ExtraBannerResultAds.Destroy();
    this.ExtraBannerResultAds = null;
  }
  
  private void UnityAdInitialize()
  {
    string gameId = null;
    // Only UnityAdsAndroidGameID is read, whatever the runtime platform.
    gameId = UnityAdsAndroidGameID;

    if (!Advertisement.isSupported) {
      Debug.LogWarning("Unity Ads is not supported on the current runtime platform.");
    }
    else if (string.IsNullOrEmpty(gameId)) {
      Debug.LogError("The game ID value is not set. A valid game ID is required to initialize Unity Ads.");
    }
    else {
      // Test mode follows the build type, while Advertisement.debugMode follows the inspector
      // flag.
      bool testMode = Debug.isDebugBuild;
      Advertisement.debugMode = IsUnityAdsDebugMode;
      Debug.Log(string.Format("Precheck done. Initializing Unity Ads for game ID {0} with test mode {1}...",
                              gameId,
                              testMode ? "enabled" : "disabled"));
      Advertisement.Initialize(gameId, testMode);
      // The coroutine only logs how long initialization took; it does not gate any show call.
      StartCoroutine(this.LogWhenUnityAdsIsInitialized());
    }
  }

  //<summary>
  //Wait for Unity Ads to get initialized and then log the time it took.
  //</summary>
  private IEnumerator LogWhenUnityAdsIsInitialized()
  {
    // The do-while waits at least one 0.1 s step even if initialization has already finished, so
    // the logged time is never below about 0.1 s.
    var initStartTime = Time.time;
    // Wait until initialization is completed:
    do
    {
      // Throttle coroutine execution a bit with small wait:
      yield return new WaitForSeconds(0.1f);
    } while (!Advertisement.isInitialized);

    Debug.Log(string.Format("Unity Ads was initialized in {0:F1} seconds.",
                            Time.time - initStartTime));
  }

  /// <summary>
  /// All three banners are created and start loading, then are hidden, so each appears only when
  /// its Show method is called.
  /// </summary>
  private void Start()
  {
    // BannerAds
    RequestAdMobBannerView();
    // ExtraBannerAds
    RequestAdMobNativeExpressExtraAdView();
    RequestAdMobNativeExpressExtraResultAdView();
    // RewardBasedVideo
    InitAdMobRewardBasedVideo();
    // Intersitial exp video
    RequestAdMobInterstitial();
    // Applovin
    AppLovin.InitializeSdk();

    this.BannerAds.Hide();
    this.ExtraBannerAds.Hide();
    this.ExtraBannerResultAds.Hide();
  }

  private void Update() {
  }

  private void ShowUnityAd(string AdsID)
  {
    // An empty placement becomes null, which selects the default placement and makes the warning
    // print "default".
    if (string.IsNullOrEmpty(AdsID)) {
      AdsID = null;
    }

    if (Advertisement.IsReady(AdsID)) {
      Debug.Log("Showing ad now...");
      var options = new ShowOptions { resultCallback = HandleShowResult };
      Advertisement.Show(AdsID, options);
    }
    else {
      Debug.LogWarning(string.Format("Unable to show ad. The ad placement zone {0} is not ready.",
                                     object.ReferenceEquals(AdsID, null) ? "default" : AdsID));
    }
  }

  public void HandleShowResult(ShowResult result)
  {
    // Each result runs its own callback. OnContinueCallback then runs after any of them, if it is
    // set.
    switch (result) {
    case ShowResult.Finished:
      Debug.Log("The ad was successfully shown.");
      if(!object.ReferenceEquals(this.FinishedCallbackFunc, null)) {
        this.FinishedCallbackFunc();
      }
      break;
    case ShowResult.Skipped:
      Debug.Log("The ad was skipped before reaching the end.");
      if(!object.ReferenceEquals(this.SkippedCallbackFunc, null)) {
        this.SkippedCallbackFunc();
      }
      break;
    case ShowResult.Failed:
      Debug.LogError("The ad failed to be shown.");
      if(!object.ReferenceEquals(this.FailedCallbackFunc, null)) {
        this.FailedCallbackFunc();
      }
      break;
    }
    
    if(!object.ReferenceEquals(this.OnContinueCallback, null)) {
      this.OnContinueCallback();
    }
  }

  public bool IsReadyRewardVideoAds()
  {
    // When offline, returns false without sending a request.
    if (Application.internetReachability == NetworkReachability.NotReachable) {
      return false;
    }

    // Requires both the plugin's IsLoaded and this class's flag. If not ready, it sends a
    // throttled request and reports false for now.
    bool isLoadedAdMobAd = this.RewardBasedVideo.IsLoaded() &&
                           this.IsLoadedRewaredBasedAds;
    
    if(!isLoadedAdMobAd) {
      this.RequestAdMobRewardBasedVideo();
    }

    return isLoadedAdMobAd;    
  }

  public bool IsReadySkippableAds()
  {
    bool isLoadedAdMobAd = false;

    if (Application.internetReachability == NetworkReachability.NotReachable) {
      return false;
    }

    // Before ShowAdsTime, the method returns false and leaves the failed-stage state untouched.
    if(this.ShowAdsTime < DateTime.Now) {
      if(this.IsPrevStageFailed == true) {
        this.IsPrevStageFailed = false;
        if(this.FailedStageNum < this.SkippedAdsIntervalByFailedStage) {
          this.FailedStageNum += 1;
          return false;
        }
        else {
          this.FailedStageNum = 0;
        }
      }
      
      // Needs both the plugin state and the handler flag, which the open handler clears as soon as
      // an ad is shown.
      isLoadedAdMobAd = this.Interstitial.IsLoaded() &&
                                   this.IsLoadedInterstitialAds;
      // A missing interstitial triggers a fresh request unless one is still loading.
      if(!isLoadedAdMobAd && !this.IsLoadingInterstitialAds) {
        this.RequestAdMobInterstitial();
      }
    }
    
    return isLoadedAdMobAd;    
  }
  
  public bool IsEnableShopRewardVideoAds()
  {
    if (Application.internetReachability == NetworkReachability.NotReachable) {
      return false;
    }

    // The shop cooldown is set by ShowShopRewardAds. Readiness here checks only the handler flag,
    // not the plugin's IsLoaded.
    if(this.ShowRewardAdsTime < DateTime.Now) {
      bool isLoadedAdMobAd = this.IsLoadedRewaredBasedAds;
        
      if(!isLoadedAdMobAd) {
        this.RequestAdMobRewardBasedVideo();
      }
      return isLoadedAdMobAd;
    }
    return false;
  }
  
  public void ShowShopRewardAds(Action finishedCallbackFunc)
  {
    // The cooldown starts even when no video is loaded and the finished callback runs at once, so
    // the shop button stays off for 5 minutes either way.
    this.ShowRewardAdsTime = DateTime.Now.AddMinutes(ShopRewardAdsIntervalMinute);
    ShowRewardAds(finishedCallbackFunc);
  }
  
  public bool IsEnableInfinityModeRewardVideoAds()
  {
    if (Application.internetReachability == NetworkReachability.NotReachable) {
      return false;
    }

    // Has its own cooldown, separate from the shop's, although both use the same rewarded video.
    if(this.ShowInfinityModeRewardAdsTime < DateTime.Now) {
      bool isLoadedAdMobAd = this.IsLoadedRewaredBasedAds;
        
      if(!isLoadedAdMobAd) {
        this.RequestAdMobRewardBasedVideo();
      }
      return isLoadedAdMobAd;
    }
    return false;
  }
  
  public void ShowInfinityModeRewardAds(Action finishedCallbackFunc, Action closeCallbackFunc)
  {
    // Sets the infinity-mode cooldown first, then passes both callbacks on, so closing the video
    // also runs closeCallbackFunc.
    this.ShowInfinityModeRewardAdsTime = DateTime.Now.AddMinutes(InfinityModeRewardAdsIntervalMinute);
    ShowRewardAds(finishedCallbackFunc, closeCallbackFunc);
  }
  
  public void ShowSkippableAds(Action skippedCallbackFunc)
  {
    // One callback serves both finish and skip, so the caller continues the same way however the
    // ad ends.
    this.FinishedCallbackFunc = skippedCallbackFunc;
    this.SkippedCallbackFunc  = skippedCallbackFunc;
    this.FailedCallbackFunc   = null;
    this.OnContinueCallback   = null;
    
    if (Application.internetReachability != NetworkReachability.NotReachable) {
      // The cooldown is set only when online, including when no interstitial is loaded and the
      // callback runs at once.
      this.ShowAdsTime = DateTime.Now.AddMinutes(SkippedAdsIntervalMinute);
      
      if (this.Interstitial.IsLoaded() && this.IsLoadedInterstitialAds) {
        this.IsShowingAds = true;
        this.Interstitial.Show();
      } else {
        // With nothing loaded, the callback runs synchronously, before ShowSkippableAds returns.
        skippedCallbackFunc();
      }
    } else {
      skippedCallbackFunc();
    }
  }
  
  public void ShowRewardAds(Action finishedCallbackFunc, Action closeCallbackFunc=null)
  {
    // closeCallbackFunc defaults to null, so the close handler then runs nothing.
    this.FinishedCallbackFunc = finishedCallbackFunc;
    this.SkippedCallbackFunc  = closeCallbackFunc;
    this.FailedCallbackFunc   = null;
    this.OnContinueCallback   = null;
    
    if(Application.internetReachability != NetworkReachability.NotReachable) {
      
      if (this.RewardBasedVideo.IsLoaded() && this.IsLoadedRewaredBasedAds) {
        this.IsShowingAds = true;
        this.RewardBasedVideo.Show();
      } else {
        // With no loaded video or no network, the finished callback runs at once, as if the video
        // had completed; the close callback is not run on this path.
        FinishedCallbackFunc();
      }
    } else {
      FinishedCallbackFunc();
    }
  }

  public bool ShowBannerAds()
  {
    // Returns true only when an existing view was shown. Otherwise it starts a new request and
    // returns false, and a later call can show the new view.
    if (this.BannerAds != null) {
      this.BannerAds.Show();
      return true;
    }
    else {
      this.RequestAdMobBannerView();
      return false;
    }
  }

  public void CloseBannerAds() {
    if (this.BannerAds != null) {
      this.BannerAds.Hide();
    }
  }

  public void ShowExtraBannerAds() {
    // Same pattern as ShowBannerAds but with no return value, so callers cannot tell a show from a
    // new request.
    if (this.ExtraBannerAds != null) {
      this.ExtraBannerAds.Show();
    }
    else {
      this.RequestAdMobNativeExpressExtraAdView();
    }
  }

  public void CloseExtraBannerAds() {
    if (this.ExtraBannerAds != null) {
      this.ExtraBannerAds.Hide();
    }
  }
  
  public void ShowExtraResultBannerAds() {
    // Shows the existing view or, if it was nulled after a failed load, requests a new one.
    if (this.ExtraBannerResultAds != null) {
      this.ExtraBannerResultAds.Show();
    }
    else {
      this.RequestAdMobNativeExpressExtraResultAdView();
    }
  }

  public void CloseExtraResultBannerAds() {
    if (this.ExtraBannerResultAds != null) {
      this.ExtraBannerResultAds.Hide();
    }
  }
  
  public bool GetIsShowingAds()
  {
    // Lets other code check whether a full-screen ad is on screen, between show or open and the
    // close event.
    return this.IsShowingAds;
  }

  public void SetIsPrevStageFailed(bool isPrevStageFailed)
  {
    // Read and cleared by the next IsReadySkippableAds call made after the cooldown.
    this.IsPrevStageFailed = isPrevStageFailed;
  }
}
