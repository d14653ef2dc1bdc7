/*
 * Draws one stage button in the stage list: UpdateBtn looks up the stage by index and passes its
 * data, the player's star count for it and the current playable stage to SetInfo, which sets the
 * number, type icon, first-reward mark, stars, background and lock. Stages above the playable
 * index are blinded and cannot be clicked; the playable one gets the highlight background and its
 * Animator turned on. A click sends the stored ID to the MainMenu on the object named _Director.
 */
using UnityEngine.UI;
using UnityEngine;

public class MissionBtn : MonoBehaviour
{
    /// <summary>
    /// Formatted with the stage's end-condition type padded to two digits, so type 3 loads
    /// UI/icon_stage_03.
    /// </summary>
    private const string ICON_CONDITION_TYPE = "UI/icon_stage_{0:00}";
    private const string ICON_CLEAR_STAR = "UI/icon_star_score";
    private const string ICON_DEFAULT_STAR = "UI/icon_star";

    private const string IMAGE_DEFAULT_BG = "UI/Stage_panel_00";
    private const string IMAGE_HIGHLIGHT_BG = "UI/Stage_panel_01";

    private int ID;

    public Image m_TypeIcon;
    public Image m_FirstReward;
    public Image[] m_Star = new Image[3];
    public GameObject m_TextNumber;
    public GameObject m_Blind;

    public void SetInfo(StageData data, int clear, int playableIndex)
    {
        ID = data.Index;

        m_TextNumber.GetComponent<Text>().text = "" + ID;

        // 타입별 아이콘을 변경
        string path = string.Format(ICON_CONDITION_TYPE, data.EndConditionMainType);
        m_TypeIcon.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;

        // 첫번째 등장하는 아이템 출력
        if (data.FirstRewardItemType > 0 && clear == 0)
        {
            // The first-reward mark shows only for a stage whose reward item type is above zero
            // and that has no stars earned yet.
            m_FirstReward.enabled = true;
        }
        else
        {
            m_FirstReward.enabled = false;
        }

        // 별 달성 체크
        for (int i = 0; i < 3; ++i)
        {
            // clear is the number of stars earned: with clear 2, stars 0 and 1 get the cleared
            // sprite and star 2 the default one.
            if (i < clear)
            {
                m_Star[i].sprite = Resources.Load(ICON_CLEAR_STAR, typeof(Sprite)) as Sprite;
            }
            else
            {
                m_Star[i].sprite = Resources.Load(ICON_DEFAULT_STAR, typeof(Sprite)) as Sprite;
            }
        }

        // 현재 선택 가능한 미션을 강조, 기별 클리어한 미션은 기본 배경 로딩
        if (ID == playableIndex)
        {
            SetHighlight(true);
            StarBlankEnable(true);
        }
        else
        {
            SetHighlight(false);
            StarBlankEnable(false);
        }

        // Stages at or below the playable index stay clickable, so stages already cleared can be
        // replayed.
        if (ID > playableIndex)
        {
            m_Blind.SetActive(true);
            GetComponent<Button>().interactable = false;
            StarVisible(false);
        }
        else
        {
            m_Blind.SetActive(false);
            GetComponent<Button>().interactable = true;
            StarVisible(true);
        }
    }

    public void UpdateBtn(int p_MissionIndex)
    {
        // An index past the normal stage count hides this button and skips the lookup.
        if (p_MissionIndex > StageFileLoader.GetInstance().GetStageCount((int)ConstDef.eGameMode.eGameMode_Normal))
        {
            gameObject.SetActive(false);
            return;
        }

        StageData stageData = StageFileLoader.GetInstance().GetStageDataByStageIndex(p_MissionIndex, (int)ConstDef.eGameMode.eGameMode_Normal);
        SetInfo(stageData, UserInfoManager.GetInstance().GetUserInfo().StageClearInfo[p_MissionIndex], UserInfoManager.GetInstance().GetUserInfo().CurrentStageIndex);

    }

    void Update()
    {
        
    }

    void StarVisible(bool p_IsActive)
    {
        for (int i = 0; i < m_Star.Length; ++i)
        {
            m_Star[i].gameObject.SetActive(p_IsActive);
        }
    }

    void StarBlankEnable(bool enable)
    {
        gameObject.GetComponent<Animator>().enabled = enable;
    }

    void SetHighlight(bool highlight)
    {
        if (highlight)
        {
            gameObject.GetComponent<Image>().sprite = Resources.Load(IMAGE_HIGHLIGHT_BG, typeof(Sprite)) as Sprite;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = Resources.Load(IMAGE_DEFAULT_BG, typeof(Sprite)) as Sprite;
        }
    }

    public void OnClick()
    {
        GameObject _director = GameObject.Find("_Director");

        // OnMissionSelected ignores the click while a stage is already loading.
        _director.GetComponent<MainMenu>().OnMissionSelected(ID);
    }

    public void SetID(int p_ID)
    {
        ID = p_ID;
    }

    public int GetID()
    {
        return ID;
    }

    public void SetBinding(int p_Index)
    {
        gameObject.GetComponent<RectTransform>().SetSiblingIndex(p_Index);
    }
}
