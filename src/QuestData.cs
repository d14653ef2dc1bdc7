using UnityEngine;

/// <summary>
/// Only this constructor allocates CompleteCount, with a slot per eQuestType. A default QuestData leaves it null.
/// </summary>
public struct QuestData
{
    public int Type;
    public int Condition;
    public int AchievementProgress;
    public int RewadType;
    public int RewardAmount;
    public int[] CompleteCount;
    
    public QuestData(int type, int condition, int achievement, int rewardtype, int rewardamount)
    {
        Type = type;
        Condition = condition;
        AchievementProgress = achievement;
        RewadType = rewardtype;
        RewardAmount = rewardamount;
        CompleteCount = new int[(int)eQuestType.NumofQuestType];
    }
}
