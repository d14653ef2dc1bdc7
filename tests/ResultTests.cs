/*
 * These tests cover the result scene. Result seeds the played stage and score through
 * UserInfoManager commands, runs any extra setup, then loads the Result scene. The star gauge and
 * counters fill over frames, and "tap" jumps to their final values. The buttons lead back to the
 * menu, replay the stage or go to the next one. Adbrix events, OpenURL output and the number of
 * Main components show the side effects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultTests
{
    /// <summary>
    /// Prefix that calls a UserInfoManager method through the click command.
    /// </summary>
    const string UIM = "click UserInfoManager UserInfoManager.";

    /// <summary>A fresh run that has just played the stage, then the result screen.</summary>
    static void Result(int stage, int score, params string[] before)
    {
        Game.Start();
        Game.Run("frames 2", UIM + "SetPlayStageData " + stage + " 0", UIM + "SetResultScore " + score);
        // Extra setup runs after the stage data and before the scene loads, so it can change the
        // quest or first-play flag for the same run.
        Game.Run(before);
        Game.Run("load Result");
    }

    /// <summary>
    /// Counts Main components: 1 means a stage's game scene is loaded, 0 means none is.
    /// </summary>
    static int GameMains() { return Object.FindObjectsOfType(typeof(Main)).Length; }

    /// <summary>
    /// On stage 1 a score of 500 fills a third of the gauge, 800 two thirds and 1500 all of it; the
    /// range allows up to 0.07 above each.
    /// </summary>
    [Theory]
    [InlineData(500, 0.33f)]
    [InlineData(800, 0.66f)]
    [InlineData(1500, 1f)]
    public void StarGaugeFillsToTheStarsEarned(int score, float stars)
    {
        Result(1, score);
        Game.Run("frames 45");

        Assert.InRange(Game.Get<Image>("Canvas/StarGauge").fillAmount, stars, stars + 0.07f);
        Assert.Equal(score + " <size=25>pts</size>", Game.Text("Canvas/Score"));
        // A cleared stage 1 pays 50 coins at each of these scores.
        Assert.Equal("50", Game.Text("Canvas/Coin"));
        Assert.True(Game.Active("Canvas/NormalStageBtn"));
    }

    [Fact]
    public void TapSkipsToFinalValuesAndHighScoreIsKeptUnlessBeaten()
    {
        Result(1, 1000);
        // After the tap, 1000 points shows exactly two thirds, and the first score also becomes
        // the high score.
        Game.Run("tap");
        Assert.Equal(0.66f, Game.Get<Image>("Canvas/StarGauge").fillAmount);
        Assert.Equal("1000 <size=25>pts</size>", Game.Text("Canvas/Score"));
        Assert.Equal("1000 <size=25>pts</size>", Game.Text("Canvas/High"));
        Assert.Equal("50", Game.Text("Canvas/Coin"));

        // Escape leaves the scene, and a later 700 shows as the score while 1000 stays the high
        // score both on screen and in the user data.
        Game.Run("key escape", UIM + "SetResultScore 700", "load Result", "tap");
        Assert.Equal("700 <size=25>pts</size>", Game.Text("Canvas/Score"));
        Assert.Equal("1000 <size=25>pts</size>", Game.Text("Canvas/High"));
        Assert.Equal(1000, Game.User.HighScore);
    }

    [Fact]
    public void FailedStageShowsNoCoins()
    {
        Game.Start();
        // The Result scene is rebuilt and then marked as a failure, so the next load shows a
        // failed stage.
        PlayerLoop.RegisterScene("Result", () => { Scenes.ResultScene(); GameObject.Find("Canvas").GetComponent<ResultSceneUIMgr>().IsSuccess = false; });
        Game.Run(UIM + "SetPlayStageData 1 0", UIM + "SetResultScore 2000", "load Result", "frames 25");

        // A failure pays no coins and leaves the gauge empty even at 2000 points, while the score
        // is still shown.
        Assert.Equal("0", Game.Text("Canvas/Coin"));
        Assert.Equal(0f, Game.Get<Image>("Canvas/StarGauge").fillAmount);
        Assert.Equal("2000 <size=25>pts</size>", Game.Text("Canvas/Score"));
    }

    [Fact]
    public void FirstClearShowsTheStageRewardWithoutReviewPrompt()
    {
        // The first-play flag is set before loading; stage 2's reward shows item icon 1 with count
        // 3.
        Result(2, 1000, UIM + "SetFirstPlay true");

        Assert.Equal("UI/icon_item1", Game.Get<Image>("Canvas/RewardInfo/Icon").sprite.name);
        Assert.Equal("x 3", Game.Text("Canvas/RewardInfo/Count"));
        Assert.False(Game.Active("Canvas/ReviewPanel"));
    }

    [Theory]
    [InlineData("OnConfirm", true)]
    [InlineData("OnCancel", false)]
    public void ReviewPromptOpensOnFirstClearOfStage8(string button, bool review)
    {
        // Stage 8 without the first-play flag shows no review panel, and reloading with the flag
        // set opens it.
        Result(8, 5000);
        Assert.False(Game.Active("Canvas/ReviewPanel"));
        Game.Run("key escape", UIM + "SetFirstPlay true", "load Result", "frames 1");

        Assert.Equal("Enjoying the game? Please leave a review.", Game.Text("Canvas/ReviewPanel/Contents"));
        int printed = PlayerLoop.Output.Count;
        // Both buttons close the panel; only Confirm records the review event and opens the store
        // page.
        Game.Run("click Canvas/ReviewPanel Review." + button);
        Assert.False(Game.Active("Canvas/ReviewPanel"));
        Assert.Equal(review, IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.Events.Contains("FirstTimeExperience:gotoreview"));
        Assert.Equal(review, PlayerLoop.Output.Skip(printed).Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.edo2048"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RewardVideoDoublesTheCompletedQuestReward(bool gold)
    {
        // Gold case: the current quest is completed, a new quest is generated from the menu and 60
        // progress is added. Otherwise 30 progress is added to the starting quest.
        string[] quest = gold
            ? new[] { UIM + "QuestComplete", "click _Director MainMenu.GenerateQuest", UIM + "AddQuestProgress 60" }
            : new[] { UIM + "AddQuestProgress 30" };
        Result(1, 1000, quest);
        Game.Run("frames 45");
        Assert.True(Game.Active("Canvas/Quest/Complete"));
        Assert.Equal(gold ? "x 300" : "x 2", Game.Text("Canvas/Quest/RewardAmount"));
        // The starting quest completes at 30/30 for 2 items, and the generated one shows 50/50 for
        // 300 gold even after 60 progress.
        Assert.Equal(gold ? "50 / 50" : "30 / 30", Game.Text("Canvas/Quest/Percent"));

        // After the ad the user holds the shown reward (300 coins, or 2 of item index 1), and the
        // AdsView button is hidden.
        Game.Run("click Canvas ResultSceneUIMgr.OnViewAds", "frames 2");
        Assert.Equal(gold ? 300 : 0, Game.User.NumofCoin);
        Assert.Equal(gold ? 0 : 2, Game.User.NumofItem[1]);
        Assert.False(Game.Active("Canvas/Quest/AdsView"));
    }

    [Fact]
    public void MissionListReturnsToMenuCountingTheCompletedQuest()
    {
        Result(1, 1000, UIM + "AddQuestProgress 30");
        // Going back to the mission list closes the result, counts the completed quest once in
        // CompleteCount[1], moves the quest type from 1 to 2 and shows the NewQuest marker.
        Game.Run("tap", "click Canvas ResultSceneUIMgr.OnMissionList", "frames 2");

        Assert.False(Game.Active("Canvas"));
        Assert.True(Game.Active("MainCanvas/StageList"));
        Assert.Equal(1, Game.User.Quest.CompleteCount[1]);
        Assert.Equal(2, Game.User.Quest.Type);
        Assert.True(Game.Active("MainCanvas/Top/QuestButton/NewQuest"));
    }

    [Fact]
    public void IncompleteQuestIsNotCountedOnLeaving()
    {
        // 29 of 30 leaves the quest incomplete, so leaving counts nothing and the type stays 1.
        Result(1, 1000, UIM + "AddQuestProgress 29");
        Game.Run("tap");
        Assert.False(Game.Active("Canvas/Quest/Complete"));
        Game.Run("key escape");

        Assert.False(Game.Active("Canvas"));
        Assert.Equal(0, Game.User.Quest.CompleteCount[1]);
        Assert.Equal(1, Game.User.Quest.Type);
    }

    [Fact]
    public void ReplayReloadsTheStage()
    {
        Result(3, 1000);
        // Replay closes the result and loads a single game scene for the same stage index 3.
        Game.Run("tap", "click Canvas ResultSceneUIMgr.OnRePlay", "frames 2");

        Assert.False(Game.Active("Canvas"));
        Assert.Equal(1, GameMains());
        Assert.Equal(3, UserInfoManager.GetInstance().GetPlayStageData().Index);
    }

    /// <summary>
    /// Stage 3 moves on to stage 4 and loads a game scene; from stage 9 the index stays 9 and no
    /// game scene loads.
    /// </summary>
    [Theory]
    [InlineData(3, 4, 1)]
    [InlineData(9, 9, 0)]
    public void NextMissionLoadsTheNextStage(int stage, int next, int gameMains)
    {
        Result(stage, 1000);
        Game.Run("tap", "click Canvas ResultSceneUIMgr.OnNextMission", "frames 2");

        Assert.False(Game.Active("Canvas"));
        Assert.Equal(next, UserInfoManager.GetInstance().GetPlayStageData().Index);
        Assert.Equal(gameMains, GameMains());
    }

    [Fact]
    public void EscapeClosesTheQuestPanelBeforeLeaving()
    {
        Result(1, 1000);
        // The first escape only closes the quest panel, and the second one leaves the scene.
        Game.Run("tap", "click Canvas ResultSceneUIMgr.OnQuestInfo", "key escape");
        Assert.True(Game.Active("Canvas"));
        Assert.False(Game.Active("Canvas/QuestPanel"));

        Game.Run("key escape");
        Assert.False(Game.Active("Canvas"));
    }
}
