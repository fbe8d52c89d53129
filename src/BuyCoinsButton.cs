using UnityEngine;

/// <summary>
/// Starts a Google Play purchase for a coin pack, chosen by its dollar price.
/// </summary>
public class BuyCoinsButton : MonoBehaviour 
{
    public int amount;
    public StoreItemScript parentScript;
    public float itemPriceInDollars;

    /**
     * @var SKUs string array This string array will hold the Google Play SKU codes for each item
     */
    public static string[] SKUs = new string[] {
        "com.zennetra.zombiegame.coinspack1",
        "com.zennetra.zombiegame.coinspack2",
        "com.zennetra.zombiegame.coinspack3",
        "com.zennetra.zombiegame.coinspack4",
    };

    public static bool once = true;

    public static string IAPKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    void Start()
    {
        // The static flag makes init run once per process, even with several buttons.
        if (once)
        {
            once = false;
            InitSystem();
        }
    }

    void OnClick()
    {
        PurchaseProduct();
    }

    /**
     * @brief Initialise the IAP System and optionally enable logging
     */
    private void InitSystem()
    {
        Debug.Log("Initiating IAP System");
        GoogleIAB.init(IAPKey);
        GoogleIAB.enableLogging(true);
    }

    
    /**
     * @brief Complete an in-app product purchase
     */
    private void PurchaseProduct()
    {
        // Check if the device can make in-app purchases (billing supported)
        if (GoogleIABEventListener.canMakePurchases)
        {
            // Exact float match: only prices 1, 2, 5 and 10 map to a SKU; any other price does
            // nothing.
            if (itemPriceInDollars == 1f)
            {
                GoogleIAB.purchaseProduct(SKUs[0]);
            }
            else if (itemPriceInDollars == 2f)
            {
                GoogleIAB.purchaseProduct(SKUs[1]);
            }
            else if (itemPriceInDollars == 5f)
            {
                GoogleIAB.purchaseProduct(SKUs[2]);
            }
            else if (itemPriceInDollars == 10f)
            {
                GoogleIAB.purchaseProduct(SKUs[3]);
            }
            
        }
    } 
}
