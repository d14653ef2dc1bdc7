/*
 * Starts the game with English as the device language, runs "frames 2", then checks the first-run
 * screen, the stored language choice and that a save file now exists.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstRunShowsTheMenuInTheDeviceLanguageWithTheDailyBonus()
    {
        Game.Start(SystemLanguage.English);
        Game.Run("frames 2");

        Assert.Equal("0", Game.Text("MainCanvas/Top/Coin"));
        // Only checks that the title is non-empty, so any text passes.
        Assert.NotEqual("", Game.Text("MainCanvas/Story/Title"));
        Assert.Equal("1", Game.Text("MainCanvas/StageList/Content/1/Number"));
        Assert.True(Game.Active("MainCanvas/Top/QuestButton/NewQuest"));
        Assert.True(Game.Active("MainCanvas/DailyBonusPanel"));
        // On first run the daily bonus panel must be active while the terms panel stays hidden.
        Assert.False(Game.Active("MainCanvas/TermsPanel"));
        Assert.Equal((int)eLanguageIndex.eLanguageIndex_English, Game.User.SelectedLanguageIndex);
        Assert.True(System.IO.File.Exists(Game.SavePath));
    }
}
