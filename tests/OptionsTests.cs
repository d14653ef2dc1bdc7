/*
 * These tests drive the menu and in-game option panels through Game.Run script commands ("frames",
 * "click <path> <Type.Method> args", "key", "pause", "resume"), then read the scene back with
 * Game.Get, Game.Text and Game.Active and the saved user through Game.User. Every test begins with
 * Game.Start, and "frames 2" lets the menu settle before the first click. Side effects outside the
 * scene are read from PlayerLoop.Output lines, the recorded Adbrix events and the LiveOps push
 * schedule. The cases cover toggles that are kept or dropped, external links, exiting a stage,
 * sign-in state, a language switch and the daily push reminder.
 */
using System.Linq;
using IgaworksUnityAOS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests
{
    /// <summary>
    /// Path of the Option component under the menu canvas; its toggles and labels are reached as
    /// Opt + "/" + child name.
    /// </summary>
    const string Opt = "MainCanvas/OptionPanel/Option";

    /// <summary>
    /// Reads the toggle's isOn, so it reports what the panel shows rather than the saved user
    /// setting; the escape case checks both.
    /// </summary>
    static bool On(string toggle) { return Game.Get<Toggle>(Opt + "/" + toggle).isOn; }

    [Fact]
    public void MenuOptionsSaveTogglesOnConfirmAndDropThemOnClose()
    {
        Game.Start();
        Game.Run("frames 2", "click _Director MainMenu.OnOption");
        Assert.Equal("Menu", Game.Text(Opt + "/Caption"));
        // The menu version of the panel hides Exit, while the in-game version shows it with the
        // text "Exit Game".
        Assert.False(Game.Active(Opt + "/Exit"));
        // A fresh start has all three sound and push toggles on.
        Assert.True(On("BGM") && On("Effect") && On("Push"));

        // OnConfirm keeps the BGM change and closes the panel, and the off state is still there
        // after Game.Restart.
        Game.Run("click " + Opt + "/BGM Toggle.set_isOn false", "click " + Opt + " Option.OnConfirm");
        Assert.False(Game.Active("MainCanvas/OptionPanel"));
        Game.Restart();
        Game.Run("click _Director MainMenu.OnOption");
        Assert.False(On("BGM"));

        // Escape closes the panel without keeping the change, so Effect shows on again and the
        // user setting stays on, while BGM keeps its confirmed off.
        Game.Run("click " + Opt + "/Effect Toggle.set_isOn false", "key escape");
        Assert.False(Game.Active("MainCanvas/OptionPanel"));
        Game.Run("click _Director MainMenu.OnOption");
        Assert.True(On("Effect"));
        Assert.True(Game.User.IsEffectSoundOn);
        Assert.False(Game.User.IsBGMSoundOn);
    }

    [Fact]
    public void OptionLinksOpenTermsByLanguageMailAndReview()
    {
        Game.Start();
        Game.Run("frames 2", "click _Director MainMenu.OnOption");
        // Only output written after this count is inspected, so lines from startup are ignored.
        int from = PlayerLoop.Output.Count;
        string click = "click " + Opt + " Option.";
        // The order is terms (default language), mail, review, then language index 2 and terms
        // again, which gives four OpenURL lines in that order.
        Game.Run(click + "OnTermOfUseLink", click + "OnCSMail", click + "OnReview",
            "click UserInfoManager UserInfoManager.SetSelectedLanguageIndex 2", click + "OnTermOfUseLink");
        var urls = PlayerLoop.Output.Skip(from).Where(l => l.StartsWith("OpenURL ")).ToList();
        Assert.Equal(4, urls.Count);
        // The terms URL carries an _En game-name suffix in the default language and none after the
        // switch to index 2.
        Assert.EndsWith("?game_name=Edo2048_En", urls[0]);
        Assert.StartsWith("OpenURL mailto:", urls[1]);
        Assert.StartsWith("OpenURL https://play.google.com/store/apps/details?id=", urls[2]);
        Assert.EndsWith("?game_name=Edo2048", urls[3]);
        // The review link also records this Adbrix event.
        Assert.Contains("FirstTimeExperience:gotoreview", IgaworksUnityPluginAOS.Adbrix.Events);
    }

    [Fact]
    public void InGameOptionsExitUnloadsTheGameAndAStageCanStartAgain()
    {
        Game.Start();
        // Clicking stage button 1 and waiting three frames loads SceneMain, whose option panel
        // starts hidden and is activated directly.
        Game.Run("frames 2", "click MainCanvas/StageList/Content/1 MissionBtn.OnClick", "frames 3");
        Assert.False(Game.Active("SceneMain/OptionPanel"));
        Game.Run("click SceneMain/OptionPanel GameObject.SetActive true");
        const string opt = "SceneMain/OptionPanel/Option";
        Assert.Equal("Option", Game.Text(opt + "/Caption"));
        Assert.Equal("Exit Game", Game.Text(opt + "/Exit/Text"));

        // OnExit deactivates SceneMain, and clicking the stage button afterwards must be able to
        // load it again.
        Game.Run("click " + opt + " Option.OnExit", "frames 2");
        Assert.False(Game.Active("SceneMain"));
        Game.Run("click MainCanvas/StageList/Content/1 MissionBtn.OnClick", "frames 3");
        Assert.True(Game.Active("SceneMain"));
    }

    [Fact]
    public void SignInStateDrivesTheOptionButtonsAndTheMenuSocialButtons()
    {
        Game.Start();
        Game.Run("frames 2", "click _Director MainMenu.OnOption");
        // The two buttons are fetched once so the same components are checked after each sign-in
        // change.
        Button achievements = Game.Get<Button>("MainCanvas/Top/AchievementButton");
        Button leaderboard = Game.Get<Button>("MainCanvas/Top/LeaderboardButton");
        Assert.True(achievements.interactable && leaderboard.interactable);
        // The run starts signed in, with Logout shown, Login hidden and both social buttons
        // usable.
        Assert.True(Game.Active(Opt + "/Logout") && !Game.Active(Opt + "/Login"));

        Game.Run("click " + Opt + " Option.OnLogout");
        Assert.True(Game.Active(Opt + "/Login") && !Game.Active(Opt + "/Logout"));
        Assert.False(achievements.interactable || leaderboard.interactable);

        // Two frames pass after OnLogin before the buttons are checked again.
        Game.Run("click " + Opt + " Option.OnLogin", "frames 2");
        Assert.True(Game.Active(Opt + "/Logout") && !Game.Active(Opt + "/Login"));
        Assert.True(achievements.interactable && leaderboard.interactable);

        int from = PlayerLoop.Output.Count;
        // Each handler writes one [PlayGames] line, and the lines are compared in the order the
        // handlers were called.
        Game.Run("click _Director MainMenu.OnOpenAchievements", "click _Director MainMenu.OnOpenReaderBoard");
        Assert.Equal(new[] { "[PlayGames] achievements UI shown", "[PlayGames] leaderboard UI shown" },
            PlayerLoop.Output.Skip(from).Where(l => l.StartsWith("[PlayGames]")));
    }

    [Fact]
    public void LanguageSwitchRefreshesMenuShopRowsAndOptionsInKorean()
    {
        Game.Start();
        // The shop and options are opened, language index 2 is set, the menu and shop texts are
        // refreshed, and the language panel is closed before Option is activated again, after
        // which its labels read Korean.
        Game.Run("frames 2", "click _Director MainMenu.OnShop", "click _Director MainMenu.OnOption",
            "click " + Opt + " Option.OnLanguageSelect", "click UserInfoManager UserInfoManager.SetSelectedLanguageIndex 2",
            "click _Director MainMenu.RefreshUIText", "click MainCanvas/ShopPanel Shop.RefreshUIText",
            "click MainCanvas/OptionPanel/LanguagePanel GameObject.SetActive false", "click " + Opt + " GameObject.SetActive true");
        Assert.Equal("에도 이야기", Game.Text("MainCanvas/Story/Title"));
        // The price keeps the thousands separator in Korean.
        Assert.Equal("12,000 골드", Game.Text("MainCanvas/ShopPanel/PurchaseItem(Clone)/Product"));
        Assert.Equal("구매", Game.Text("MainCanvas/ShopPanel/PurchaseItem(Clone)/Button/Text"));
        Assert.Equal("메뉴", Game.Text(Opt + "/Caption"));
        Assert.Equal("문의하기", Game.Text(Opt + "/CSMail"));
    }

    [Fact]
    public void PauseSchedulesTheDailyReminderOnlyWithPushOnAndResumeCancelsIt()
    {
        Game.Start();
        // With push on by default, pausing schedules one reminder under key 1.
        Game.Run("frames 2", "pause");
        var pushes = IgaworksUnityPluginAOS.LiveOps.ScheduledPushes;
        Assert.Equal(new[] { 1 }, pushes.Keys);
        // The delay is 86400 seconds, one day.
        Assert.Equal(86400, pushes[1].DelaySeconds);
        // The text is whichever of string table entries 170 to 172 was picked.
        Assert.Contains(pushes[1].Text, new[] { 170, 171, 172 }.Select(StringFileLoader.GetInstance().GetString));

        // pushes is read once, so these checks depend on LiveOps keeping the same collection;
        // resume empties it, and with push off a pause adds nothing.
        Game.Run("resume");
        Assert.Empty(pushes);
        Game.Run("click UserInfoManager UserInfoManager.SetIsPushOn false", "pause");
        Assert.Empty(pushes);
    }
}
