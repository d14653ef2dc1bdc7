/*
 * Wraps PlayGamesPlatform for sign-in, achievements and leaderboards, with Init activating the
 * platform. Login and Logout both end in OnLoginResult, which logs the outcome, sets the main
 * menu's achievement and leaderboard buttons from the current authentication state when _Director
 * exists, and then raises LoginResult with the outcome.
 */
using System;
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Play Games sign-in, achievements and leaderboards. Login and Logout answer through LoginResult,
/// and the main menu's achievement and leaderboard buttons follow the sign-in state.
/// </summary>
public class SocialClient : Singleton<SocialClient>
{
    /// <summary>
    /// Starts with an empty handler, so raising it with no subscribers never calls null.
    /// </summary>
    public static event Action<bool> LoginResult = delegate { };

    public bool IsLogin
    {
        get { return PlayGamesPlatform.Instance.IsAuthenticated(); }
    }

    public override void Init()
    {
        PlayGamesPlatform.Activate();
    }

    public void Login()
    {
        PlayGamesPlatform.Instance.Authenticate(OnLoginResult);
    }

    public void Logout()
    {
        PlayGamesPlatform.Instance.SignOut();
        // SignOut gives no callback, so the outcome is reported here as a failed login.
        OnLoginResult(false);
    }

    private void OnLoginResult(bool success)
    {
        Debug.Log("SocialClient::LoginResult " + success);

        GameObject director = GameObject.Find("_Director");
        if (director != null)
        {
            MainMenu mainMenu = director.GetComponent<MainMenu>();
            // Uses IsLogin rather than success, so the buttons follow the platform's actual state.
            mainMenu.AchievementEnabled(IsLogin);
            mainMenu.ReaderboardEnabled(IsLogin);
        }

        LoginResult(success);
    }

    public void ShowAchievementsUI()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }

    public void ShowReaderBoardUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public void ReportAchievement(string id)
    {
        // 100.0 reports the achievement as fully complete.
        PlayGamesPlatform.Instance.ReportProgress(id, 100.0, success => Debug.Log("ReportAchievement " + id + " " + success));
    }
}
