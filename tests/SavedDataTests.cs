/*
 * These tests cover the save file: first-run defaults, a value saved and loaded back, older saves
 * that lack fields or have short arrays, daily-login timing, achievement reports for building
 * levels, and the XMLManager lookup helpers. Save builds a minimal save document that Game.Start
 * receives as the existing file, and Ints writes int arrays as the serializer's <int> elements.
 * Results are read from the file text, Game.User, UserInfoManager and the scene.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class SavedDataTests
{
    /// <summary>A save file as XMLManager.SaveData writes it, holding only the given fields.</summary>
    static string Save(string fields, string stars = "")
    {
        // StageClearInfo is always written first, even when empty; the other fields are added as
        // raw XML.
        return "<?xml version=\"1.0\" encoding=\"utf-8\"?><UserInfoSerializer><Data><StageClearInfo>" + stars
            + "</StageClearInfo>" + fields + "</Data></UserInfoSerializer>";
    }

    static string Ints(params int[] values) { return string.Concat(values.Select(v => "<int>" + v + "</int>")); }

    /// <summary>
    /// A Korean device gets the Korean index with the terms flag false; German gets German with
    /// true; Thai, which has no index of its own, falls back to English with true.
    /// </summary>
    [Theory]
    [InlineData(SystemLanguage.Korean, (int)eLanguageIndex.eLanguageIndex_Korean, false)]
    [InlineData(SystemLanguage.German, (int)eLanguageIndex.eLanguageIndex_German, true)]
    [InlineData(SystemLanguage.Thai, (int)eLanguageIndex.eLanguageIndex_English, true)]
    public void FirstRunWritesTheDeviceLanguageAndTermsFlag(SystemLanguage device, int language, bool terms)
    {
        Game.Start(device);
        string file = File.ReadAllText(Game.SavePath);

        Assert.Contains("<SelectedLanguageIndex>" + language + "</SelectedLanguageIndex>", file);
        Assert.Contains("<IsConfirmTerms>" + (terms ? "true" : "false") + "</IsConfirmTerms>", file);
    }

    [Fact]
    public void SavedDataLoadsBack()
    {
        Game.Start();
        // The coin value is saved explicitly before the restart, and the top bar shows it with a
        // thousands separator.
        Game.Run("click UserInfoManager UserInfoManager.SetNumofCoin 1234", "click UserInfoManager UserInfoManager.Save");
        Game.Restart();

        Assert.Equal(1234, Game.User.NumofCoin);
        Assert.Equal("1,234", Game.Text("MainCanvas/Top/Coin"));
    }

    [Theory]
    [InlineData("", true)]
    [InlineData("<IsPushOn>false</IsPushOn>", false)]
    public void OlderSaveIsResizedAndPushDefaultsOn(string push, bool pushOn)
    {
        // The old save has 5 stage entries and 3 item counts; loading pads StageClearInfo to 300
        // and NumofItem to 4 with zeros and keeps the existing values.
        Game.Start(SystemLanguage.English, Save("<CurrentStageIndex>4</CurrentStageIndex><NumofItem>" + Ints(0, 5, 6) + "</NumofItem>" + push, Ints(0, 3, 2, 1, 0)));

        UserInfo user = Game.User;
        Assert.Equal(300, user.StageClearInfo.Length);
        Assert.Equal(new[] { 0, 3, 2, 1, 0, 0 }, user.StageClearInfo.Take(6));
        Assert.Equal(new[] { 0, 5, 6, 0 }, user.NumofItem);
        // A missing IsPushOn loads as on, and an explicit false is kept.
        Assert.Equal(pushOn, user.IsPushOn);
        // The star sprite on stage button 3 shows that the loaded clear data reaches the menu.
        Assert.Equal("UI/icon_star_score", Game.Get<UnityEngine.UI.Image>("MainCanvas/StageList/Content/3/Star1").sprite.name);
    }

    [Theory]
    [InlineData(-1.0, true)]
    [InlineData(0.0, false)]
    [InlineData(1.0, false)]
    public void DailyLoginOpensOncePerDay(double days, bool enabled)
    {
        // Halfway between midnight and now (05:00 at 10:00), so offsets of whole days land on the
        // intended calendar days and the same-day time is not in the future.
        DateTime today = DateTime.Today.AddTicks((DateTime.Now - DateTime.Today).Ticks / 2);
        string last = XmlConvert.ToString(today.AddDays(days), XmlDateTimeSerializationMode.RoundtripKind);
        Game.Start(SystemLanguage.English, Save("<LastPlayedTime>" + last + "</LastPlayedTime><IsConfirmTerms>true</IsConfirmTerms>"));

        Assert.Equal(enabled, UserInfoManager.GetInstance().GetIsEnableDailyLogin());
        Assert.Equal(enabled, Game.Active("MainCanvas/DailyBonusPanel"));
    }

    [Fact]
    public void SetDailyLoginCountsAndStampsNow()
    {
        Game.Start();
        // A fresh start allows the daily login; SetDailyLogin counts it, stamps the current time
        // and turns the bonus off for the day.
        Assert.True(UserInfoManager.GetInstance().GetIsEnableDailyLogin());
        Game.Run("click UserInfoManager UserInfoManager.SetDailyLogin");

        Assert.Equal(1, Game.User.DailyLoginNum);
        Assert.InRange((DateTime.Now - Game.User.LastPlayedTime).TotalSeconds, 0, 5);
        Assert.False(UserInfoManager.GetInstance().GetIsEnableDailyLogin());
    }

    [Fact]
    public void NewBuildingLevelsReportOnlyTheirOwnAchievement()
    {
        Game.Start();
        // Level 11 reports only the Kumamoto castle achievement, then 13 adds Edo castle, and 12
        // afterwards adds nothing and leaves the high level at 13.
        Game.Run("frames 2", "click UserInfoManager UserInfoManager.SetHighLevelBuilding 11");
        Assert.Equal(new[] { GPGSIds.achievement_kumamoto_castle }, PlayGamesPlatform.Instance.ReportedAchievements);

        Game.Run("click UserInfoManager UserInfoManager.SetHighLevelBuilding 13", "click UserInfoManager UserInfoManager.SetHighLevelBuilding 12");
        Assert.Equal(new[] { GPGSIds.achievement_kumamoto_castle, GPGSIds.achievement_edo_castle }, PlayGamesPlatform.Instance.ReportedAchievements);
        Assert.Equal(13, Game.User.HighLevelBuilding);
    }

    [Fact]
    public void XmlHelpersCheckFilesResourcesAndBundles()
    {
        Game.Start();
        // The external check returns false for a missing element or a missing file; the internal
        // check returns an object that is cast to bool.
        Assert.True(XMLManager.CheckXMLElementByExternalPath("userInfo.xml", "IsPushOn"));
        Assert.False(XMLManager.CheckXMLElementByExternalPath("userInfo.xml", "NoSuchElement"));
        Assert.False(XMLManager.CheckXMLElementByExternalPath("noSuchFile.xml", "IsPushOn"));
        Assert.True((bool)XMLManager.CheckXMLElementByInternalPath("stagedata", "NormalStages"));
        Assert.False((bool)XMLManager.CheckXMLElementByInternalPath("stagedata", "NoSuchElement"));

        // The stage table is copied into a new temp folder, loaded through
        // AssetBundle.LoadFromFile, and the folder is deleted afterwards even if an assert fails.
        string folder = Path.Combine(Path.GetTempPath(), "bundle" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            File.Copy(Application.dataPath + "/Resources/stagedata.xml", Path.Combine(folder, "stagedata.xml"));
            var table = (StageFileLoader.StageTable)XMLManager.LoadDataByAssetBundle(AssetBundle.LoadFromFile(folder), typeof(StageFileLoader.StageTable));

            // The table holds 9 normal stages, where the second grants 3 items on first clear, and
            // two infinite stages indexed 10001 and 10002.
            Assert.Equal(9, table.NormalStages.Length);
            Assert.Equal(3, table.NormalStages[1].FirstRewardItemCount);
            Assert.Equal(new[] { 10001, 10002 }, table.InfiniteStages.Select(s => s.Index));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
