/*
 * Tests HKAppPurchase in the Store scene against the OpenIAB test double. The constructor adds the
 * component to an inactive object, activates it and runs one frame, so each test begins after the
 * store has set up billing. Results are read from the error log that SceneTest captures, from
 * OpenIAB's options and consumed list, and from flags on the shared singleton.
 */
using OnePF;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
    readonly HKAppPurchase store;

    public StoreTests() : base("Store")
    {
        var go = new GameObject("Store");
        go.SetActive(false);
        store = go.AddComponent<HKAppPurchase>();
        go.SetActive(true);
        Host.Frame();
    }

    [Fact]
    public void StartStartsBillingAndQueriesTheInventoryTwoSecondsLater()
    {
        Assert.Equal(2, OpenIAB.skuMap.Count);
        Assert.Equal(new[] { OpenIAB_Android.STORE_GOOGLE }, OpenIAB.options.prefferedStoreNames);
        Assert.Equal(new[] { OpenIAB_Android.STORE_GOOGLE }, OpenIAB.options.availableStoreNames);
        Assert.Equal(OptionsVerifyMode.VERIFY_ONLY_KNOWN, OpenIAB.options.verifyMode);
        Assert.False(OpenIAB.options.checkInventory);
        Assert.Contains("billingSupportedEvent", log.ToString());

        // The inventory query is delayed: nothing is logged at 1.9 seconds, and it appears once
        // the total reaches 2.0 seconds, listing all nine products.
        Host.Run(1.9f);
        Assert.DoesNotContain("query inventory succeeded", log.ToString());
        Host.Run(0.1f);
        Assert.Contains("In query inventory succeeded eventInventory of hko.coins.2500, hko.coins.6000, hko.coins.15000, hko.coins.50000, " +
            "hko.gems.25, hko.gems.60, hko.gems.150, hko.gems.250, hko.hearts.full, 0 purchases", log.ToString());
    }

    [Fact]
    public void BuyButtonsAskForTheirPackAndTheUnpaidAnswerIsAFailure()
    {
        string[] skus = { "hko.coins.2500", "hko.coins.6000", "hko.coins.15000", "hko.coins.50000", "hko.gems.25", "hko.gems.60", "hko.gems.150", "hko.gems.250" };
        for (int i = 0; i < 8; i++)
        {
            // Index i requests skus[i] and stores the index string in coinNumber; with PaysForTest
            // false, each request ends in purchaseFailedEvent.
            store.OnClickAppPurchase(i.ToString());
            Assert.Equal(i.ToString(), Shared.coinNumber);
            Assert.Contains("purchaseFailedEvent: Not paid: " + skus[i], log.ToString());
        }
        Assert.True(Shared.isStoreScreenActive);
        Assert.False(Shared.isLifePurchaseScreenActive);
        // Index 8 is the hearts pack, and it also turns on the life purchase screen.
        store.OnClickAppPurchase("8");
        Assert.True(Shared.isLifePurchaseScreenActive);
        Assert.Contains("purchaseFailedEvent: Not paid: hko.hearts.full", log.ToString());

        int logged = log.ToString().Length;
        // Index 9 is past the last pack: coinNumber keeps "8", nothing new is logged as a failure,
        // and nothing is consumed.
        store.OnClickAppPurchase("9");
        Assert.Equal("8", Shared.coinNumber);
        Assert.DoesNotContain("Not paid", log.ToString().Substring(logged));
        Assert.Empty(OpenIAB.consumed);
    }

    [Fact]
    public void APaidPurchaseOfAKnownSkuIsConsumed()
    {
        OpenIAB.PaysForTest = true;
        store.OnClickAppPurchase("4");
        // Only the known sku from index 4 is consumed; the paid purchase of an unregistered sku is
        // not.
        OpenIAB.purchaseProduct("unknown.sku");
        Assert.Equal(new[] { "hko.gems.25" }, OpenIAB.consumed.ConvertAll(purchase => purchase.Sku));
    }

    [Fact]
    public void NoBillingEventReachesADisabledStore()
    {
        store.gameObject.SetActive(false);
        int logged = log.ToString().Length;
        OpenIAB.PaysForTest = true;
        // With the store object inactive, the purchase, inventory and init events leave the log
        // unchanged and consume nothing.
        OpenIAB.purchaseProduct("hko.coins.2500");
        OpenIAB.queryInventory(new[] { "hko.coins.2500" });
        OpenIAB.init(new Options());
        Assert.Empty(OpenIAB.consumed);
        Assert.Equal("", log.ToString().Substring(logged));
    }
}
