// Stand-in for Google Play Games for Unity (GooglePlayGames): signs in a local player and records reported achievements.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; }

        static PlayGamesPlatform()
        {
            Instance = new PlayGamesPlatform();
            PlayerLoop.Resetting += () => Instance = new PlayGamesPlatform();
        }

        private readonly List<string> reported = new List<string>();
        private bool authenticated;

        private PlayGamesPlatform()
        {
        }

        public IReadOnlyList<string> ReportedAchievements { get { return reported; } }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        /// <summary>
        /// Sign-in always succeeds on the next frame, unlike the real platform, which can report a
        /// failed sign-in.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            PlayerLoop.NextFrame(() => {
                authenticated = true;
                Debug.Log("[PlayGames] local player signed in");
                if (callback != null) callback(true);
            });
        }

        public bool IsAuthenticated()
        {
            return authenticated;
        }

        public void SignOut()
        {
            authenticated = false;
            Debug.Log("[PlayGames] signed out");
        }

        /// <summary>
        /// The progress value is ignored and the callback always gets true, unlike the real call,
        /// which reports to the service and can fail.
        /// </summary>
        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (!reported.Contains(achievementId)) {
                reported.Add(achievementId);
            }
            Debug.Log("[PlayGames] achievement " + achievementId + " reported");
            PlayerLoop.NextFrame(() => {
                if (callback != null) callback(true);
            });
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[PlayGames] achievements UI shown");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("[PlayGames] leaderboard UI shown");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public interface RealTimeMultiplayerListener
    {
    }
}
