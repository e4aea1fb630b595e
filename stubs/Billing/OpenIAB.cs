// Stand-in for the billing add-on (OpenIAB), not a rebuild: there is no store here, so it answers
// unpaid. Billing is supported, an inventory query answers with the asked skus and no purchase, and a
// purchase fails, unless a test's own call has set PaysForTest. Each answer goes out at once through
// OpenIABEventManager's events.
using System;
using System.Collections.Generic;

namespace OnePF
{
    public static class OpenIAB
    {
        /// <summary>Set only by a test's own call: then a purchase is paid.</summary>
        public static bool PaysForTest { get; set; }

        public static Options options { get; private set; }
        public static readonly Dictionary<string, string> skuMap = new Dictionary<string, string>();
        public static readonly List<Purchase> consumed = new List<Purchase>();

        public static void mapSku(string sku, string storeName, string storeSku) { skuMap[storeName + "/" + sku] = storeSku; }

        /// <summary>
        /// The options are only kept in this stub: no store is searched or checked, whatever their
        /// store names, keys, timeouts or search strategy say, unlike OpenIAB, which uses them to
        /// connect.
        /// </summary>
        public static void init(Options options)
        {
            OpenIAB.options = options;
            OpenIABEventManager.RaiseBillingSupported();
        }

        public static void queryInventory(string[] skus) => OpenIABEventManager.RaiseQueryInventorySucceeded(new Inventory(skus));

        public static void purchaseProduct(string sku)
        {
            if (PaysForTest) OpenIABEventManager.RaisePurchaseSucceeded(new Purchase { Sku = sku });
            else OpenIABEventManager.RaisePurchaseFailed(NotPaid, "Not paid: " + sku);
        }

        /// <summary>The answer to an unpaid purchase, the player's cancel.</summary>
        public const int NotPaid = 1;

        /// <summary>
        /// Consuming never fails in this stub: the purchase is only added to consumed and the
        /// success event is raised at once, while OpenIAB asks the store and can answer through
        /// consumePurchaseFailedEvent.
        /// </summary>
        public static void consumeProduct(Purchase purchase)
        {
            consumed.Add(purchase);
            OpenIABEventManager.RaiseConsumePurchaseSucceeded(purchase);
        }
    }

    public static class OpenIAB_iOS { public const string STORE = "appstore"; }
    public static class OpenIAB_Android { public const string STORE_GOOGLE = "googleplay"; }

    public enum OptionsVerifyMode { VERIFY_ONLY_KNOWN }
    public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public int checkInventoryTimeoutMs, discoveryTimeoutMs;
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames, availableStoreNames;
        public Dictionary<string, string> storeKeys;
        public SearchStrategy storeSearchStrategy;
    }

    public class Inventory
    {
        public Inventory(string[] skus) { Skus = skus; }
        public string[] Skus { get; }
        public List<Purchase> Purchases { get; } = new List<Purchase>();
        public override string ToString() => "Inventory of " + string.Join(", ", Skus) + ", " + Purchases.Count + " purchases";
    }

    public class Purchase
    {
        public string Sku { get; set; }
        public override string ToString() => "Purchase of " + Sku;
    }
}

public static class OpenIABEventManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<OnePF.Inventory> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<OnePF.Purchase> purchaseSucceededEvent;
    public static event Action<int, string> purchaseFailedEvent;
    public static event Action<OnePF.Purchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void RaiseBillingSupported() => billingSupportedEvent?.Invoke();
    internal static void RaiseQueryInventorySucceeded(OnePF.Inventory inventory) => queryInventorySucceededEvent?.Invoke(inventory);
    internal static void RaisePurchaseSucceeded(OnePF.Purchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
    internal static void RaisePurchaseFailed(int code, string message) => purchaseFailedEvent?.Invoke(code, message);
    internal static void RaiseConsumePurchaseSucceeded(OnePF.Purchase purchase) => consumePurchaseSucceededEvent?.Invoke(purchase);
}
