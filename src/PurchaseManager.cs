/*
 * Start registers the eight product IDs and initializes Unity IAP with this object as listener.
 * OnInitialized keeps the store controller, and Purchase refuses to start until it is set. The
 * store then calls ProcessPurchase, which matches the product ID and calls the matching reward
 * method. Coin packs are consumable so they can be bought again; the two planes are
 * non-consumable.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Store purchases of the ProductIDs products: six coin packs and two planes. A completed
/// purchase pays its reward through the coin shop or the main window; a failed one changes
/// nothing and is reported.
/// </summary>
public class PurchaseManager : Singleton<PurchaseManager>, IStoreListener
{
    IStoreController mStoreController;

    void Start()
    {
        ConfigurationBuilder tBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        tBuilder.AddProduct(ProductIDs.mProductID_0, ProductType.Consumable);
        tBuilder.AddProduct(ProductIDs.mProductID_1, ProductType.Consumable);
        tBuilder.AddProduct(ProductIDs.mProductID_2, ProductType.Consumable);
        tBuilder.AddProduct(ProductIDs.mProductID_3, ProductType.Consumable);
        tBuilder.AddProduct(ProductIDs.mProductID_4, ProductType.Consumable);
        tBuilder.AddProduct(ProductIDs.mProductID_5, ProductType.Consumable);
        tBuilder.AddProduct(ProductIDs.mProductID_6, ProductType.NonConsumable);
        tBuilder.AddProduct(ProductIDs.mProductID_7, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, tBuilder);
    }

    public void Purchase(string tProductID)
    {
        // Null until OnInitialized has run; a purchase asked for earlier is logged and dropped,
        // not queued.
        if (mStoreController == null)
        {
            Debug.Log("Purchase failed: the store is not ready");
            return;
        }
        mStoreController.InitiatePurchase(tProductID);
    }

    public void OnInitialized(IStoreController tController)
    {
        mStoreController = tController;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs tArgs)
    {
        // The case labels need the ProductIDs fields to be constants. An ID matching no case pays
        // nothing but is still completed.
        switch (tArgs.purchasedProduct.definition.id)
        {
            case ProductIDs.mProductID_0:
                UIWindowCoinShop.instance.Purchase_Reward_Coin_500();
                break;
            case ProductIDs.mProductID_1:
                UIWindowCoinShop.instance.Purchase_Reward_Coin_1100();
                break;
            case ProductIDs.mProductID_2:
                UIWindowCoinShop.instance.Purchase_Reward_Coin_1725();
                break;
            case ProductIDs.mProductID_3:
                UIWindowCoinShop.instance.Purchase_Reward_Coin_3000();
                break;
            case ProductIDs.mProductID_4:
                UIWindowCoinShop.instance.Purchase_Reward_Coin_6500();
                break;
            case ProductIDs.mProductID_5:
                UIWindowCoinShop.instance.Purchase_Reward_Coin_11250();
                break;
            case ProductIDs.mProductID_6:
                UIWindowMain.instance.Purchase_FlightType_4();
                break;
            case ProductIDs.mProductID_7:
                UIWindowMain.instance.Purchase_FlightType_5();
                break;
        }
        // Complete tells the store the purchase is finished, so the reward above must already be
        // paid; the store does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product tProduct, PurchaseFailureReason tReason)
    {
        // Only logs the failure; no reward method is called and no window is told.
        Debug.Log("Purchase failed: " + tProduct.definition.id + ", " + tReason);
    }
}
