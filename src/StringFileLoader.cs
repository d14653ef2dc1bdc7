using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The game's text table: one Resources/Strings/[Language].xml per language, named by the
/// eLanguageIndex member without its prefix (English, Korean). A language without a file uses
/// English. The component sits on the scene's manager object.
/// </summary>
public class StringFileLoader : MonoBehaviour
{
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
        eStringIndex_InfiniteStage_AdReward_Explain,
        eStringIndex_Menu,                      // 178
        eStringIndex_Use,                       // 179

        // Names the callers use for strings above; each equals the string it means.
        eStringIndex_Language_Shop_Balance = eStringIndex_Holding_Gold,         // 14
        eStringIndex_Language_Review_Contents = eStringIndex_ThanksForReview,   // 67
        eStringIndex_Language_Quest_Clear = eStringIndex_Quest_Clear,           // 169
    }

    /// <summary>
    /// A string file: a StringTable root holding one S element per string, e.g. S Index="1".
    /// </summary>
    public class StringTable
    {
        [XmlElement("S")] public Entry[] Entries;
    }

    public class Entry
    {
        [XmlAttribute] public int Index;
        [XmlText] public string Text;
    }

    static StringFileLoader Instance;

    /// <summary>
    /// The current language's strings by index; null until the first GetString or SetLanguageIndex.
    /// </summary>
    Dictionary<int, string> m_Strings;

    public static StringFileLoader GetInstance()
    {
        return Instance;
    }

    void Awake()
    {
        if (Instance != this && Instance != null)
        {
            Destroy(this);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Switches to an eLanguageIndex value (as int) and loads its strings.
    /// </summary>
    public void SetLanguageIndex(int languageIndex)
    {
        string name = ((eLanguageIndex)languageIndex).ToString().Replace("eLanguageIndex_", "");
        StringTable table = XMLManager.LoadDataByInternalPath("Strings/" + name, typeof(StringTable)) as StringTable;
        if (table == null)
            table = XMLManager.LoadDataByInternalPath("Strings/English", typeof(StringTable)) as StringTable;

        m_Strings = new Dictionary<int, string>();
        if (table != null && table.Entries != null)
        {
            foreach (Entry entry in table.Entries)
                m_Strings[entry.Index] = entry.Text ?? "";
        }
    }

    /// <summary>
    /// The string of the current language, "" for an index it lacks. The first call takes the
    /// language from the user's saved SelectedLanguageIndex.
    /// </summary>
    public string GetString(int index)
    {
        if (m_Strings == null)
            SetLanguageIndex(UserInfoManager.GetInstance().GetUserInfo().SelectedLanguageIndex);

        string text;
        return m_Strings.TryGetValue(index, out text) ? text : "";
    }
}
