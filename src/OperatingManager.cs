using UnityEngine;


internal enum eTileType
{
    eTileType_None = 0,
    eTileType_Normal,               // 일반 타일
    eTileType_Mine,                 // 지뢰
}

internal enum eBuildingType
{
    eBuildingType_None = 0,         // 의미 없는 블럭
    eBuildingType_Normal,           // 일반 건물
    eBuildingType_Ninja,            // 닌자, x9 점수 획득
    eBuildingType_Coin,             // 골드 건물, 코인 점수 획득
    eBuildingType_Lake,             // 보너스 판을 벗어나는 불필요한 호수
    eBuildingType_Wall,			    // 벽

}

internal enum eEndConditionType
{
	eEndConditionType_None = 0,
	eEndConditionType_Score,
	eEndConditionType_Build,
	eEndConditionType_Alive,
	eEndConditionType_KillNinja,
	eEndConditionType_DestroyWall,
	eEndConditionType_Infinite_Classic,
	eEndConditionType_Infinite_Edo,
}

/// <summary>
/// Indexes UserInfo.NumofItem. eMax_Numof_InGameItemType sets the array length, so it stays last
/// and new items go before it.
/// </summary>
internal enum eInGameItemType
{
	eInGameItemType_None = 0,
	eInGameItemType_Undo,
	eInGameItemType_Demolition,
	eInGameItemType_ReDevelopment,

	eMax_Numof_InGameItemType,
}

internal enum eRewardItemType
{
	eRewardItemType_None = 0,
	eRewardItemType_Undo,
	eRewardItemType_Demolition,
	eRewardItemType_ReDevelopment,
	eRewardItemType_Gold,
}

internal enum eMoveDirection
{
	eMoveDirection_None = 0,
	eMoveDirection_Left,
	eMoveDirection_Right,
	eMoveDirection_Up,
	eMoveDirection_Down,
}

/// <summary>
/// SelectedLanguageIndex saves these as ints, so existing members must keep their numbers. New
/// languages go before Max_Numof_LanguageIndex, and 0 means none chosen.
/// </summary>
internal enum eLanguageIndex
{
	eLanguageIndex_None = 0,
	eLanguageIndex_English,
	eLanguageIndex_Korean,
	eLanguageIndex_Japanese,
	eLanguageIndex_French,
	eLanguageIndex_Russian,
	eLanguageIndex_Portuguese,
	eLanguageIndex_German,
	eLanguageIndex_Spanish,
	eLanguageIndex_Thai,
	eLanguageIndex_Italian,
	eLanguageIndex_Indonesian,
	eLanguageIndex_Vietnamese,
	eLanguageIndex_Chinese_Simplified,
	eLanguageIndex_Chinese_Traditional,
	eLanguageIndex_Czech,
	eLanguageIndex_Slovakia,
	Max_Numof_LanguageIndex,
}


public enum PoolInflationType
{
	INCREMENT,
	DOUBLE
}

internal enum eQuestLevel
{
    eQuestLevel_Easy,
    eQuestLevel_Normal,
    eQuestLevel_Hard,

    NumofQuestLevel
}

/// <summary>
/// Quest.Type saves these as ints and QuestComplete uses them to index CompleteCount. Existing
/// numbers must not shift, and NumofQuestType stays last as the count (11).
/// </summary>
internal enum eQuestType
{

    /// <summary>
    /// 퀘스트 할당 안된 경우
    /// </summary>
    None = 0,
    /// <summary>
    /// 건물 합치기(맥스 빌딩 레벨 갱신) X회 
    /// </summary>
    CombineBuilding = 1,     
    /// <summary>
    /// 인구수 X명 증가
    /// </summary>
    IncreasePeople,          
    /// <summary>
    /// 닌자 X명 제거
    /// </summary>
    RemoveNinja,             
    /// <summary>
    /// 주위 벽장까지 한번에 붕괴
    /// </summary>
    DestroyWall,             
    /// <summary>
    /// 금!! X개 만들기
    /// </summary>
    MakeGoldenStatue,        
    /// <summary>
    /// 지뢰 이동으로 건물 붕괴 x회
    /// </summary>
    DestroyBuildingByMine,    
    /// <summary>
    /// 지뢰 이동으로 닌자 붕괴 x회
    /// </summary>
    RemoveNinjaByMine,        
    /// <summary>
    /// 금!!으로 고층빌딩 만들기 x개
    /// </summary>
    MakeHighBuildingByGoldenStatue,   
    /// <summary>
    /// 아이템 사용으로 벽붕괴 x회
    /// </summary>
    Destroy3WallbyItem,       
    /// <summary>
    /// 아이템 사용으로 닌자 붕괴 x명
    /// </summary>
    Remove3NinjabyItem,




    NumofQuestType
}

/// <summary>
/// Indexes into the loaded string table. Members after an explicit value count up from it, so
/// inserting one shifts every later index up to the next explicit assignment.
/// </summary>
internal enum eStringIndex
{
	eStringIndex_None = 0,
	eStringIndex_StoryTitle,				// 1
	eStringIndex_StoryDescription,			// 2
	eStringIndex_MissionGoal_Stage = 5,		// 5
	eStringIndex_MissionGoal_Build,			// 6
	eStringIndex_MissionGoal_Population,	// 7
	eStringIndex_MissionGoal_Ninja,			// 8
	eStringIndex_MissionGoal_DestoryWall,	// 9
	eStringIndex_MissionGoal_Operating,		// 10

	eStringIndex_Login,						// 11
	eStringIndex_Logout,					// 12
	eStringIndex_DailyBonus, 				// 13
	eStringIndex_Holding_Gold, 				// 14
	eStringIndex_ShopItem_Gold_1000,		// 15
	eStringIndex_ShopItem_Gold_5500,		// 16
	eStringIndex_ShopItem_Gold_12000,		// 17
	eStringIndex_ShopItem_Gold_39000, 		// 18
	eStringIndex_ShopItem_Gold_70000, 		// 19
	eStringIndex_ShopItem_Gold_150000,		// 20
	eStringIndex_ShopItem_Gold_200,			// 21
	eStringIndex_ShopItem_RewardAds,		// 22
	eStringIndex_ShopItem_Purchase,			// 23

	eStringIndex_Tutorial_1,				// 24
	/// <summary>
	/// Tutorial_1 is 24 and this is 39, so the 16 tutorial strings occupy 24 to 39.
	/// </summary>
	eStringIndex_Tutorial_16 = 39,			// 실제론 15이지만, 담긴 내용은 16개로 만든다.

	eStringIndex_Goal,						// 40
	eStringIndex_Option,					// 41
	eStringIndex_Pause,						// 42

	eStringIndex_LanguageSelect,			// 43
	eStringIndex_Language_English,			// 44

	eStringIndex_Language_Chinese_Simple=57,// 57

	eStringIndex_Exit_Game,					// 58

	eStringIndex_Item_Undo,					// 59
	eStringIndex_Item_Undo_Description,		// 60
	eStringIndex_Item_Demoltion,			// 61
	eStringIndex_Item_Demoltion_Description,// 62
	eStringIndex_Item_Redevelopment,		// 63
	eStringIndex_Item_Redevelopment_Description,// 64

	eStringIndex_EndStage,					// 65

	eStringIndex_Contact_Us, 				// 66
	eStringIndex_ThanksForReview,			// 67
	eStringIndex_Copyright,					// 68

	eStringIndex_Mission_Complete,			// 69
	eStringIndex_Achievement_1,				// 70
	eStringIndex_Achievement_1_Description,	// 71

	eStringIndex_Achievement_14 = 96,		// 96
	eStringIndex_Achievement_14_Description,// 97

	eStringIndex_Stage_Clear,				// 98
	eStringIndex_HighScore,					// 99

	eStringIndex_EndGame_Please_Use_Item = 101,// 101
	eStringIndex_Not_Yet_Finish_Guide,		// 102

	// 무한 플레이 관련 스트링 값.
	eStringIndex_InfiniteStagePanelTitle,			// 103
	eStringIndex_InfiniteStagePanelDisableExplain,	// 104
	eStringIndex_InfiniteStagePanelEnableExplain,	// 105
	eStringIndex_InfiniteStagePanelGameModeClassic,	// 106
	eStringIndex_InfiniteStagePanelGameModeEdo,		// 107
	eStringIndex_MissionGoal_Infinite_Classic,		// 108
	eStringIndex_MissionGoal_Infinite_Classic_Explain,	// 109
	eStringIndex_MissionGoal_Infinite_Edo,			// 110
	eStringIndex_MissionGoal_Infinite_Edo_Explain,	// 111
	
	eStringIndex_Developing,				// 112
	eStringIndex_StartGame,					// 113
	eStringIndex_FirstStageTutorial_Explain1,	// 114
	eStringIndex_FirstStageTutorial_Explain2,	// 115
	eStringIndex_FirstStageTutorial_Explain3,	// 116
	eStringIndex_FirstStageTutorial_Explain4,	// 117

	eStringIndex_FirstStageTutorial_Explain5_1,	// 118
	eStringIndex_FirstStageTutorial_Explain5_2,	// 119

	eStringIndex_FirstStageTutorial_Close,	// 120

	eStringIndex_Language_Czech,			// 121
	eStringIndex_Language_Slovakia,			// 122

	eStringIndex_Language_ShopItemBonus_0,		// 123 Add. to 123 is String Index for eStringIndex_ShopItem_Gold Bonus index
	eStringIndex_Language_ShopItemBonus_500,	// 124 Add. to 124 is String Index for eStringIndex_ShopItem_Gold Bonus index
	eStringIndex_Language_ShopItemBonus_2000,	// 125 Add. to 125 is String Index for eStringIndex_ShopItem_Gold Bonus index
	eStringIndex_Language_ShopItemBonus_9000,	// 126 Add. to 126 is String Index for eStringIndex_ShopItem_Gold Bonus index
	eStringIndex_Language_ShopItemBonus_20000,	// 127 Add. to 127 is String Index for eStringIndex_ShopItem_Gold Bonus index
	eStringIndex_Language_ShopItemBonus_50000,	// 128 Add. to 128 is String Index for eStringIndex_ShopItem_Gold Bonus index

    /// <summary>
    /// 퀘스트 이름
    /// </summary>
    eStringIndex_Quest_Name_Start_Index,
    /// <summary>
    /// Quest names start at 129 with 20 slots, descriptions at 149 with 20 slots, and the clear
    /// text is 169.
    /// </summary>
    eStringIndex_Quest_Description_Start_Index = eStringIndex_Quest_Name_Start_Index + 20,
    eStringIndex_Quest_Clear = eStringIndex_Quest_Description_Start_Index + 20,

	/// <summary>
	/// 푸시 메시지
	/// </summary>
	eStringIndex_PushMessage_StartIndex,
	/// <summary>
	/// Four push messages, 170 to 173 inclusive, followed by the ad strings at 174 to 177.
	/// </summary>
	eStringIndex_PushMessage_LastIndex = eStringIndex_PushMessage_StartIndex + 3,

    eStringIndex_InGameAd_Title,
    eStringIndex_InGameAd_Explain,

    eStringIndex_InfiniteStage_AdReward_Title,
    eStringIndex_InfiniteStage_AdReward_Explain
}
