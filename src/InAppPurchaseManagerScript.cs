/*
 * Gives the billing plugin a table of twenty products in Start, asks it for their details and
 * listens for its product, purchase and restore events. Purchases and restores both end in grant,
 * which finds a product's slot by identifier and adds hints, unlocks unlimited hints, removes ads
 * or buys the matching theme. BuyItem and BuyTheme index that table, so they need Start to have
 * run first.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

//buys through the store: item 0 ten hints, 1 fifty hints, 2 unlimited hints, 3 to 18 the themes 1 to 16, 19 remove ads
public class InAppPurchaseManagerScript : MonoBehaviour
{
    public static InAppPurchaseManagerScript instance;

    private BillingProduct[] products;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        products = new BillingProduct[20];
        products[0] = new BillingProduct { ProductIdentifier = "hints_10", IsConsumable = true };
        products[1] = new BillingProduct { ProductIdentifier = "hints_50", IsConsumable = true };
        // Only the two hint packs set IsConsumable; the rest leave it unset.
        products[2] = new BillingProduct { ProductIdentifier = "hints_unlimited" };
        for (int i = 1; i <= 16; i++)
        {
            // Theme i goes to slot i + 2, so theme_1 is slot 3 and theme_16 is slot 18.
            products[i + 2] = new BillingProduct { ProductIdentifier = "theme_" + i };
        }
        products[19] = new BillingProduct { ProductIdentifier = "remove_ads" };

        NPBinding.Billing.DidFinishProductsRequestEvent += productsReceived;
        NPBinding.Billing.DidFinishProductPurchaseEvent += purchaseFinished;
        NPBinding.Billing.DidFinishRestoringPurchasesEvent += restoreFinished;
        NPBinding.Billing.RequestForBillingProducts(products);
    }

    public void BuyItem(int index)
    {
        NPBinding.Billing.BuyProduct(products[index]);
    }

    public void BuyTheme(int themeIndex)
    {
        // Themes are numbered from 1 here, so BuyTheme(1) buys slot 3.
        BuyItem(themeIndex + 2);
    }

    public void RestoreCompletedTransactions()
    {
        NPBinding.Billing.RestorePurchases();
    }

    void productsReceived(BillingProduct[] received, string error)
    {
        // On error nothing is saved; otherwise the localized price of received[3] is kept under
        // ThemeRate.
        if (error == null)
        {
            PlayerPrefs.SetString("ThemeRate", received[3].LocalizedPrice);
            PlayerPrefs.Save();
        }
    }

    void purchaseFinished(BillingTransaction transaction)
    {
        if (transaction.TransactionState == eBillingTransactionState.PURCHASED)
        {
            grant(transaction.ProductIdentifier);
        }
    }

    //consumable hints are not restored
    void restoreFinished(BillingTransaction[] transactions, string error)
    {
        foreach (BillingTransaction transaction in transactions)
        {
            // What comes back is unlimited hints, a theme or ad removal, each granted through the
            // same path as a fresh purchase.
            if (transaction.TransactionState == eBillingTransactionState.PURCHASED && !products[indexOf(transaction.ProductIdentifier)].IsConsumable)
            {
                grant(transaction.ProductIdentifier);
            }
        }
    }

    void grant(string productIdentifier)
    {
        int index = indexOf(productIdentifier);
        if (index == 0)
        {
            HintManagerScript.instants.BuyHint(10);
        }
        else if (index == 1)
        {
            HintManagerScript.instants.BuyHint(50);
        }
        else if (index == 2)
        {
            HintManagerScript.instants.purchaseInfitity();
        }
        else if (index == 19)
        {
            AdManagerScript.instance.removeAdsDone();
        }
        else
        {
            // Every slot not handled above is treated as a theme: slot 3 reads themeNameList[1],
            // and slot 18 reads themeNameList[16].
            GameManagerScript.instance.buyTheme(ThemeManagerScript.instance.themeNameList[index - 2], true);
        }
    }

    int indexOf(string productIdentifier)
    {
        // Returns -1 when no product has that identifier.
        return System.Array.FindIndex(products, p => p.ProductIdentifier == productIdentifier);
    }
}
