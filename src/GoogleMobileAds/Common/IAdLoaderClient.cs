using System;

using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{

    internal interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// A successful load arrives only through this event, matching NativeAdType's single
        /// member, CustomTemplate.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
