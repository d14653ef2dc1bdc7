/*
 * Offers a reward item or gold in exchange for watching a rewarded video ad. Init stores the type
 * and count and fills the icon, count and localized texts; OnConfirm hides the popup and, if an ad
 * is ready, plays it with InGameAdReward as the completion callback. That callback credits the
 * stored count, saves, and refreshes the main scene's displays.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReceiveAdItem : MonoBehaviour
{

    /// <summary>
    /// The type is formatted with no decimals, so type 3 loads "UI/icon_item3".
    /// </summary>
    private const string ITEM_NAME_PATH = "UI/icon_item{0:0}";
    private const string GOLD_NAME_PATH = "UI/icon_gold";
    public Image ItemIcon;

    public Text receiveAdItemTitle;
    public Text receiveAdItemExplain;

    public Text ItemCountText;

    int ItemType;
    int ItemCount;
    // Start is called before the first frame update
    void Start()
    {

    }


    public void RefreshUIText()
    {
        this.receiveAdItemTitle.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_InGameAd_Title);
        this.receiveAdItemExplain.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_InGameAd_Explain);
    }

    public void Init(int p_ItemType, int  p_ItemCount )
    {
        // Type None is ignored, so the fields, icon and texts keep their previous values.
        if( p_ItemType == (int)eRewardItemType.eRewardItemType_None)
        {
            return;
        }
        this.ItemCount = p_ItemCount;
        this.ItemType = p_ItemType;
        // Types below Gold get a per-type icon; Gold and any higher value use the shared gold
        // icon.
        if (p_ItemType < (int)eRewardItemType.eRewardItemType_Gold)
        {
            string strImageName = string.Format(ITEM_NAME_PATH, p_ItemType);
            this.ItemIcon.sprite = Resources.Load(strImageName, typeof(Sprite)) as Sprite;
        }
        else
        {
            this.ItemIcon.sprite = Resources.Load(GOLD_NAME_PATH, typeof(Sprite)) as Sprite;
        }
        this.ItemCountText.text = "x " + p_ItemCount.ToString();
        RefreshUIText();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClose();
        }
    }

    public void OnConfirm()
    {
        this.gameObject.SetActive( false );
        // The popup is already hidden here, so if no ad is ready the offer just closes with no
        // reward.
        if (AdsManager.GetInstance().IsReadyRewardVideoAds())
        {
            AdsManager.GetInstance().ShowRewardAds(InGameAdReward, null);
        }
    }

    void InGameAdReward()
    {
        // Only Gold adds to the coin count; every other type indexes NumofItem.
        if ( this.ItemType == (int)eRewardItemType.eRewardItemType_Gold)
        {
            // The reward is added to the current saved total rather than replacing it.
            UserInfoManager.GetInstance().SetNumofCoin(UserInfoManager.GetInstance().GetUserInfo().NumofCoin + this.ItemCount);
        }
        else
        {
            UserInfoManager.GetInstance().SetNumofItem(this.ItemType, UserInfoManager.GetInstance().GetUserInfo().NumofItem[this.ItemType] + this.ItemCount);
        }
        UserInfoManager.GetInstance().Save();
        // This needs an active object named "SceneMain" with a Main component.
        GameObject scenes = GameObject.Find("SceneMain");
        Main main_script = scenes.GetComponent<Main>();
        // A zero argument is passed here.
        main_script.UpdateItemCount(0);
        main_script.UpdateCoin();
    }

    public void OnClose()
    {
        this.gameObject.SetActive(false);
    }
}
