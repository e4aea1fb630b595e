/*
 * Sets up OpenIAB billing for the Google store and queries nine product SKUs two seconds after
 * Start. Buy buttons pass an index "0" to "8", which is stored in HKMonoDevelopSingleton together
 * with a screen flag before the matching product is purchased. Billing results arrive through
 * static OpenIABEventManager events, which OnEnable subscribes and OnDisable removes. Each
 * succeeded purchase of a known SKU is consumed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HKAppPurchase : MonoBehaviour {

	private const string SKU = "sku";
		
	/// <summary>
	/// These IDs are used in three places: the query array, OnClickAppPurchase and the
	/// purchaseSucceededEvent switch. A new product needs an entry in all three, or it will be
	/// bought but never consumed.
	/// </summary>
	private const string coins2500Id = "hko.coins.2500";
	private const string coins6000Id = "hko.coins.6000";
	private const string coins15000Id = "hko.coins.15000";
	private const string coins50000Id = "hko.coins.50000";
		
	private const string gems25Id = "hko.gems.25";
	private const string gems60Id = "hko.gems.60";
	private const string gems150Id = "hko.gems.150";
	private const string gems250Id = "hko.gems.250";	
	private const string heartsFull = "hko.hearts.full";	

	private OnePF.Inventory _inventory;
		
	private static Dictionary<string, int> storeSkuIndex;
	private static Dictionary<string, int> localSkuIndex;
	private List<string> inAppItem = new List<string>();
	#region Methods
	/// <summary>
	/// The handlers attach to static events, so the matching removal in OnDisable is needed.
	/// Without it, the events would keep calling handlers on a disabled or destroyed component, and
	/// re-enabling would attach them twice.
	/// </summary>
	void  OnEnable() {		
		// Listen to all events for illustration purposes
		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;			
	}
	
	void  OnDisable() {
		
		// Remove all event handlers
		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	
	// Use this for initialization
	void Start () {
		// Map item skus to store skus - not required, only for illustration purposes
		OnePF.OpenIAB.mapSku(SKU, OnePF.OpenIAB_iOS.STORE, SKU);
		OnePF.OpenIAB.mapSku(SKU, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU);
		// init runs before the coroutine starts, so the inventory query below always comes after
		// init has been called.
		SetIdsForInAppPurchage();
		StartCoroutine(DelayInqueryInventory());
	}

	// Update is called once per frame
	void Update () {
	
	}

	void SetIdsForInAppPurchage()
	{
		string unencodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		OnePF.Options options = new OnePF.Options();
		// Inventory timeout is 20000 ms and store discovery is 10000 ms, but checkInventory is
		// false, so init does not check inventory itself.
		options.checkInventoryTimeoutMs = 20000;
		options.discoveryTimeoutMs = 10000;
		options.checkInventory = false;
		options.verifyMode = OnePF.OptionsVerifyMode.VERIFY_ONLY_KNOWN;
		// Preferred and available stores are both limited to Google, and the public key is keyed
		// by that same store name.
		options.prefferedStoreNames = new string[] { OnePF.OpenIAB_Android.STORE_GOOGLE };
		options.availableStoreNames = new string[] { OnePF.OpenIAB_Android.STORE_GOOGLE };
		options.storeKeys = new Dictionary<string, string>{{OnePF.OpenIAB_Android.STORE_GOOGLE, unencodedPublicKey}};
		options.storeSearchStrategy = OnePF.SearchStrategy.INSTALLER_THEN_BEST_FIT;
		OnePF.OpenIAB.init(options);
	}
	
	IEnumerator DelayInqueryInventory()
	{
		// WaitForSeconds uses scaled time, so a time scale of 0 would hold the query back
		// indefinitely.
		yield return new WaitForSeconds(2);	
		Debug.LogError("In query inventory called1");
		// Holds the same nine IDs that OnClickAppPurchase can buy and that purchaseSucceededEvent
		// consumes.
		string[] test = new string[]{coins2500Id,coins6000Id, coins15000Id, coins50000Id,gems25Id,gems60Id, gems150Id, gems250Id, heartsFull};
		Debug.LogError("In query inventory called2");

		OnePF.OpenIAB.queryInventory(test);
	}
	
	// Use for Buy Button
	public void OnClickAppPurchase(string name)
	{
		// name is the button index as a string. Any value other than "0" to "8" matches no case
		// and starts no purchase.
		switch(name)
		{
			case "0":
				// Shared state is set before purchaseProduct, so it is already in place when the
				// billing events return. Indices 0 to 7 set isStoreScreenActive.
				Singleton<HKMonoDevelopSingleton>.Instance.coinNumber = "0";
				Singleton<HKMonoDevelopSingleton>.Instance.isStoreScreenActive = true;
				Debug.LogError("on Zero....");
				OnePF.OpenIAB.purchaseProduct(coins2500Id);
			break;
			case "1":
				Debug.LogError("on one....");
				Singleton<HKMonoDevelopSingleton>.Instance.coinNumber = "1";
				Singleton<HKMonoDevelopSingleton>.Instance.isStoreScreenActive = true;
				OnePF.OpenIAB.purchaseProduct(coins6000Id);
			break;
			case "2":
				Singleton<HKMonoDevelopSingleton>.Instance.coinNumber = "2";
				Singleton<HKMonoDevelopSingleton>.Instance.isStoreScreenActive = true;
				Debug.LogError("on two....");
				OnePF.OpenIAB.purchaseProduct(coins15000Id);
			break;
			case "3":
				Debug.LogError("on three....");
				Singleton<HKMonoDevelopSingleton>.Instance.coinNumber = "3";
				Singleton<HKMonoDevelopSingleton>.Instance.isStoreScreenActive = true;
				OnePF.OpenIAB.purchaseProduct(coins50000Id);
			break;
			case "4":
				Debug.LogError("on four....");
				Singleton<HKMonoDevelopSingleton>.Instance.coinNumber = "4";
				Singleton<HKMonoDevelopSingleton>.Instance.isStoreScreenActive = true;
				OnePF.OpenIAB.purchaseProduct(gems25Id);
			break;
			case "5":
				Debug.LogError("on five....");
				Singleton<HKMonoDevelopSingleton>.Instance.coinNumber = "5";
				Singleton<HKMonoDevelopSingleton>.Instance.isStoreScreenActive = true;
				OnePF.OpenIAB.purchaseProduct(gems60Id);
			break;
			case "6":
				Debug.LogError("on six....");
				Singleton<HKMonoDevelopSingleton>.Instance.coinNumber = "6";
				Singleton<HKMonoDevelopSingleton>.Instance.isStoreScreenActive = true;
				OnePF.OpenIAB.purchaseProduct(gems150Id);
			break;
			case "7":
				Debug.LogError("on seven....");
				Singleton<HKMonoDevelopSingleton>.Instance.coinNumber = "7";
				Singleton<HKMonoDevelopSingleton>.Instance.isStoreScreenActive = true;
				OnePF.OpenIAB.purchaseProduct(gems250Id);
			break;
			case "8":
				Debug.LogError("on seven....");
				Singleton<HKMonoDevelopSingleton>.Instance.coinNumber = "8";
				// Only index 8, the full-hearts product, sets isLifePurchaseScreenActive instead
				// of the store-screen flag.
				Singleton<HKMonoDevelopSingleton>.Instance.isLifePurchaseScreenActive = true;
				OnePF.OpenIAB.purchaseProduct(heartsFull);
			break;
		}
	}	
	
	void FailedTransaction()
	{
		PurchaseSuccess(false);
		Debug.Log("In App purchase failed......>>>>>>>>>");
	}

	#region Billing events
	private void billingSupportedEvent() {
		Debug.Log("billingSupportedEvent");		
	}
	
	private void billingNotSupportedEvent(string error) {
		Debug.Log("billingNotSupportedEvent: " + error);
	}
		
	/// <summary>
	/// Only logs the result; the inventory is not stored anywhere.
	/// </summary>
	private void queryInventorySucceededEvent (OnePF.Inventory inventory)
	{
		Debug.LogError("In query inventory succeeded event" + inventory.ToString());
	}
	private void queryInventoryFailedEvent(string error)
	{
		Debug.LogError("In query inventory failed....." + error);
	}
	
	
	/// <summary>
	/// Only logs, whatever bol holds.
	/// </summary>
	void PurchaseSuccess(bool bol)
	{
		Debug.LogError("On purchase sucess.....>>>>>");
	}
	
	private void purchaseSucceededEvent(OnePF.Purchase purchase){
        Debug.Log("purchaseSucceededEvent: " + purchase.Sku);
		
        // Every listed SKU is consumed through consumeProduct, which lets the same consumable be
        // bought again. A SKU not in this list is neither consumed nor passed to PurchaseSuccess.
        switch(purchase.Sku) {
			case coins2500Id: 
				OnePF.OpenIAB.consumeProduct(purchase);
				PurchaseSuccess(true);
			break;
			case coins6000Id: 
				OnePF.OpenIAB.consumeProduct(purchase);
				PurchaseSuccess(true);
			break;
			case coins15000Id: 
				OnePF.OpenIAB.consumeProduct(purchase);
				PurchaseSuccess(true);
			break;
			case coins50000Id: 
				OnePF.OpenIAB.consumeProduct(purchase);
				PurchaseSuccess(true);
			break;
			
			case gems25Id: 
				OnePF.OpenIAB.consumeProduct(purchase);
				PurchaseSuccess(true);
			break;
			case gems60Id: 
				OnePF.OpenIAB.consumeProduct(purchase);
				PurchaseSuccess(true);
			break;
			case gems150Id: 
				OnePF.OpenIAB.consumeProduct(purchase);
				PurchaseSuccess(true);
			break;
			case gems250Id: 
				OnePF.OpenIAB.consumeProduct(purchase);
				PurchaseSuccess(true);
			break;
			case heartsFull: 
				OnePF.OpenIAB.consumeProduct(purchase);
				PurchaseSuccess(true);
			break;
		}
    }

	private void purchaseFailedEvent(int errorCode, string errorMessage)
	{
		// Both the message and the numeric code are logged.
		Debug.Log("purchaseFailedEvent: " + errorMessage);
		Debug.Log("purchaseFailedEvent: " + errorCode);

		if(errorCode == 7)
		{
		}
	}
	
	private void consumePurchaseSucceededEvent(OnePF.Purchase purchase)
	{
		// The outcome of consumeProduct is reported here and in consumePurchaseFailedEvent, and
		// both only log.
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}

	private void consumePurchaseFailedEvent(string error)
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}
	#endregion
   
	#endregion
}
