/*
 * Drives the main menu through Game: each test starts a fresh run, feeds commands through
 * Game.Run, then reads UI state by hierarchy path. The tests cover first-run language choice, the
 * stage list and its pooled cells, scene loads from cells and endless buttons, quest generation
 * and display, the quit dialog under Escape, and the story guide. Progress survives a Restart only
 * through what was saved, so a test that changes progress calls Save before restarting. Tests that
 * depend on random quests seed Random.InitState first, so their outcome is tied to that seed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Stage cells are named by their stage number under this path, with children such as Star1,
    /// Blind and FirstReward.
    /// </summary>
    const string Cells = "MainCanvas/StageList/Content/";

    /// <summary>
    /// Game.Get asserts the object is active, so a missing or hidden path fails with its name
    /// rather than a null reference.
    /// </summary>
    static string Sprite(string path) { return Game.Get<Image>(path).sprite.name; }

    /// <summary>
    /// Counts live Main behaviours, so a second scene load would show up as 2.
    /// </summary>
    static int GameMains() { return Object.FindObjectsOfType(typeof(Main)).Length; }

    /// <summary>
    /// A Korean device keeps the Korean title and shows the terms panel; a Japanese device keeps
    /// the Japanese index yet shows the English title, and the daily bonus panel appears instead of
    /// the terms.
    /// </summary>
    [Theory]
    [InlineData(SystemLanguage.Korean, (int)eLanguageIndex.eLanguageIndex_Korean, "에도 이야기", true)]
    [InlineData(SystemLanguage.Japanese, (int)eLanguageIndex.eLanguageIndex_Japanese, "The Story of Edo", false)]
    public void FirstRunOnOtherDevicesPicksLanguageAndPanel(SystemLanguage device, int index, string title, bool terms)
    {
        Game.Start(device);

        Assert.Equal(index, Game.User.SelectedLanguageIndex);
        Assert.Equal(title, Game.Text("MainCanvas/Story/Title"));
        Assert.Equal(terms, Game.Active("MainCanvas/TermsPanel"));
        Assert.Equal(!terms, Game.Active("MainCanvas/DailyBonusPanel"));
    }

    [Fact]
    public void StageListShowsLocksStarsHighlightAndReusesPooledCells()
    {
        Game.Start();
        // Before any clear, stage 2 still offers its first-clear reward.
        Assert.True(Game.Get<Image>(Cells + "2/FirstReward").enabled);
        // Stage 3 becomes current, stage 1 is cleared with 3 stars and stage 2 with 1; Save is
        // needed because the Restart below keeps only what was written.
        Game.Run("click UserInfoManager UserInfoManager.SetCurrentStageIndex 3",
            "click UserInfoManager UserInfoManager.SetStageClearInfo 1 3",
            "click UserInfoManager UserInfoManager.SetStageClearInfo 2 1",
            "click UserInfoManager UserInfoManager.Save");
        Game.Restart();

        // Only the current stage, 3, gets the highlighted panel; the cleared stage 2 has the plain
        // one.
        Assert.Equal("UI/Stage_panel_01", Sprite(Cells + "3"));
        Assert.Equal("UI/Stage_panel_00", Sprite(Cells + "2"));
        Assert.Equal("UI/icon_star_score", Sprite(Cells + "1/Star3"));
        // A 1-star clear lights Star1 and leaves Star2 unlit.
        Assert.Equal("UI/icon_star_score", Sprite(Cells + "2/Star1"));
        Assert.Equal("UI/icon_star", Sprite(Cells + "2/Star2"));
        Assert.False(Game.Get<Image>(Cells + "2/FirstReward").enabled);
        Assert.True(Game.Get<Button>(Cells + "3").interactable);
        Assert.False(Game.Active(Cells + "3/Blind"));
        // Stage 4 lies past the current stage 3, so it is locked, blinded and shows no stars.
        Assert.False(Game.Get<Button>(Cells + "4").interactable);
        Assert.True(Game.Active(Cells + "4/Blind"));
        Assert.False(Game.Active(Cells + "4/Star1"));
        Assert.Equal("9", Game.Text(Cells + "9/Number"));
        // Nine stages are shown; cell 10 exists only as an inactive pooled cell.
        Assert.False(Game.Active(Cells + "10"));

        Transform content = Game.Get<Transform>("MainCanvas/StageList/Content");
        // Refreshing must reuse the same 30 cell objects rather than create new ones, and it must
        // leave StageList with no extra children.
        var before = Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).gameObject).ToList();
        Game.Run("click _Director MainMenu.RefreshUI");
        var after = Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).gameObject).ToList();
        Assert.Equal(30, after.Count);
        Assert.True(before.All(after.Contains));
        Assert.Equal(2, Game.Get<Transform>("MainCanvas/StageList").childCount);
        Assert.Equal("UI/Stage_panel_01", Sprite(Cells + "3"));
    }

    [Fact]
    public void CellClickLoadsGameMainBehindProgressBarOnce()
    {
        Game.Start();
        Game.Run("click " + Cells + "1 MissionBtn.OnClick");
        Assert.True(Game.Active("MainCanvas/Loading/ProgressBar"));
        // A second cell click and an endless-mode click while the first load is running must not
        // start another load: exactly one Main exists, and the stage data is still stage 1 of type
        // 0 from the first click.
        Game.Run("click " + Cells + "1 MissionBtn.OnClick", "click _Director MainMenu.OnStartInfiniteStageModeClassic", "frames 3");

        Assert.False(Game.Active("MainCanvas/Loading"));
        Assert.True(Game.Active("SceneMain"));
        Assert.Equal(1, GameMains());
        Assert.Equal(1, UserInfoManager.GetInstance().GetPlayStageData().Index);
        Assert.Equal(0, UserInfoManager.GetInstance().GetPlayStageType());
    }

    [Theory]
    [InlineData("OnStartInfiniteStageModeClassic", 10001)]
    [InlineData("OnStartInfiniteStageModeEdo", 10002)]
    public void EndlessButtonsPlayTheirStage(string method, int stage)
    {
        Game.Start();
        // Each endless button plays its own stage number with play type 1; "frames 3" lets the
        // scene load finish.
        Game.Run("click _Director MainMenu." + method, "frames 3");

        Assert.Equal(stage, UserInfoManager.GetInstance().GetPlayStageData().Index);
        Assert.Equal(1, UserInfoManager.GetInstance().GetPlayStageType());
        Assert.Equal(1, GameMains());
    }

    [Fact]
    public void AllClearModeUnlocksEveryStage()
    {
        Game.Start();
        Game.Run("click _Director MainMenu.OnAllClearMode");

        // All-clear mode sets the current stage to 9 and the coins to 100000, which the top bar
        // shows with a thousands separator.
        Assert.Equal(9, Game.User.CurrentStageIndex);
        Assert.Equal(100000, Game.User.NumofCoin);
        Assert.Equal("100,000", Game.Text("MainCanvas/Top/Coin"));
        for (int i = 1; i <= 9; i++)
        {
            Assert.True(Game.Get<Button>(Cells + i).interactable);
        }
        Assert.Equal("UI/Stage_panel_01", Sprite(Cells + "9"));
    }

    [Fact]
    public void FirstTwoQuestsAreFixedThenTableTypesGrowWithCompletions()
    {
        Game.Start();
        QuestData q = Game.User.Quest;
        // Fields are Type, Condition, reward type and reward amount; the first quest and the one
        // after it are fixed whatever the seed.
        Assert.Equal(new[] { 1, 30, 1, 2 }, new[] { q.Type, q.Condition, q.RewadType, q.RewardAmount });

        Game.Run("click UserInfoManager UserInfoManager.QuestComplete", "click _Director MainMenu.GenerateQuest");
        q = Game.User.Quest;
        Assert.Equal(new[] { 2, 50, 4, 300 }, new[] { q.Type, q.Condition, q.RewadType, q.RewardAmount });

        // From here on, quests are random, so the seed makes the twelve draws repeatable.
        Random.InitState(7);
        for (int i = 0; i < 12; i++)
        {
            Game.Run("click UserInfoManager UserInfoManager.QuestComplete", "click _Director MainMenu.GenerateQuest");
            q = Game.User.Quest;
            Assert.InRange(q.Type, 1, 2);
            // The goal grows with past completions of that type: for example, after 2 type-1
            // completions, 30 + 20 × 2 = 70.
            Assert.Equal(q.Type == 1 ? 30 + 20 * q.CompleteCount[1] : 50 + 25 * q.CompleteCount[2], q.Condition);
        }
        // With seed 7, both types must come up more than once, so both growth formulas are
        // exercised.
        Assert.True(q.CompleteCount[1] > 1 && q.CompleteCount[2] > 1);
    }

    [Fact]
    public void QuestsPastStage25ComeFromTheWholeTable()
    {
        Game.Start();
        // The first completion gets past the fixed quests; starting the endless classic stage is
        // what lets later draws reach the rest of the table.
        Game.Run("click UserInfoManager UserInfoManager.QuestComplete", "click _Director MainMenu.GenerateQuest",
            "click _Director MainMenu.OnStartInfiniteStageModeClassic", "frames 3");
        Random.InitState(3);
        var types = new System.Collections.Generic.HashSet<int>();
        for (int i = 0; i < 30; i++)
        {
            Game.Run("click UserInfoManager UserInfoManager.QuestComplete", "click _Director MainMenu.GenerateQuest");
            types.Add(Game.User.Quest.Type);
        }
        // Over 30 seeded draws, at least one type beyond the first three must appear, and none may
        // fall outside 1..10.
        Assert.Contains(types, t => t > 3);
        Assert.True(types.All(t => t >= 1 && t <= 10));
    }

    [Fact]
    public void QuestConditionIsCapped()
    {
        // The saved counts give type 1 a hundred completions, with Type 0 standing for no current
        // quest.
        string counts = string.Concat(new[] { 0, 100, 0, 0, 0, 0, 0, 0, 0, 0, 0 }.Select(c => "<int>" + c + "</int>"));
        Game.Start(SystemLanguage.English, "<UserInfoSerializer><Data><StageClearInfo /><Quest><Type>0</Type><CompleteCount>"
            + counts + "</CompleteCount></Quest></Data></UserInfoSerializer>");
        Random.InitState(1);
        // Seed 1 is relied on to draw type 1 within ten rounds; if it does not, the assertions
        // below fail.
        for (int i = 0; i < 10 && Game.User.Quest.Type != 1; i++)
        {
            Game.Run("click UserInfoManager UserInfoManager.QuestComplete", "click _Director MainMenu.GenerateQuest");
        }

        Assert.Equal(1, Game.User.Quest.Type);
        // Uncapped, the goal would be 30 + 20 × 100 = 2030; the test expects the cap of 1200.
        Assert.Equal(1200, Game.User.Quest.Condition);
        Assert.Equal(12, Game.User.Quest.RewardAmount);
    }

    [Fact]
    public void QuestPanelShowsCurrentQuestWithProgressCappedAtGoal()
    {
        Game.Start();
        // 12 progress toward a goal of 30 gives the text 12 / 30 and a gauge of 12/30 = 0.4,
        // checked to three decimals.
        Game.Run("click UserInfoManager UserInfoManager.AddQuestProgress 12", "click _Director MainMenu.OnQuest");

        Assert.Equal("Build Higher", Game.Text("MainCanvas/QuestPanel/QuestName"));
        Assert.Equal("x 2", Game.Text("MainCanvas/QuestPanel/RewardAmount"));
        Assert.Equal("12 / 30", Game.Text("MainCanvas/QuestPanel/Percent"));
        Assert.Equal(0.4f, Game.Get<Image>("MainCanvas/QuestPanel/Gauge").fillAmount, 3);
        Assert.Equal("UI/icon_item1", Sprite("MainCanvas/QuestPanel/RewardIcon"));

        // Total progress of 12 + 40 = 52 is shown capped at the goal, as 30 / 30 with a full
        // gauge.
        Game.Run("click UserInfoManager UserInfoManager.AddQuestProgress 40", "click _Director MainMenu.OnQuest");
        Assert.Equal("30 / 30", Game.Text("MainCanvas/QuestPanel/Percent"));
        Assert.Equal(1f, Game.Get<Image>("MainCanvas/QuestPanel/Gauge").fillAmount);
    }

    [Fact]
    public void EscapeOpensQuitDialogOnlyWithNoPanelOpen()
    {
        Game.Start();
        // Escape must not open the quit dialog while any other panel is open: first the daily
        // bonus, then options, then the quest panel.
        Game.Run("key escape");
        Assert.False(Game.Active("MainCanvas/QuitPanel"));
        Game.Run("click MainCanvas/DailyBonusPanel GameObject.SetActive false", "click _Director MainMenu.OnOption", "key escape");
        Assert.False(Game.Active("MainCanvas/QuitPanel"));
        Game.Run("click _Director MainMenu.OnQuest", "key escape");
        Assert.False(Game.Active("MainCanvas/QuitPanel"));

        // With every panel closed, Escape opens the dialog; the extra frame is needed before its
        // caption is checked.
        Game.Run("key escape", "frames 1");
        Assert.Equal("Exit Game", Game.Text("MainCanvas/QuitPanel/QuitGame/Caption"));
        Game.Run("click MainCanvas/QuitPanel/QuitGame QuitGame.OnCancel");
        Assert.False(Game.Active("MainCanvas/QuitPanel"));
        Assert.False(PlayerLoop.QuitRequested);

        // A fresh run checks that confirming sets QuitRequested, where cancelling above left it
        // false.
        Game.Start();
        Game.Run("click MainCanvas/DailyBonusPanel GameObject.SetActive false", "key escape", "frames 1",
            "click MainCanvas/QuitPanel/QuitGame QuitGame.OnConfirm");
        Assert.True(PlayerLoop.QuitRequested);
    }

    [Fact]
    public void QuitDialogCancelledAtOnceOpensAgainOnTheNextEscape()
    {
        Game.Start();
        // Cancelling in the same run of commands must still let the very next Escape open the
        // dialog again.
        Game.Run("click MainCanvas/DailyBonusPanel GameObject.SetActive false", "key escape",
            "click MainCanvas/QuitPanel/QuitGame QuitGame.OnCancel");
        Assert.False(Game.Active("MainCanvas/QuitPanel"));
        Game.Run("key escape");
        Assert.True(Game.Active("MainCanvas/QuitPanel"));
    }

    [Fact]
    public void EscapeDuringAStageAndOnTheResultScreenOpensNoQuitDialog()
    {
        Game.Start();
        // The panel is held directly because Game.Active finds only active objects, and MainCanvas
        // is gone while a stage runs.
        GameObject quit = Game.Get<MainMenu>("_Director").QuitPanel;
        Game.Run("click MainCanvas/DailyBonusPanel GameObject.SetActive false", "click " + Cells + "1 MissionBtn.OnClick", "frames 4", "key escape");
        Assert.False(Game.Active("MainCanvas") || quit.activeSelf);

        // After the result screen is left, the first Escape still opens nothing, even though the
        // menu's coin display is back; only the second Escape opens the dialog.
        Game.Run("click UserInfoManager UserInfoManager.SetResultScore 900", "load Result", "frames 60", "key escape");
        Assert.False(Game.Active("Canvas") || quit.activeSelf);
        Assert.True(Game.Active("MainCanvas/Top/Coin"));
        Game.Run("key escape");
        Assert.True(quit.activeSelf);
    }

    [Fact]
    public void StoryGuidePagesThroughSixteenPagesAndCloses()
    {
        Game.Start();
        Game.Run("click _Director MainMenu.OnOpenStory");
        // Each tap turns one page: 1 + 1 + 14 taps brings it to page 16, and one more tap closes
        // the guide.
        Assert.Equal("1 / 16", Game.Text("MainCanvas/GuidePanel/PageNumber"));
        Assert.StartsWith("Swipe up", Game.Text("MainCanvas/GuidePanel/Page"));
        Game.Run("tap");
        Assert.Equal("2 / 16", Game.Text("MainCanvas/GuidePanel/PageNumber"));
        for (int i = 0; i < 14; i++) Game.Run("tap");
        Assert.Equal("16 / 16", Game.Text("MainCanvas/GuidePanel/PageNumber"));
        Assert.StartsWith("Clear stages", Game.Text("MainCanvas/GuidePanel/Page"));
        Game.Run("tap");
        Assert.False(Game.Active("MainCanvas/GuidePanel"));

        // Escape closes an open guide without also opening the quit dialog.
        Game.Run("click _Director MainMenu.OnOpenStory", "tap", "key escape");
        Assert.False(Game.Active("MainCanvas/GuidePanel"));
        Assert.False(Game.Active("MainCanvas/QuitPanel"));

        Game.Run("click _Director MainMenu.OnOpenInfiniteStageGuidePanel");
        Assert.True(Game.Active("MainCanvas/InfiniteStageGuidePanel"));
    }
}
