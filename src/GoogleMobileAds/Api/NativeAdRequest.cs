using System;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Enum specifying the different types of native ads.
  /// </summary>
  public enum NativeAdType
  {
    /// <summary>
    /// Indicates a custom template native ad type.
    /// </summary>
    CustomTemplate
  }

  /// <summary>
  /// Enum specifying the result of a custom in-app purchase.
  /// </summary>
  public enum PurchaseResolutionType
  {
    /// <summary>
    /// Indicates a failed purchase.
    /// </summary>
    Failure = 0,

    /// <summary>
    /// Indicates a successful purchase.
    /// </summary>
    Success = 1,

    /// <summary>
    /// Indicates a cancelled purchase.
    /// </summary>
    Cancelled = 2,

    /// <summary>
    /// Indicates the product ID given by the application is not a valid.
    /// </summary>
    InvalidProduct = 3
  }
};
