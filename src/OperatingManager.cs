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
