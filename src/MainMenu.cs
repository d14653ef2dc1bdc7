using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

#if UNITY_ANDROID
using UnityEngine.Purchasing;
#endif

public class MainMenu : MonoBehaviour
{
    public GameObject m_MoneyText;
    public GameObject m_ShopBonusImg;

    public Text m_StoryTitle;
    public Text m_StoryDescription;

    public GameObject m_MissionContainer;

    public int InfiniteStageModeClassicIndex = 10001;
    public int InfiniteStageModeEdoIndex = 10002;

    public LoopScrollRect m_StageScroll;

    public GameObject missionButton;
    public GameObject ShopPanel;
    public GameObject OptionPanel;
    public GameObject QuitPanel;
    public GameObject DailyBonusPanel;
    public GameObject GuidePanel;
    public GameObject TermsConfrimPanel;
    public GameObject InfiniteStageGuidePanel;
    public GameObject QuestPanel;
    public GameObject m_AchievementButton;
    public GameObject m_ReaderBoardButton;
    public GameObject m_NewQuestNotiImg;

    public GameObject obj_Canvas;

    private AudioSource EffectAudio;
    public AudioClip SoundClip;

    public static bool s_EnableGame = false;

    public Image m_ProgressBar;
    private bool IsGamePlaying;

    enum eSoundClipIndex
    {
        eSoundClipIndex_Btn = 0,
    }

    void Start()
    {
        Screen.SetResolution(720, 1280, true);

        AdsManager.GetInstance().CloseBannerAds();

        StageFileLoader.GetInstance().Init();

        GenerateQuest();

        RefreshUI();
        RefreshUIText();

        if (!UserInfoManager.GetInstance().GetUserInfo().IsConfirmTerms)
        {
            TermsConfrimPanel.SetActive(true);
        }
        else if (UserInfoManager.GetInstance().GetIsEnableDailyLogin())
        {
            DailyBonusPanel.SetActive(true);
        }

        Singleton<SocialClient>.Instance.Login();

        EffectAudio = gameObject.AddComponent<AudioSource>();

        OptionPanel.transform.GetChild(0).GetComponent<Option>().IsIngame = false;
        QuestPanel.GetComponent<Quest>().m_IsMainMenu = true;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnQuit();
        }
        m_ShopBonusImg.SetActive(AdsManager.GetInstance().IsEnableShopRewardVideoAds());
    }

    public void RefreshUI()
    {
        UserInfo userinfo = UserInfoManager.GetInstance().GetUserInfo();

        SetMoney(userinfo.NumofCoin);
        m_StageScroll.RefillCells(0);

        if (UserInfoManager.GetInstance().GetCurrentQuest().Type != (int)eQuestType.None &&
            UserInfoManager.GetInstance().GetCurrentQuest().AchievementProgress <= 0)
        {
            m_NewQuestNotiImg.SetActive(true);
        }
        else
        {
            m_NewQuestNotiImg.SetActive(false);
        }
    }

    public void RefreshUIText()
    {
        m_StoryTitle.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_StoryTitle);
        m_StoryDescription.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_StoryDescription);
    }

    public void UpdateCoin()
    {
        UserInfo userinfo = UserInfoManager.GetInstance().GetUserInfo();

        SetMoney(userinfo.NumofCoin);
    }

    void SetMoney(int money)
    {
        Text txt = m_MoneyText.GetComponent<Text>();
        if (money == 0)
        {
            txt.text = "0";
        }
        else
        {
            txt.text = string.Format("{0:#,###}", money);
        }

        Debug.Log("SetMoney " + money);
    }

    public void OnMissionSelected(int ID)
    {
        if (!IsGamePlaying)
        {
            PlaySnd((int)eSoundClipIndex.eSoundClipIndex_Btn);
            IsGamePlaying = true;
            Debug.Log("OnMissionSelected() -  " + ID.ToString());
            UserInfoManager.GetInstance().SetPlayStageData(ID, (int)ConstDef.eGameMode.eGameMode_Normal);

            StartCoroutine(AsynchronousLoad("GameMain"));
        }
    }

    IEnumerator AsynchronousLoad(string scene)
    {
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
        ao.allowSceneActivation = false;

        m_ProgressBar.gameObject.transform.parent.gameObject.SetActive(true);
        m_ProgressBar.fillAmount = 0;

        while (!ao.isDone)
        {
            float progress = Mathf.Clamp01(ao.progress / 0.9f);

            Debug.Log("Loading progress: " + (progress * 100) + "%");

            m_ProgressBar.fillAmount = progress;

            if (ao.progress == 0.9f)
            {
                ao.allowSceneActivation = true;
            }

            yield return null;
        }

        m_ProgressBar.gameObject.transform.parent.gameObject.SetActive(false);
    }

    public void OnOpenStory()
    {
        {
            PlaySnd((int)eSoundClipIndex.eSoundClipIndex_Btn);
            GuidePanel.SetActive(true);
            GuidePanel.GetComponent<GuideController>().Init(1, 16, false);
        }
    }

    public void OnOption()
    {
        PlaySnd((int)eSoundClipIndex.eSoundClipIndex_Btn);
        OptionPanel.SetActive(true);
    }

    public void OnOpenAchievements()
    {
        PlaySnd((int)eSoundClipIndex.eSoundClipIndex_Btn);
        Singleton<SocialClient>.Instance.ShowAchievementsUI();
    }

    public void OnOpenReaderBoard()
    {
        PlaySnd((int)eSoundClipIndex.eSoundClipIndex_Btn);
        Singleton<SocialClient>.Instance.ShowReaderBoardUI();
    }

    public void OnMoreGames()
    {
        PlaySnd((int)eSoundClipIndex.eSoundClipIndex_Btn);
        Application.OpenURL("http://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
    }

    public void OnShop()
    {
        PlaySnd((int)eSoundClipIndex.eSoundClipIndex_Btn);
        ShopPanel.SetActive(true);
    }

    public void OnQuit()
    {
        if (OptionPanel != null && OptionPanel.activeSelf) { return; }
        if (QuitPanel != null && QuitPanel.activeSelf) { return; }
        if (DailyBonusPanel != null && DailyBonusPanel.activeSelf) { return; }
        if (GuidePanel != null && GuidePanel.activeSelf) { return; }
        if (InfiniteStageGuidePanel != null && InfiniteStageGuidePanel.activeSelf) { return; }
        if (QuestPanel != null && QuestPanel.activeSelf) { return; }
        if (obj_Canvas == null || !obj_Canvas.activeSelf) { return; }

        PlaySnd((int)eSoundClipIndex.eSoundClipIndex_Btn);
        QuitPanel.SetActive(true);
    }

    public void OnQuest()
    {
        PlaySnd((int)eSoundClipIndex.eSoundClipIndex_Btn);
        QuestPanel.SetActive(true);
        QuestPanel.GetComponent<Quest>().RefreshQuestState();
    }

    public void AchievementEnabled(bool enable)
    {
        m_AchievementButton.GetComponent<Button>().interactable = enable;
    }

    public void ReaderboardEnabled(bool enable)
    {
        m_ReaderBoardButton.GetComponent<Button>().interactable = enable;
    }

    public void SetActiveScene()
    {
        IsGamePlaying = false;
        AdsManager.GetInstance().CloseBannerAds();
        obj_Canvas.SetActive(true);
        RefreshUI();
    }

    private void PlaySnd(int index)
    {
        if (UserInfoManager.GetInstance().GetUserInfo().IsEffectSoundOn)
        {
            EffectAudio.PlayOneShot(SoundClip);
        }
    }

    public void OnAllClearMode()
    {
        UserInfoManager.GetInstance().SetNumofCoin(100000);
        UserInfoManager.GetInstance().SetCurrentStageIndex(StageFileLoader.GetInstance().GetStageCount((int)ConstDef.eGameMode.eGameMode_Normal));
        UserInfoManager.GetInstance().Save();
        RefreshUI();
    }

    public void OnOpenInfiniteStageGuidePanel()
    {
        PlaySnd((int)eSoundClipIndex.eSoundClipIndex_Btn);
        InfiniteStageGuidePanel.SetActive(true);
    }

    public void OnStartInfiniteStageModeClassic()
    {
        if (!IsGamePlaying)
        {
            IsGamePlaying = true;
            UserInfoManager.GetInstance().SetPlayStageData(InfiniteStageModeClassicIndex, (int)ConstDef.eGameMode.eGameMode_Infinite);

            StartCoroutine(AsynchronousLoad("GameMain"));
        }
    }

    public void OnStartInfiniteStageModeEdo()
    {
        if (!IsGamePlaying)
        {
            IsGamePlaying = true;
            UserInfoManager.GetInstance().SetPlayStageData(InfiniteStageModeEdoIndex, (int)ConstDef.eGameMode.eGameMode_Infinite);

            StartCoroutine(AsynchronousLoad("GameMain"));
        }
    }

    private static int[,] m_TableQuestTypeSelect = new int[3, 11] 
    {
        {  0,  50, 100,   0,  0,  0,  0,  0,  0,  0,   0, },
        {  0,  35,  70, 100,  0,  0,  0,  0,  0,  0,   0, },
        {  0,  19,  37,  54, 69, 84, 89, 94, 95, 98, 100, },
    };

    private static int[] m_TableFixedQuest = new int[2] { 1, 2 };
    public void GenerateQuest()
    {
        if (UserInfoManager.GetInstance().GetCurrentQuest().Type != (int)QuestType.enumNone)
        {
            return;
        }

        QuestData retValue = new QuestData(0,0,0,0,0);
        int sum = 0;
        for (int i = (int)QuestType.enumNone; i < (int)QuestType.enumMax; i++) // copy completecount
        {
            retValue.CompleteCount[i] = UserInfoManager.GetInstance().GetCurrentQuest().CompleteCount[i];
            sum += UserInfoManager.GetInstance().GetCurrentQuest().CompleteCount[i];
        }

        if (sum >= m_TableFixedQuest.Length)
        {
            int random = Random.Range(0, 100);
            int SelectType = 0;

            if (UserInfoManager.GetInstance().GetPlayStageData().Index <= 16) 
            { SelectType = 0; }
            else if (UserInfoManager.GetInstance().GetPlayStageData().Index <= 25)
            { SelectType = 1; }
            else 
            { SelectType = 2; }

            for (int i = (int)QuestType.enumNone; i < (int)QuestType.enumMax; i++)
            {
                if (random < m_TableQuestTypeSelect[SelectType, i])
                {
                    retValue.Type = i; break;
                }
            }
        }
        else
        {
            retValue.Type = m_TableFixedQuest[sum];
        }

        switch ((QuestType)retValue.Type)
        {
            case QuestType.enumSwipe:
                retValue.Condition = 30 + (20 * UserInfoManager.GetInstance().GetCurrentQuest().CompleteCount[retValue.Type]);
                if (retValue.Condition > 1200) { retValue.Condition = 1200; }
                retValue.RewadType = 1;
                retValue.RewardAmount = Mathf.FloorToInt(2 + ((retValue.Condition - 30) / 117));
                break;
            case QuestType.enumScore:
                retValue.Condition = 50 + (25 * UserInfoManager.GetInstance().GetCurrentQuest().CompleteCount[retValue.Type]);
                if (retValue.Condition > 10000) { retValue.Condition = 10000; }
                retValue.RewadType = (int)QuestRewardType.enumCoin;
                retValue.RewardAmount = Mathf.FloorToInt(300 + (10 * (retValue.Condition - 50) / 110));
                break;
            case QuestType.enumMergeSum:
                retValue.Condition = 10 + (10 * UserInfoManager.GetInstance().GetCurrentQuest().CompleteCount[retValue.Type]);
                if (retValue.Condition > 1000) { retValue.Condition = 1000; }
                retValue.RewadType = (int)QuestRewardType.enumGem;
                retValue.RewardAmount = Mathf.FloorToInt(2 + ((retValue.Condition - 10) / 100));
                break;
            case QuestType.enumMergeScore:
                retValue.Condition = 5 + (5 * UserInfoManager.GetInstance().GetCurrentQuest().CompleteCount[retValue.Type]);
                if (retValue.Condition > 500) { retValue.Condition = 500; }
                retValue.RewadType = (int)QuestRewardType.enumItem;
                retValue.RewardAmount = Mathf.FloorToInt(2 + ((retValue.Condition - 5) / 70));
                break;
            case QuestType.enumMergeNumber:
                retValue.Condition = 7 + (7 * UserInfoManager.GetInstance().GetCurrentQuest().CompleteCount[retValue.Type]);
                if (retValue.Condition > 777) { retValue.Condition = 777; }
                retValue.RewadType = (int)QuestRewardType.enumCoin;
                retValue.RewardAmount = Mathf.FloorToInt(7 + (7 * (retValue.Condition - 7) / 7));
                break;
            case QuestType.enumBonusSum:
                retValue.Condition = 10 + (5 * UserInfoManager.GetInstance().GetCurrentQuest().CompleteCount[retValue.Type]);
                if (retValue.Condition > 200) { retValue.Condition = 200; }
                retValue.RewadType = (int)QuestRewardType.enumItem;
                retValue.RewardAmount = Mathf.FloorToInt(3 + ((retValue.Condition - 10) / 21));
                break;
            case QuestType.enumBonusScore:
                retValue.Condition = 5 + ((int)(2 * UserInfoManager.GetInstance().GetCurrentQuest().CompleteCount[retValue.Type]));
                if (retValue.Condition > 60) { retValue.Condition = 60; }
                retValue.RewadType = (int)QuestRewardType.enumGem;
                retValue.RewardAmount = Mathf.FloorToInt(3 + ((retValue.Condition - 5) / 9));
                break;
            case QuestType.enumBonusSize:
                retValue.Condition = 1 + ((int)(0.25f * UserInfoManager.GetInstance().GetCurrentQuest().CompleteCount[retValue.Type]));
                if (retValue.Condition > 7) { retValue.Condition = 7; }
                retValue.RewadType = (int)QuestRewardType.enumCoin;
                retValue.RewardAmount = Mathf.FloorToInt(3 + ((retValue.Condition - 1) / 9));
                break;
            case QuestType.enumWaveSum:
                retValue.Condition = 1 + ((int)(0.5f * UserInfoManager.GetInstance().GetCurrentQuest().CompleteCount[retValue.Type]));
                if (retValue.Condition > 12) { retValue.Condition = 12; }
                retValue.RewadType = (int)QuestRewardType.enumGem;
                retValue.RewardAmount = Mathf.FloorToInt(5 + ((3 * (retValue.Condition - 1)) / 2));
                break;
            case QuestType.enumWaveSize:
                retValue.Condition = 1 + ((int)(0.5f * UserInfoManager.GetInstance().GetCurrentQuest().CompleteCount[retValue.Type]));
                if (retValue.Condition > 12) { retValue.Condition = 12; }
                retValue.RewadType = (int)QuestRewardType.enumItem;
                retValue.RewardAmount = Mathf.FloorToInt(5 + ((3 * (retValue.Condition - 1)) / 2));
                break;
        }

        UserInfoManager.GetInstance().SetCurrentQuest(retValue);
        UserInfoManager.GetInstance().Save();
    }
}
