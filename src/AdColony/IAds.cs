using System;

namespace AdColony
{
	/// <summary>
	/// AdColony Interface.
	/// </summary>
	public interface IAds
	{
		/// <summary>
		/// Configure the specified appId, options and zoneIds.
		/// </summary>
		/// <param name="appId">App identifier.</param>
		/// <param name="options">App options.</param>
		/// <param name="zoneIds">Zone identifiers.</param>
		void Configure(String appId, AppOptions options, params string[] zoneIds);

		/// <summary>
		/// Retrieves the SDK version.
		/// </summary>
		/// <returns>The SDK version.</returns>
		String GetSDKVersion();

		/// <summary>
		/// Requests a new interstitial ad for a zone.
		/// </summary>
		/// <param name="zoneId">
		/// The zone ID used to create an interstitial ad.
		/// </param>
		/// <param name="adOptions">
		/// The options of the ad request.
		/// </param>
		void RequestInterstitialAd(String zoneId, AdOptions adOptions);

		/// <summary>
		/// Return a representation of a zone which can be used to query Zone settings.
		/// </summary>
		/// <param name="zoneId">
		/// Zone ID.
		/// </param>
		Zone GetZone(String zoneId);

		/// <summary>
		/// Retrieves the current AdColony user ID if one exists
		/// </summary>
		String GetUserID();

		/// <summary>
		/// Sets the app options.
		/// </summary>
		void SetAppOptions(AppOptions options);

		/// <summary>
		/// Returns the current app options.
		/// </summary>
		AppOptions GetAppOptions();

		/// <summary>
		/// Sends a custom message to AdColony which is generally utilized for analytics.
		/// </summary>
		void SendCustomMessage(String type, String content);

		/// <summary>
		/// For users of the Unified Purchasing Validation Platform, UPVP, or server-to-server IAP validation through AdColony
		/// </summary>
		void LogInAppPurchase(String transactionId, String productId, int purchasePriceMicro, String currencyCode);

		/// <summary>
		/// Shows an AdColony Interstitial Ad.
		/// </summary>
		/// <param name="ad">The ad object that you plan to invoke.</param>
		void ShowAd(InterstitialAd ad);
		/// <summary>
		/// Takes the same InterstitialAd object that ShowAd receives. DestroyAd, by contrast, takes
		/// only an ad id string.
		/// </summary>
		void CancelAd(InterstitialAd ad);

		/// <summary>
		/// Removes an Ad instance from memory.
		/// </summary>
		void DestroyAd(string id);
	}
}
