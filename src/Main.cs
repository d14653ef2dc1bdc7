using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game HUD on "SceneMain": the player's coins and the counts of the three in-game items.
/// </summary>
public class Main : MonoBehaviour
{
    public Text m_CoinText;

    /// <summary>
    /// Indexed by eInGameItemType; slot 0 (None) is unused.
    /// </summary>
    public Text[] m_ItemCountText = new Text[(int)eInGameItemType.eMax_Numof_InGameItemType];

    void Start()
    {
        // The menu canvas stays hidden while a stage plays; MainMenu.SetActiveScene shows it again.
        GameObject.Find("_Director").GetComponent<MainMenu>().obj_Canvas.SetActive(false);
        UpdateCoin();
        UpdateItemCount(0);
    }

    public void UpdateCoin()
    {
        m_CoinText.text = string.Format("{0:#,##0}", UserInfoManager.GetInstance().GetUserInfo().NumofCoin);
    }

    /// <summary>
    /// Refreshes one item's count, or all of them for 0.
    /// </summary>
    public void UpdateItemCount(int itemType)
    {
        int[] numofItem = UserInfoManager.GetInstance().GetUserInfo().NumofItem;
        for (int i = 1; i < numofItem.Length; i++)
        {
            if (itemType == 0 || itemType == i)
            {
                m_ItemCountText[i].text = numofItem[i].ToString();
            }
        }
    }
}
