using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Handles the single non-consumable no-ads purchase through Unity IAP.
/// </summary>
public class IAPManager : MonoBehaviour , IStoreListener
{
    public static IAPManager instance { get; set; }

    public static string productNoAds = "buynoads";

    /// <summary>
    /// Static, so a new IAPManager in a later scene reuses the existing connection instead of
    /// initializing again.
    /// </summary>
    private static IStoreController m_StoreController; // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    void Awake()
    {
        // The latest instance replaces any earlier one as the static accessor.
        instance = this;
    }

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }
		
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Non-consumable: the store treats it as owned for good once bought.
		builder.AddProduct(productNoAds, ProductType.NonConsumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }
    /// <summary>
    /// Both references are set together in OnInitialized. Until then every purchase request only
    /// logs a message.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    // No Ad Iap
    public void BuyNoAd()
    {
        BuyProductID(productNoAds);
    }

    /// <summary>
    /// An unknown product or one not available to purchase is ignored without a log message.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
        }
        // Otherwise ...
        else
        {
            // ... report the product look-up failure situation  
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
  


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A product has been purchased by this user.

        if (String.Equals(args.purchasedProduct.definition.id, productNoAds, StringComparison.Ordinal))
        {
            // Clearing removeAds is what stops onbtnPlay from showing ads.
            PlayerPrefsX.SetBool ("removeAds", false);
            // The main menu refresh runs only while build index 1 is active, which is the scene
            // that has the mainmenu-tagged object. In any other scene the saved flag alone records
            // the purchase.
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                GameObject.FindWithTag("mainmenu").GetComponent<MainMenuScript>().CheckForBanner();
                GameObject.FindWithTag("mainmenu").GetComponent<MainMenuScript>().AdsPurchased();
            }
        }
        else
        {
            Debug.Log("Any think Purchased Gold Purchased");
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        // The main menu is updated only when build index 1 is active, as in ProcessPurchase.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            GameObject.FindWithTag("mainmenu").GetComponent<MainMenuScript>().AdsNotPurchased();
        }
    }
}
