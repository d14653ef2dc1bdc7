// Stand-in for Unity Ads (UnityEngine.Advertisements): not supported on this desktop player, never ready, a show fails.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished,
        Skipped,
        Failed
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>
        /// Fixed false on every platform, unlike Unity Ads, which is supported on Android and iOS.
        /// </summary>
        public static bool isSupported { get { return false; } }
        public static bool isInitialized { get { return false; } }
        public static bool debugMode { get; set; }

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("[UnityAds] not supported on this player; game " + gameId + " not initialized");
        }

        public static bool IsReady(string placementId)
        {
            return false;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            PlayerLoop.NextFrame(() => {
                if (options != null && options.resultCallback != null) {
                    options.resultCallback(ShowResult.Failed);
                }
            });
        }
    }
}
