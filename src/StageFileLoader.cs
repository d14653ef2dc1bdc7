using UnityEngine;

/// <summary>
/// One board cell: a tile type plus a building type and level.
/// </summary>
public struct TileData
{
    public int TileType;
    public int BuildingType;
    public int BuildingLevel;
    public TileData(int tiletype, int buildingtype, int buildinglevel)
    {
        TileType = tiletype;
        BuildingLevel = buildinglevel;
        BuildingType = buildingtype;
    }
}

public struct StageData
{
    public int Index;
    public int TileSize;
    public int TutorialStartIndex;
    public int TutorialPageCount;

    public int EndConditionMainType;
    public int EndConditionSub1;
    public int EndConditionSub2;

    public TileData[] StartTileArr;

    public int TileCandidateCount;
    public TileData[] CandidateTileArr;
    public int[] CandidateTileRatioArr;

    public int RewardGold;
    public int FirstRewardItemType;
    public int FirstRewardItemCount;

    public int ClearConditionScore1;
    public int ClearConditionScore2;

    public TileData FixedTile;
    public int FixedTileCoolTime;

    public StageData(
        int index,
        int tilesize,
        int tutorialstartindex,
        int tutorialpagecount,

        int endconditiontype,
        int endconditionsub1,
        int endconditionsub2,

        int tilecandidatecount,

        int rewardgold,
        int rewardItemtype,
        int rewardItemCount,

        int clearconditionscore1,
        int clearconditionscore2,

        TileData fixedtile,
        int fixedtilecooltime)
    {
        Index = index;
        TileSize = tilesize;
        TutorialStartIndex = tutorialstartindex;
        TutorialPageCount = tutorialpagecount;
        // endconditiontype is stored as EndConditionMainType, which MissionBtn uses to pick the
        // stage icon.
        EndConditionMainType = endconditiontype;
        EndConditionSub1 = endconditionsub1;
        EndConditionSub2 = endconditionsub2;

        // The board is square, so TileSize 4 gives 16 start tiles. The entries are left at default
        // for the caller to fill.
        StartTileArr = new TileData[TileSize * TileSize];

        TileCandidateCount = tilecandidatecount;
        // Both arrays are sized by TileCandidateCount, so they always match in length. A negative
        // count throws here.
        CandidateTileArr = new TileData[TileCandidateCount];
        CandidateTileRatioArr = new int[TileCandidateCount];

        RewardGold = rewardgold;
        // MissionBtn shows its first reward marker when this is above zero.
        FirstRewardItemType = rewardItemtype;
        FirstRewardItemCount = rewardItemCount;

        ClearConditionScore1 = clearconditionscore1;
        ClearConditionScore2 = clearconditionscore2;

        FixedTile = fixedtile;
        FixedTileCoolTime = fixedtilecooltime;
    }
}

/// <summary>
/// The stage table, read once from Resources/stagedata.xml. Type 0 holds the normal stages
/// (Index 1, 2, ...), type 1 the endless stages (10001 classic, 10002 Edo).
/// </summary>
public class StageFileLoader
{
    /// <summary>
    /// The file's form: a StageTable root with NormalStages and InfiniteStages lists of StageData,
    /// each public field of StageData (and TileData) an element of that name.
    /// </summary>
    public class StageTable
    {
        public StageData[] NormalStages;
        public StageData[] InfiniteStages;
    }

    static StageFileLoader Instance;

    /// <summary>
    /// Stages by type; null until Init has loaded the file.
    /// </summary>
    StageData[][] m_Stages;

    public static StageFileLoader GetInstance()
    {
        if (Instance == null)
            Instance = new StageFileLoader();
        return Instance;
    }

    /// <summary>
    /// Loads the table on the first call; later calls keep what was loaded.
    /// </summary>
    public void Init()
    {
        if (m_Stages != null)
            return;

        StageTable table = XMLManager.LoadDataByInternalPath("stagedata", typeof(StageTable)) as StageTable;
        if (table == null)
        {
            Debug.Log("StageFileLoader: stagedata not found");
            return;
        }

        m_Stages = new StageData[][]
        {
            table.NormalStages ?? new StageData[0],
            table.InfiniteStages ?? new StageData[0],
        };
    }

    StageData[] GetStages(int type)
    {
        Init();
        if (m_Stages == null || type < 0 || type >= m_Stages.Length)
            return new StageData[0];
        return m_Stages[type];
    }

    public int GetStageCount(int type)
    {
        return GetStages(type).Length;
    }

    /// <summary>
    /// The stage of that type with this Index, or default(StageData) if there is none.
    /// </summary>
    public StageData GetStageDataByStageIndex(int index, int type)
    {
        foreach (StageData data in GetStages(type))
        {
            if (data.Index == index)
                return data;
        }
        return default(StageData);
    }
}
