using UnityEngine;
using System;

using System.Collections.Generic;

/// <summary>
/// The saved player record. It is a struct, so GetUserInfo hands out a copy that later setters do
/// not change. The arrays inside that copy are still the same array objects, so changes to their
/// contents do show through.
/// </summary>
public struct UserInfo
{
    public int HighScore;
    public int CurrentStageIndex;
    /// <summary>
    /// Indexed by stage index, this holds what SetStageClearInfo stores for each stage. It has
    /// exactly 300 slots, because the constructor creates it that way and Load resizes saved arrays
    /// to match.
    /// </summary>
    public int[] StageClearInfo;

    public int NumofCoin;
    /// <summary>
    /// Indexed by the int value of eInGameItemType. Slot 0 (None) is never filled by the
    /// constructor and stays zero.
    /// </summary>
    public int[] NumofItem;

    public int SelectedLanguageIndex;

    public bool IsBGMSoundOn;
    public bool IsEffectSoundOn;

    public bool IsPushOn;

    /// <summary>
    /// SetDailyLogin stamps this, and GetIsEnableDailyLogin compares the current time against it.
    /// The default DateTime is the minimum value, so the first check on a new profile passes.
    /// </summary>
    public DateTime LastPlayedTime;
    public int DailyLoginNum;
    
    public bool IsConfirmTerms;
    /// <summary>
    /// The highest building level reached so far. SetHighLevelBuilding only ever raises it.
    /// </summary>
    public int HighLevelBuilding;

    // 퀘스트 정보
    public QuestData Quest;


    // 유 저 기 본 정 보
    public UserInfo( int highscore, int currentstageindex, 
                    int coin, int item_undo, int item_demolition, int item_redevelopment, 
                    int selectedlanguageindex, 
                    bool bgmon, bool effectsoundon, bool push,
                    DateTime lastplayedtime, int dailyLoginNum, bool isConfirmAgreement, int isHighLevelBuilding)
    {
        HighScore = highscore;
        CurrentStageIndex = currentstageindex;
        // Fixed at 300 entries. Load copies shorter or longer saved arrays into an array of this
        // size.
        StageClearInfo = new int[300];

        NumofCoin = coin;
        // eMax_Numof_InGameItemType is 4, so indices 0 to 3 exist and each item type's int value
        // is its slot.
        NumofItem = new int[(int)eInGameItemType.eMax_Numof_InGameItemType];
        NumofItem[(int)eInGameItemType.eInGameItemType_Undo] = item_undo;
        NumofItem[(int)eInGameItemType.eInGameItemType_Demolition] = item_demolition;
        NumofItem[(int)eInGameItemType.eInGameItemType_ReDevelopment] = item_redevelopment;

        SelectedLanguageIndex = selectedlanguageindex;

        IsBGMSoundOn = bgmon;
        IsEffectSoundOn = effectsoundon;

        IsPushOn = push;


        LastPlayedTime = lastplayedtime;
        DailyLoginNum = dailyLoginNum;
        
        IsConfirmTerms = isConfirmAgreement;
        HighLevelBuilding = isHighLevelBuilding;

        this.Quest = new QuestData(0, 0, 0, 0, 0);
    }

}

public class UserInfoManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance that runs Awake. It stays null until then.
    /// </summary>
    private static UserInfoManager Instance;
    /// <summary>
    /// The object XmlSerializer reads and writes as a whole. Its parameterless constructor fills in
    /// defaults before any values from the file are applied.
    /// </summary>
    public class UserInfoSerializer
    {
        public UserInfo Data;

        public UserInfoSerializer()
        {
            // Defaults: stage index 1, no coins or items, language index 0 (None), music, effects
            // and push on, minimum last-played time, terms not confirmed, highest building level
            // 1.
            Data = new UserInfo(0, 1, 0, 0, 0, 0, 0, true, true, true, new DateTime(), 0, false, 1);
        }
    }

    const string UserInfoFileName = "userInfo.xml";

    
    /// <summary>
    /// Building levels newly reached since the last ClearNewLevelBuildingIndex, in the order they
    /// were reached. This list is never saved.
    /// </summary>
    private List<int> m_NewBuildingIndex = new List<int>();

    /// <summary>
    /// Stays false until Load finishes. Save checks it, so default data can never overwrite the
    /// file before the file has been read.
    /// </summary>
    private bool isLoaded = false;

    private UserInfoSerializer UserInfoData;

    #region 게임 내 유동적으로 변하는 데이터들
    private StageData m_PlayStageData;
    private int m_PlayStageType;
    private int m_ResultScore;
    private bool m_IsFirstPlay;

    /// <summary>
    /// 퀘스트 이전 최대 달성치 기록, intt.max
    /// </summary>
    private int m_QuestBeforeAchieve;
    #endregion


    #region 광고 데이터

    /// <summary>
    /// 리워드 광고 수령 여부
    /// </summary>
    private bool m_IsViewRewardAdsInfinityMode;

    #endregion

    public static UserInfoManager GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// Only the first instance is kept, and it survives scene loads. A later duplicate destroys
    /// only its own component. The duplicate's OnDestroy calls Save, but that does nothing because
    /// the duplicate never loaded.
    /// </summary>
    void Awake()
    {
        if (Instance != this && Instance != null)
        {
            Destroy(this);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
    }

    /// <summary>
    /// Writes the data to disk whenever the kept instance is destroyed, for example when the
    /// application shuts down.
    /// </summary>
    void OnDestroy()
    {
        Save();
    }


    /// <summary>
    /// Skips loading if Init was already called from elsewhere before Start.
    /// </summary>
    void Start()
    {
        if (!isLoaded)
            Init();
    }

    void Update()
    {
        
    }

    /// <summary>
    /// The defaults must exist before Load, because Load uses their arrays as templates when
    /// resizing and keeps them when no file exists. Calling Init again reloads from disk and drops
    /// any unsaved changes.
    /// </summary>
    public void Init()
    {
        UserInfoData = new UserInfoSerializer();
        Load();
    }


    /// <summary>
    /// Writes the whole record to userInfo.xml, replacing the file. Before the first load, this
    /// does nothing.
    /// </summary>
    public void Save()
    {
        if (isLoaded)
            XMLManager.SaveData(UserInfoFileName, UserInfoData);
    }

    void Load()
    {
        // Returns null when userInfo.xml does not exist yet, which sends control to the first-run
        // branch.
        var loadData = (UserInfoSerializer)XMLManager.LoadDataByExternalPath(UserInfoFileName, typeof(UserInfoSerializer));

        if (loadData != null)
        {
            // Brings the saved stage array to the current length. For example, 200 saved entries
            // fill slots 0 to 199 of the 300-entry default and the rest stay zero. With 400 saved
            // entries, only the first 300 are kept. A missing array becomes the all-zero default.
            if (loadData.Data.StageClearInfo == null || loadData.Data.StageClearInfo.Length != UserInfoData.Data.StageClearInfo.Length)
            {
                if (loadData.Data.StageClearInfo != null)
                    Array.Copy(loadData.Data.StageClearInfo, UserInfoData.Data.StageClearInfo, Math.Min(loadData.Data.StageClearInfo.Length, UserInfoData.Data.StageClearInfo.Length));
                loadData.Data.StageClearInfo = UserInfoData.Data.StageClearInfo;
            }

            // The same normalisation for item counts. A saved array of 3 counts is copied into the
            // 4-slot default, and a missing array becomes the default.
            if (loadData.Data.NumofItem == null || loadData.Data.NumofItem.Length != UserInfoData.Data.NumofItem.Length)
            {
                if (loadData.Data.NumofItem == null)
                {
                    loadData.Data.NumofItem = UserInfoData.Data.NumofItem;
                }
                else
                {
                    Array.Copy(loadData.Data.NumofItem, UserInfoData.Data.NumofItem, Math.Min(loadData.Data.NumofItem.Length, UserInfoData.Data.NumofItem.Length));
                    loadData.Data.NumofItem = UserInfoData.Data.NumofItem;
                }
                
            }

            // A saved quest with no CompleteCount array is replaced with QuestData(1, 30, 0, 1,
            // 2). This keeps QuestComplete from indexing a null array.
            if (loadData.Data.Quest.CompleteCount == null)
            {
                loadData.Data.Quest = new QuestData(1, 30, 0, 1, 2);
            }

            UserInfoData = loadData;

            // Opens the file a second time to check whether an IsPushOn element exists. If the
            // element is absent, push is switched on explicitly instead of keeping whatever
            // deserialization produced.
            if (!XMLManager.CheckXMLElementByExternalPath(UserInfoFileName, "IsPushOn"))
                UserInfoData.Data.IsPushOn = true;
        }
        else
        {
            // 첫 언어 설정

            if (UserInfoData.Data.SelectedLanguageIndex == 0)
            {
                // Maps the device language to a language index. Both Chinese and ChineseSimplified
                // map to Simplified. Any language without a case, including Thai and Italian,
                // falls to English.
                switch (Application.systemLanguage)
                {
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_Chinese_Simplified;
                    break;
                case SystemLanguage.ChineseTraditional:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_Chinese_Traditional;
                    break;
                case SystemLanguage.English:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_English;
                    break;
                case SystemLanguage.French:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_French;
                    break;
                case SystemLanguage.German:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_German;
                    break;
                case SystemLanguage.Indonesian:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_Indonesian;
                    break;
                case SystemLanguage.Japanese:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_Japanese;
                    break;
                case SystemLanguage.Korean:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_Korean;
                    break;
                case SystemLanguage.Portuguese:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_Portuguese;
                    break;
                case SystemLanguage.Russian:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_Russian;
                    break;
                case SystemLanguage.Spanish:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_Spanish;
                    break;
                case SystemLanguage.Vietnamese:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_Vietnamese;
                    break;
                case SystemLanguage.Czech:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_Czech;
                    break;
                case SystemLanguage.Slovak:
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_Slovakia;
                    break;
                default:
                    // 초기값
                    UserInfoData.Data.SelectedLanguageIndex = (int)eLanguageIndex.eLanguageIndex_English;
                    break;
                }
            }

            // Only devices with Korean as the system language start with terms unconfirmed. All
            // others are marked as confirmed.
            if (Application.systemLanguage != SystemLanguage.Korean)
            {
                UserInfoData.Data.IsConfirmTerms = true;
            }

            // Written directly rather than through Save, because isLoaded is still false at this
            // point. The file then exists on the next launch.
            XMLManager.SaveData(UserInfoFileName, UserInfoData);
        }

        // Set on both branches, which lets Save write from now on.
        isLoaded = true;
    }

    /// <summary>
    /// Returns a copy of the struct, so assigning fields on the result does not change the stored
    /// data.
    /// </summary>
    public UserInfo GetUserInfo()
    {
        return UserInfoData.Data;
    }

    /// <summary>
    /// Returns true only when the current time is after LastPlayedTime and either the day of the
    /// year differs or at least one full day has passed. For example, 23:50 followed by 00:10 the
    /// next day gives a different DayOfYear, so the result is true. The same day of the year
    /// exactly one year later is caught by the Days check instead. A clock set earlier than the
    /// stamp returns false.
    /// </summary>
    public bool GetIsEnableDailyLogin()
    {
        DateTime now = DateTime.Now;

        if (now > UserInfoData.Data.LastPlayedTime)
        {
            // 마지막 저장한 시간의 일 자체가 바뀌었음을 의미함
            if (now.DayOfYear != UserInfoData.Data.LastPlayedTime.DayOfYear)
            {
                return true;
            }
            // 12시 59분 뒤 13시 59분 뒤와 같은 경우를 체크하기 위함.
            else if ((now - UserInfoData.Data.LastPlayedTime).Days >= 1)
            {
                return true;
            }
            else
                return false;
        }
        return false;
    }

    /// <summary>
    /// Counts a login and stamps the current time, so GetIsEnableDailyLogin returns false until the
    /// next calendar day. The change is kept only in memory until Save runs.
    /// </summary>
    public void SetDailyLogin()
    {
        UserInfoData.Data.DailyLoginNum++;
        UserInfoData.Data.LastPlayedTime = DateTime.Now;
    }

    /// <summary>
    /// Overwrites the score without comparing it to the old one, so callers must check that it is
    /// higher.
    /// </summary>
    public void SetHighScore(int highScore)
    {
        UserInfoData.Data.HighScore = highScore;
    }

    public void SetCurrentStageIndex(int currentStageIndex)
    {
        UserInfoData.Data.CurrentStageIndex = currentStageIndex;
    }

    public void SetStageClearInfo(int stageIndex, int stageStarNum)
    {
        // stageIndex must be 0 to 299, or the array access throws.
        UserInfoData.Data.StageClearInfo[stageIndex] = stageStarNum;
    }

    public void SetNumofCoin(int numofCoin)
    {
        UserInfoData.Data.NumofCoin = numofCoin;
    }

    public void SetNumofItem(int itemType, int numofItem)
    {
        // itemType is the int value of eInGameItemType and must be 0 to 3.
        UserInfoData.Data.NumofItem[itemType] = numofItem;
    }

    public void SetSelectedLanguageIndex(int selectedLanguageIndex)
    {
        // The string loader switches language first, and then the choice is recorded for saving.
        StringFileLoader.GetInstance().SetLanguageIndex(selectedLanguageIndex);
        UserInfoData.Data.SelectedLanguageIndex = selectedLanguageIndex;
    }

    public void SetIsBGMSoundOn(bool isBGMSoundOn)
    {
        UserInfoData.Data.IsBGMSoundOn = isBGMSoundOn;
    }

    public void SetIsEffectSoundOn(bool isEffectSoundOn)
    {
        UserInfoData.Data.IsEffectSoundOn = isEffectSoundOn;
    }

    public void SetIsPushOn(bool isPushOn)
    {
        UserInfoData.Data.IsPushOn = isPushOn;
    }

    public void SetPlayStageData(int index, int type)
    {
        m_PlayStageType = type;
        // Looks up the stage by index and type through StageFileLoader and keeps whatever it
        // returns, including null.
        m_PlayStageData = StageFileLoader.GetInstance().GetStageDataByStageIndex(index, type);
    }

    public void SetPlayStageData(StageData stageData, int type)
    {
        m_PlayStageType = type;
        m_PlayStageData = stageData;
    }

    public void SetPlayStageType(int type)
    {
        m_PlayStageType = type;
    }

    public StageData GetPlayStageData()
    {
        return m_PlayStageData;
    }

    public int GetPlayStageType()
    {
        return m_PlayStageType;
    }

    public void SetResultScore(int score)
    {
        m_ResultScore = score;
    }
    public int GetResultScore()
    {
        return m_ResultScore;
    }

    public void SetFirstPlay(bool firstplay)
    {
        m_IsFirstPlay = firstplay;
    }
    public bool GetFirstPlay()
    {
        return m_IsFirstPlay;
    }

    public void SetIsConfirmTerms(bool isConfirmTerms)
    {
        UserInfoData.Data.IsConfirmTerms = isConfirmTerms;
    }

    public int GetHighLevelBuilding()
    {
        return UserInfoData.Data.HighLevelBuilding;
    }

    /// <summary>
    /// Accepts only a level strictly above the stored one. For example, with 12 stored, level 14 is
    /// added to the list, becomes the stored value and reports only the level-14 achievement, so
    /// the skipped level 13 is never reported. Levels outside 11 to 20 are recorded but report
    /// nothing.
    /// </summary>
    public void SetHighLevelBuilding(int level)
    {
        // 저장된 값보다 작을 경우 리턴
        if (UserInfoData.Data.HighLevelBuilding >= level)
            return;

        // 일단 리스트에 저장
        m_NewBuildingIndex.Add(level);

        // 변경된 하이레벨 빌딩 레벨 저장
        UserInfoData.Data.HighLevelBuilding = level;


        switch (level)
        {
            case 11:
                // 구마모토 성
                Singleton<SocialClient>.Instance.ReportAchievement(GPGSIds.achievement_kumamoto_castle);
                break;
            case 12:
                // 오사카 성
                Singleton<SocialClient>.Instance.ReportAchievement(GPGSIds.achievement_osaka_castle);
                break;
            case 13:
                // 에도 성
                Singleton<SocialClient>.Instance.ReportAchievement(GPGSIds.achievement_edo_castle);
                break;
            case 14:
                // 히메지 성
                Singleton<SocialClient>.Instance.ReportAchievement(GPGSIds.achievement_himeji_castle);
                break;
            case 15:
                // 타임 머신
                Singleton<SocialClient>.Instance.ReportAchievement(GPGSIds.achievement_delorean);
                break;
            case 16:
                // 판도라의 상자
                Singleton<SocialClient>.Instance.ReportAchievement(GPGSIds.achievement_pandoras_box);
                break;
            case 17:
                // 도쿄 타워
                Singleton<SocialClient>.Instance.ReportAchievement(GPGSIds.achievement_tondekeman);
                break;
            case 18:
                // 미래의 주거 건물
                Singleton<SocialClient>.Instance.ReportAchievement(GPGSIds.achievement_futurama);
                break;
            case 19:
                // 미래의 상업 건물
                Singleton<SocialClient>.Instance.ReportAchievement(GPGSIds.achievement_future_walker);
                break;
            case 20:
                // 보이지 않는 건물
                Singleton<SocialClient>.Instance.ReportAchievement(GPGSIds.achievement_the_tardis);
                break;
        }
    }

    /// <summary>
    /// Returns the live list, not a copy. Callers see later additions until
    /// ClearNewLevelBuildingIndex empties it.
    /// </summary>
    public List<int> GetNewLevelBuildingIndex()
    {
        return m_NewBuildingIndex;
    }
    
    public void ClearNewLevelBuildingIndex()
    {
        m_NewBuildingIndex.Clear();
    }

    /// <summary>
    /// A session-only flag that is never written to userInfo.xml.
    /// </summary>
    public bool GetIsViewRewardAdsInfinityMode()
    {
        return m_IsViewRewardAdsInfinityMode;
    }
        
    public void SetIsViewRewardAdsInfinityMode(bool flag)
    {
        m_IsViewRewardAdsInfinityMode = flag;
    }

    #region 퀘스트
    public QuestData GetCurrentQuest()
    {
        return UserInfoData.Data.Quest;
    }

    public void SetCurrentQuest(QuestData p_Quest)
    {
        UserInfoData.Data.Quest = p_Quest;
    }

    /// <summary>
    /// Counts one completion under the current quest type, which is used as an index into
    /// CompleteCount, and then clears the type. A second call with no quest assigned only clears
    /// the type again.
    /// </summary>
    public void QuestComplete()
    {
        if (UserInfoData.Data.Quest.Type != (int)eQuestType.None)
        {
            UserInfoData.Data.Quest.CompleteCount[UserInfoData.Data.Quest.Type]++;
        }

        UserInfoData.Data.Quest.Type = (int)eQuestType.None;
    }

    /// <summary>
    /// 퀘스트 달성치 추가
    /// </summary>
    public void AddQuestProgress(int p_AddValue)
    {
        // Adds without any bounds, so a negative value lowers the progress.
        UserInfoData.Data.Quest.AchievementProgress += p_AddValue;
    }
    #endregion


    /// <summary>
    /// 사전 달성치 저장
    /// </summary>
    public void SetQuestBeforeAchieve(int p_Achieve)
    {
        // Kept only for this session and not saved.
        m_QuestBeforeAchieve = p_Achieve;
    }

    /// <summary>
    /// 사전 달성치 확인
    /// </summary>
    public int GetQuestBeforeAchieve()
    {
        return m_QuestBeforeAchieve;
    }
}
