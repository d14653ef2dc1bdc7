using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

/// <summary>
/// Unity IAP listener that sells six consumable coin packs. Purchase outcomes reach the game only
/// through the ActionPurchased event.
/// </summary>
public class Purchaser : Singleton<Purchaser>, IStoreListener
{
    /// <summary>
    /// Pairs a store product id with the number of coins it credits.
    /// </summary>
    public class PurchaseItem
    {
        string _id;
        int _value;

        public PurchaseItem(string Id, int Val)
        {
            _id = Id;
            _value = Val;
        }

        public string id
        {
            get { return _id; }
        }

        public int value
        {
            get { return _value; }
        }
    };
    /// <summary>
    /// The position in this array is the index BuyItem expects. Init fills all six slots before the
    /// builder reads them.
    /// </summary>
    private PurchaseItem[] m_Items = new PurchaseItem[6];
    // Unity IAP objects

    private IStoreController m_StoreController;          // The Unity Purchasing system.
    private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // 결제 성공 여부 체크

    public static event Action<bool> ActionPurchased = (a) => { };

    void Start()
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// Until OnInitialized has stored both references, a repeated call registers the products and
    /// starts initialization again.
    /// </summary>
    public override void Init()
    {
        if (IsInitialized())
            return;

        m_Items[0] = new PurchaseItem("com.calverex.edo2048.product001", 12000);
        m_Items[1] = new PurchaseItem("com.calverex.edo2048.product002", 150000);
        m_Items[2] = new PurchaseItem("com.calverex.edo2048.product003", 1000);
        m_Items[3] = new PurchaseItem("com.calverex.edo2048.product004", 5500);
        m_Items[4] = new PurchaseItem("com.calverex.edo2048.product005", 39000);
        m_Items[5] = new PurchaseItem("com.calverex.edo2048.product006", 70000);

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Every entry is registered as Consumable, so a pack can be bought again and is credited
        // on each ProcessPurchase call.
        for (int Index = 0; Index < m_Items.Length; ++Index)
        {
            builder.AddProduct(m_Items[Index].id, ProductType.Consumable);
        }

        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Needs a finished initialization, because the controller is null until OnInitialized runs.
    /// </summary>
    public Product[] GetProductAll()
    {
        return m_StoreController.products.all;
    }

    // 초기화 성공
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized");

        // Purchasing has succeeded initializing. Collect our Purchasing references.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    // 초기화 실패
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    // 결제 성공
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        bool validPurchase = false;

        for (int Index = 0; Index < m_Items.Length; ++Index)
        {
            // Ordinal match on the generic id. The first matching entry wins and the loop stops.
            if (string.Equals(args.purchasedProduct.definition.id, m_Items[Index].id, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                Product purchaseProduct = args.purchasedProduct;

                // Adbrix 구매로그
                AdbrixManager.GetInstance().LogEventInAppPurchasing(null, null, purchaseProduct.definition.id, (double)purchaseProduct.metadata.localizedPrice,
                  1, purchaseProduct.metadata.isoCurrencyCode, null);

                // 코인 지급
                UserInfo userData = UserInfoManager.GetInstance().GetUserInfo();
                // Coins are added and saved before listeners are told, so a handler that reads the
                // balance sees the new total. Buying product001 with 500 coins leaves 12500.
                UserInfoManager.GetInstance().SetNumofCoin(userData.NumofCoin + m_Items[Index].value);
                UserInfoManager.GetInstance().Save();

                // ActionPurchased starts with an empty handler, so this call never meets a null
                // delegate, even with no subscribers.
                ActionPurchased(true);
                validPurchase = true;
                break;
            }
        }

        // An id not in m_Items credits nothing and reports false. Complete is still returned
        // below, so the store does not deliver it again.
        if (!validPurchase)
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));

            ActionPurchased(false);
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// ActionPurchased is not raised on failure, so listeners waiting on it hear nothing. The log
    /// shows the store-specific id rather than the generic one.
    /// </summary>
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", i.definition.storeSpecificId, p));
    }

    /// <summary>
    /// Index must be 0 to 5 to match m_Items, or the array access throws before a purchase starts.
    /// </summary>
    public void BuyItem(int Index)
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        // NOTE: Apple sandboxed purchases return success offline, which could be a sandbox 
        // purchase or a 'hostile' customer, so always do server-side receipt validation.

        BuyProductID(m_Items[Index].id);
    }

    /// <summary>
    /// Starts a purchase only when initialized and the product is available. Otherwise it just
    /// logs, and no callback or event follows.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            //구매 요청 성공했다면.. 구매 리스너로 간다.
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
}
