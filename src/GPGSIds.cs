/// <summary>
/// Play Games achievement and leaderboard IDs. SetHighLevelBuilding maps building levels 11 to 20
/// to these achievements. Each value must match an ID registered with Play Games.
/// </summary>
public static class GPGSIds {
    public const string achievement_clear_50 = "YOUR_ACHIEVEMENT_ID_CLEAR_50";
    public const string achievement_delorean = "YOUR_ACHIEVEMENT_ID_DELOREAN";
    public const string achievement_edo_castle = "YOUR_ACHIEVEMENT_ID_EDO_CASTLE";
    public const string achievement_osaka_castle = "YOUR_ACHIEVEMENT_ID_OSAKA_CASTLE";
    public const string achievement_tondekeman = "YOUR_ACHIEVEMENT_ID_TONDEKEMAN";
    public const string leaderboard_high_score = "YOUR_LEADERBOARD_ID_HIGH_SCORE";
    public const string achievement_himeji_castle = "YOUR_ACHIEVEMENT_ID_HIMEJI_CASTLE";
    public const string achievement_clear_200 = "YOUR_ACHIEVEMENT_ID_CLEAR_200";
    public const string achievement_clear_100 = "YOUR_ACHIEVEMENT_ID_CLEAR_100";
    public const string leaderboard_stage_clear = "YOUR_LEADERBOARD_ID_STAGE_CLEAR";
    public const string achievement_future_walker = "YOUR_ACHIEVEMENT_ID_FUTURE_WALKER";
    public const string achievement_clear_150 = "YOUR_ACHIEVEMENT_ID_CLEAR_150";
    public const string achievement_futurama = "YOUR_ACHIEVEMENT_ID_FUTURAMA";
    public const string achievement_kumamoto_castle = "YOUR_ACHIEVEMENT_ID_KUMAMOTO_CASTLE";
    public const string achievement_the_tardis = "YOUR_ACHIEVEMENT_ID_THE_TARDIS";
    public const string achievement_pandoras_box = "YOUR_ACHIEVEMENT_ID_PANDORAS_BOX";
}
