/*
 * Builds the coin shop. Start instantiates six paid gold packs from one prefab in a vertical
 * column, plus a free rewarded-ad item below them, and keeps all seven in m_Items. The balance
 * text and the HUD coin counters refresh on enable, after each purchase result and after an ad
 * reward. A purchase subscribes PurchaseResult to Purchaser's static event before buying, and that
 * handler unsubscribes itself. Closing hides the shop and raises ActionClosed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour {

    public Text m_RemainMoney;
    public GameObject purchaseItemPrefab;

    /// <summary>
    /// The empty delegate lets OnClose invoke the event even when nothing has subscribed.
    /// </summary>
    public static event System.Action ActionClosed = delegate { };

    GameObject m_RewardAdsItem;

    System.Collections.Generic.List<GameObject> m_Items = new System.Collections.Generic.List<GameObject>();

    void Start ()
    {
        // This array and vBonus are index-aligned, so slot i gets vMessage[i] and vBonus[i]. The
        // order here decides which index each pack receives.
        StringFileLoader.eStringIndex[] vMessage = new StringFileLoader.eStringIndex[6]
        {
            StringFileLoader.eStringIndex.eStringIndex_ShopItem_Gold_12000,
            StringFileLoader.eStringIndex.eStringIndex_ShopItem_Gold_150000,
            StringFileLoader.eStringIndex.eStringIndex_ShopItem_Gold_1000,
            StringFileLoader.eStringIndex.eStringIndex_ShopItem_Gold_5500,
            StringFileLoader.eStringIndex.eStringIndex_ShopItem_Gold_39000,
            StringFileLoader.eStringIndex.eStringIndex_ShopItem_Gold_70000
        };

        StringFileLoader.eStringIndex[] vBonus = new StringFileLoader.eStringIndex[6]
        {
            StringFileLoader.eStringIndex.eStringIndex_Language_ShopItemBonus_2000,
            StringFileLoader.eStringIndex.eStringIndex_Language_ShopItemBonus_50000,
            StringFileLoader.eStringIndex.eStringIndex_Language_ShopItemBonus_0,
            StringFileLoader.eStringIndex.eStringIndex_Language_ShopItemBonus_500,
            StringFileLoader.eStringIndex.eStringIndex_Language_ShopItemBonus_9000,
            StringFileLoader.eStringIndex.eStringIndex_Language_ShopItemBonus_20000
        };

        for (int i = 0; i < 6; i++)
        {
            PurchaseItem.eItemState st = PurchaseItem.eItemState.Normal;
            // Slot 0 is marked Hot, slot 1 Best, and the rest Normal.
            if (i == 0)
            {
                st = PurchaseItem.eItemState.Hot;
            }
            else if (i == 1)
            {
                st = PurchaseItem.eItemState.Best;
            }
            else
            {
                st = PurchaseItem.eItemState.Normal;
            }

            GameObject obj = Instantiate(purchaseItemPrefab, this.gameObject.transform);
            // Slots step down by 107 units: y is 309, 202, 95, -12, -119, then -226.
            obj.transform.localPosition = new Vector3(0, 309 - 107 * i, 0);
            obj.GetComponent<PurchaseItem>().Init(this, i, st, (int)vMessage[i], (int)vBonus[i], true);
            m_Items.Add(obj);
        }

        // 보상형 광고 UI 구성
        m_RewardAdsItem = Instantiate(purchaseItemPrefab, this.gameObject.transform);
        m_RewardAdsItem.transform.localPosition = new Vector3(0, -405, 0);
        // The ad item takes index 6 and the Free state, and sits below the six packs at y -405.
        m_RewardAdsItem.GetComponent<PurchaseItem>().Init(this, 6, PurchaseItem.eItemState.Free, (int)StringFileLoader.eStringIndex.eStringIndex_ShopItem_Gold_200, (int)StringFileLoader.eStringIndex.eStringIndex_ShopItem_RewardAds, false);
        m_RewardAdsItem.SetActive(AdsManager.GetInstance().IsEnableShopRewardVideoAds());
        m_Items.Add(m_RewardAdsItem);
    }
	
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClose();
        }

        // Visibility is re-checked every frame, so the ad item appears or hides as ad availability
        // changes.
        m_RewardAdsItem.SetActive(AdsManager.GetInstance().IsEnableShopRewardVideoAds());
	}

    private void OnEnable()
    {
        RefreshCoin();

        // On first activation OnEnable runs before Start, while the ad item does not exist yet.
        if (m_RewardAdsItem != null)
        {
            m_RewardAdsItem.SetActive(AdsManager.GetInstance().IsEnableShopRewardVideoAds());
        }
    }

    void RefreshCoin()
    {
        // The "#,###" format turns 12500 into "12,500" with the current culture's separator, and a
        // balance of 0 becomes an empty string.
        string text = string.Format(StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Language_Shop_Balance) + " {0:#,###}", UserInfoManager.GetInstance().GetUserInfo().NumofCoin);
        m_RemainMoney.text = text;

        Debug.Log("RefreshCoin - " + text);

        // HUD UI
        GameObject go = GameObject.Find("SceneMain");
        if (go != null)
        {
            Main main = go.GetComponent("Main") as Main;
            main.UpdateCoin();
        }

        go = GameObject.Find("_Director");
        if (go != null)
        {
            MainMenu main = go.GetComponent<MainMenu>();
            main.UpdateCoin();
        }
    }

    public void RefreshUIText()
    {
        if (m_Items.Count > 0)
        {
            foreach (var item in m_Items)
            {
                item.GetComponent<PurchaseItem>().RefreshUIText();
            }
        }
    }

    public void BuyItem(int index)
    {
        Debug.Log("BuyItem - " + index);

        // Each call adds one subscription, and PurchaseResult removes one when the result arrives.
        Purchaser.ActionPurchased += PurchaseResult;
        Singleton<Purchaser>.Instance.BuyItem(index);
    }

    public void ShowAdv(int index)
    {
        if (AdsManager.GetInstance().IsReadyRewardVideoAds())
        {
            AdsManager.GetInstance().ShowShopRewardAds(ShowAdvResult);
            m_RewardAdsItem.SetActive(AdsManager.GetInstance().IsEnableShopRewardVideoAds());
        }
    }

    void ShowAdvResult()
    {
        UserInfo userInfo = UserInfoManager.GetInstance().GetUserInfo();
        Debug.Log("ShowAdvResult - " + userInfo.NumofCoin);

        // Each completed shop ad adds 200 coins and saves.
        UserInfoManager.GetInstance().SetNumofCoin(userInfo.NumofCoin + 200);
        UserInfoManager.GetInstance().Save();
        RefreshCoin();
    }
    public void OnClose()
    {
        gameObject.SetActive(false);
        ActionClosed();
    }

    void PurchaseResult(bool success)
    {
        Debug.Log("PurchaseResult - " + success);

        RefreshCoin();
        Purchaser.ActionPurchased -= PurchaseResult;
    }
}
