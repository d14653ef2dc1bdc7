/// <summary>
/// eItemType is numbered as eRewardItemType, since NumofItem and the reward code index by both.
/// </summary>
public static class ConstDef
{
    public enum eItemType
    {
        eItemType_None = 0,
        eItemType_Time,
        eItemType_BlockPop,
        eItemType_Puzzle,
        eItemType_Gold,
    }

    public enum eSoundType
    {
        eSoundType_Btn = 0,
        eSoundType_Battle,
        eSoundType_Max,
    }

    public enum eGameMode
    {
        eGameMode_Normal = 0,
        eGameMode_Infinite = 1,
    }
}

/// <summary>
/// Numbered as eQuestType: both index CompleteCount and the quest strings.
/// </summary>
public enum QuestType
{
    enumNone = 0,
    enumSwipe,
    enumScore,
    enumMergeSum,
    enumMergeScore,
    enumMergeNumber,
    enumBonusSum,
    enumBonusScore,
    enumBonusSize,
    enumWaveSum,
    enumWaveSize,

    enumMax
}

/// <summary>
/// Values are reward item types (eRewardItemType), as RewadType is read.
/// </summary>
public enum QuestRewardType
{
    enumGem = 2,
    enumItem = 3,
    enumCoin = 4,
}
