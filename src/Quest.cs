/*
 * A popup that shows the current quest's icon, name, description, reward and progress, all read
 * from UserInfoManager's current quest. Opening it shows an extra banner. Closing it by button or
 * Escape removes that banner and, outside the main menu, shows the result banner instead.
 * RefreshQuestState fills the fields and does nothing while the quest type is None.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Quest : MonoBehaviour
{
    public bool m_IsMainMenu;

    public Image Img_QuestIcon;                 // 퀘스트 아이콘 이미지.
    public Text Txt_QuestName;                  // 퀘스트 이름.
    public Image Img_RewardItemIcon;            // 바꾸고자 하는 아이템 아이콘 이미지.
    public Text Txt_RewardAmount;               // 리워드 양.
    public Text Txt_QuestDesc;                  // 퀘스트 설명.
    public Image Img_QuestAchieveGauge;    // 퀘스트 달성 게이지.
    public Text Txt_QuestAchievePercent;        // 퀘스트 달성 퍼센테이지.

    /// <summary>
    /// "{0:00}" pads to two digits, so type 3 loads "UI/icon_quest_03". The item path uses "{0:0}"
    /// with no padding, so reward type 4 loads "UI/icon_item4".
    /// </summary>
    private const string QUEST_ICON_PATH = "UI/icon_quest_{0:00}";
    private const string ITEM_ICON_PATH = "UI/icon_item{0:0}";
    private const string GOLD_ICON_PATH = "UI/icon_gold";

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClose();
        }
    }

    void OnEnable()
    {
        AdsManager.GetInstance().ShowExtraBannerAds();
    }

    public void OnClose()
    {
        AdsManager.GetInstance().CloseExtraBannerAds();

        if (!m_IsMainMenu)
            AdsManager.GetInstance().ShowExtraResultBannerAds();

        gameObject.SetActive(false);
    }

    public void RefreshQuestState()
    {
        if (UserInfoManager.GetInstance().GetCurrentQuest().Type == (int)eQuestType.None)
            return;

        string iconPath = string.Format(QUEST_ICON_PATH, UserInfoManager.GetInstance().GetCurrentQuest().Type);
        Img_QuestIcon.sprite = Resources.Load(iconPath, typeof(Sprite)) as Sprite;
        // The string tables are read at start index plus Type - 1, so quest types count from 1,
        // and type 1 maps to the start index itself.
        Txt_QuestName.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Quest_Name_Start_Index + UserInfoManager.GetInstance().GetCurrentQuest().Type - 1); // 이름
        Txt_QuestDesc.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Quest_Description_Start_Index + UserInfoManager.GetInstance().GetCurrentQuest().Type - 1); // 설명

        // Gold has a single fixed icon. Every other reward type builds its icon path from its type
        // number.
        switch (UserInfoManager.GetInstance().GetCurrentQuest().RewadType)
        {
            case (int)eRewardItemType.eRewardItemType_Gold:
                iconPath = GOLD_ICON_PATH;
                break;
            default:
                iconPath = string.Format(ITEM_ICON_PATH, UserInfoManager.GetInstance().GetCurrentQuest().RewadType);
                break;
        }

        Img_RewardItemIcon.sprite = Resources.Load(iconPath, typeof(Sprite)) as Sprite;
        Txt_RewardAmount.text = "x " +UserInfoManager.GetInstance().GetCurrentQuest().RewardAmount;     // 리워드 양.

        // 퀘스트 수치 달성.
        int QuestProgress = UserInfoManager.GetInstance().GetCurrentQuest().AchievementProgress;

        // 100%가 넘은 값은 100% 처리.
        if(QuestProgress > UserInfoManager.GetInstance().GetCurrentQuest().Condition)
        {
            // For example, progress 15 against a condition of 10 becomes 10, shown as "10 / 10"
            // with a full gauge.
            QuestProgress = UserInfoManager.GetInstance().GetCurrentQuest().Condition;
        }

        // fillAmount takes a 0 to 1 fraction, so 5 of 20 gives 0.25. Without the float casts,
        // integer division would give 0 for anything below the target.
        Img_QuestAchieveGauge.fillAmount = (float)QuestProgress / (float)UserInfoManager.GetInstance().GetCurrentQuest().Condition;
        Txt_QuestAchievePercent.text = QuestProgress.ToString() + " / "
            + UserInfoManager.GetInstance().GetCurrentQuest().Condition.ToString();
    }
}
