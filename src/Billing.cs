/*
 * Sets up Unity IAP with one product, and turns ads off through AdsManager when a purchase of that
 * product is processed. Start builds the configuration and starts initialization asynchronously.
 * OnInitialized or OnInitializeFailed then set init and the static controller references that
 * BuyProductID needs, so a purchase requested before initialization finishes is only logged and
 * dropped. The object is kept across scene loads.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class Billing : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Product id registered with the store in Start and matched in ProcessPurchase.
    /// </summary>
    public const string AdsRemove = "ads_remove";

    public static Billing GetInstance()
    {
        return GameObject.Find("Billing").GetComponent<Billing>();
    }

    private const string Key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    private readonly string PackageName = "com.fenvirio.gobollo";
    /// <summary>
    /// Set only by the initialization callbacks; BuyProductID refuses to buy while it is false.
    /// </summary>
    private bool init = false;

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // As a Consumable, the product can be bought more than once, and ProcessPurchase acts on
        // each purchase.
        builder.AddProduct(AdsRemove, ProductType.Consumable);
        // The key is handed to the Google Play store configuration before initialization begins.
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(Key);

        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Looks the product up and starts an asynchronous purchase, whose result arrives later through
    /// ProcessPurchase or OnPurchaseFailed. Any exception is caught and logged, so it never reaches
    /// the caller.
    /// </summary>
    public void BuyProductID(string productId)
    {
        try
        {
            if (init)
            {
                Product product = m_StoreController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        m_StoreController = null;
        m_StoreExtensionProvider = null;
        // Later BuyProductID calls are then refused until initialization succeeds.
        init = false;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        init = true;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {

    }

    /// <summary>
    /// Stops ads before returning Complete, which tells Unity IAP the purchase has been handled.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.id == AdsRemove)
        {
            AdsManager.GetInstance().StopAds();
        }

        return PurchaseProcessingResult.Complete;
    }
}
