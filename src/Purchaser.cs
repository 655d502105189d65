/*
 * Connects the game's shop screens to Unity IAP. Start registers five consumable gold packs and
 * three non-consumable products, then hands itself to UnityPurchasing.Initialize. The store can be
 * used only after OnInitialized has stored the controller and the extension provider. BuyProductID
 * starts a purchase, and every result ends in PurchaseComplete, which tells whichever of the
 * BuyCoinWithDiamond and BuyPlayer controls are set. A result can be a failure here before any
 * store call, a store failure in OnPurchaseFailed, or a success in ProcessPurchase.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Store purchases through Unity IAP. Every outcome, success or failure, goes to the open shops'
/// OnPurchaseComplete.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set in Awake, so a second Purchaser replaces the first as the shared instance.
    /// </summary>
    public static Purchaser m_Instance;

    // The gold ids are the ones BuyCoinWithDiamond.BuyDiamond builds from valueDiamond.
    public const string kProductIDConsumableGold1000 = "com.fentavik.ninjachipmunk.gold1000";
    public const string kProductIDConsumableGold5500 = "com.fentavik.ninjachipmunk.gold5500";
    public const string kProductIDConsumableGold14400 = "com.fentavik.ninjachipmunk.gold14400";
    public const string kProductIDConsumableGold32500 = "com.fentavik.ninjachipmunk.gold32500";
    public const string kProductIDConsumableGold63000 = "com.fentavik.ninjachipmunk.gold63000";
    public const string kProductIDNonConsumableRemoveAds = "com.fentavik.ninjachipmunk.removeads";
    public const string kProductIDNonConsumableSam = "com.fentavik.ninjachipmunk.sam";
    public const string kProductIDNonConsumableTom = "com.fentavik.ninjachipmunk.tom";

    /// <summary>
    /// Both stay null until OnInitialized. BuyProductID checks the controller and RestorePurchases
    /// checks the extension provider, so calls made before then fail instead of throwing.
    /// </summary>
    IStoreController m_StoreController;
    IExtensionProvider m_StoreExtensionProvider;

    void Awake()
    {
        m_Instance = this;
    }

    void Start()
    {
        // A store handed over before Start is kept.
        if (m_StoreController != null)
            return;
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(kProductIDConsumableGold1000, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumableGold5500, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumableGold14400, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumableGold32500, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumableGold63000, ProductType.Consumable);
        builder.AddProduct(kProductIDNonConsumableRemoveAds, ProductType.NonConsumable);
        builder.AddProduct(kProductIDNonConsumableSam, ProductType.NonConsumable);
        builder.AddProduct(kProductIDNonConsumableTom, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Buys the product; without a store, or for a product the store does not sell, the purchase
    /// fails at once.
    /// </summary>
    public void BuyProductID(string productId)
    {
        if (m_StoreController != null)
        {
            Product product = m_StoreController.products.WithID(productId);
            // A product the store does not know gives null, and one it lists but cannot sell has
            // availableToPurchase false; both fall through to the failure below.
            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product);
                return;
            }
        }
        Debug.Log("BuyProductID FAIL. Not purchasing product: " + productId);
        // The failure is reported inside this call, so the shops get OnPurchaseComplete before
        // BuyProductID returns.
        PurchaseComplete(false, productId);
    }

    /// <summary>
    /// Asks the store to restore earlier purchases, which come back through ProcessPurchase.
    /// </summary>
    public void RestorePurchases()
    {
        if (m_StoreExtensionProvider == null)
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        // The restore's result is only logged; nothing here tells the shops whether the restore
        // ran.
        var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
        apple.RestoreTransactions(result => Debug.Log("RestorePurchases continuing: " + result));
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        PurchaseComplete(true, args.purchasedProduct.definition.id);
        // Complete tells Unity IAP that the purchase is finished, so it is not delivered again on
        // a later launch; Pending would keep it open.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed: " + product.definition.id + ", " + failureReason);
        PurchaseComplete(false, product.definition.id);
    }

    void PurchaseComplete(bool isSuccessful, string productId)
    {
        // Each control is told whenever it is set, so with both shops open, each one also receives
        // outcomes for products it did not start.
        if (BuyCoinWithDiamond.controls != null)
            BuyCoinWithDiamond.controls.OnPurchaseComplete(isSuccessful, productId);
        if (BuyPlayer.controls != null)
            BuyPlayer.controls.OnPurchaseComplete(isSuccessful, productId);
    }
}
