using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for a custom in-app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID of this instance.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the purchase resolution.
        /// </summary>
        /// <param name="resolution">The purchase resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
