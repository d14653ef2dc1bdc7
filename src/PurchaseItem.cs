/*
 * Draws one shop row and forwards its button to the owning Shop: BuyItem for a purchase row,
 * ShowAdv otherwise, both with the row's id. Init fills the name, sub text and state badge; the
 * index overload also keeps the string indices so that RefreshUIText can reload both texts in the
 * current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseItem : MonoBehaviour
{
    private const string TYPE_ICON_FREE = "UI/icon_shop_01";
    private const string TYPE_ICON_HOT = "UI/icon_shop_02";
    private const string TYPE_ICON_BEST = "UI/icon_shop_03";

    public enum eItemState
    {
        Normal,

        Free,
        Hot,
        Best,
    }

    private int m_ID;
    /// <summary>
    /// Chooses both the button label and whether OnBuyItem buys or shows an ad.
    /// </summary>
    private bool m_IsPurchase;

    public Image m_State;
    public Text m_Product;
    public Text m_Price;

    public Text m_ButtonText;

    public Shop m_Shop;

    /// <summary>
    /// Set only by the index overload of Init; while false, RefreshUIText leaves the product and
    /// sub texts as they were passed.
    /// </summary>
    private bool m_IsInternalTextInit = false;
    private int m_InternalTextNameIndex;
    private int m_InternalTextSubTextIndex;

    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Init(Shop parent, int id, eItemState state, int nameIndex, int subTextIndex, bool isPurchase)
    {
        m_IsInternalTextInit = true;
        m_InternalTextNameIndex = nameIndex;
        m_InternalTextSubTextIndex = subTextIndex;

        // Resolves the indices now and hands the strings to the other overload, which ends by
        // calling RefreshUIText.
        Init(parent, id, state, StringFileLoader.GetInstance().GetString(nameIndex), StringFileLoader.GetInstance().GetString(subTextIndex), isPurchase);
    }
    public void Init(Shop parent, int id, eItemState state, string name, string subText, bool isPurchase)
    {
        Debug.Log("PurchaseItem::Init id " + id);
        m_Shop = parent;
        m_ID = id;

        m_Product.text = name;
        // The sub text goes into the price label.
        m_Price.text = subText;
        m_IsPurchase = isPurchase;

        switch(state)
        {
            // Normal hides the badge; each other state loads its own icon into it.
            case eItemState.Normal:
                m_State.enabled = false;
                break;

            case eItemState.Free:
                m_State.sprite = Resources.Load(TYPE_ICON_FREE, typeof(Sprite)) as Sprite;
                break;

            case eItemState.Hot:
                m_State.sprite = Resources.Load(TYPE_ICON_HOT, typeof(Sprite)) as Sprite;
                break;

            case eItemState.Best:
                m_State.sprite = Resources.Load(TYPE_ICON_BEST, typeof(Sprite)) as Sprite;
                break;
        }

        RefreshUIText();
    }

    public void RefreshUIText()
    {
        if (m_IsPurchase)
        {
            m_ButtonText.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_ShopItem_Purchase);
        }
        else
        {
            m_ButtonText.text = StringFileLoader.GetInstance().GetString((int)StringFileLoader.eStringIndex.eStringIndex_Use);
        }

        // Reading by index again lets a language change update text that was set through the index
        // overload.
        if (m_IsInternalTextInit)
        {
            m_Price.text = StringFileLoader.GetInstance().GetString(m_InternalTextSubTextIndex);
            m_Product.text = StringFileLoader.GetInstance().GetString(m_InternalTextNameIndex);
        }
    }

    public void OnBuyItem()
    {
        if (m_IsPurchase)
        {
            m_Shop.BuyItem(m_ID);
        }
        else
        {
            m_Shop.ShowAdv(m_ID);
        }
    }
}
