// Stand-in for Android Native's AndroidInAppPurchaseManager and AndroidInventory: connects, lists no purchases, refuses every purchase.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AndroidInAppPurchaseManager
{
    const int Ok = 0, Error = 6, ItemNotOwned = 8;

    static AndroidInAppPurchaseManager client;
    public static AndroidInAppPurchaseManager Client => client ??= new AndroidInAppPurchaseManager();

    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    static AndroidInAppPurchaseManager() => Host.HostReset += () =>
    {
        client = null;
        ActionProductPurchased = null; ActionProductConsumed = null; ActionBillingSetupFinished = null; ActionRetrieveProducsFinished = null;
    };

    readonly List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
    public AndroidInventory Inventory { get; } = new AndroidInventory();

    static void Log(string message) => Debug.Log("Billing: " + message);

    public void AddProduct(string sku) => AddProduct(new GoogleProductTemplate { SKU = sku });
    public void AddProduct(GoogleProductTemplate product) { Log("AddProduct " + product.SKU); products.Add(product); }

    public void Connect()
    {
        Log("Connect");
        AndroidCallbacks.Later(() => ActionBillingSetupFinished?.Invoke(new BillingResult(Ok, "Setup successful.")));
    }

    public void RetrieveProducDetails()
    {
        Log("RetrieveProducDetails");
        AndroidCallbacks.Later(() => ActionRetrieveProducsFinished?.Invoke(new BillingResult(Ok, "Inventory refresh successful.")));
    }

    /// <summary>
    /// Google Play would open its purchase flow. Here every purchase fails with response 6 on the
    /// next frame, so IsSuccess is false.
    /// </summary>
    public void Purchase(string sku)
    {
        Log("Purchase " + sku + " refused: nothing is paid in this build");
        AndroidCallbacks.Later(() => ActionProductPurchased?.Invoke(
            new BillingResult(Error, "Purchase refused: nothing is paid in this build", new GooglePurchaseTemplate { SKU = sku })));
    }

    /// <summary>
    /// Consume fails with response 8 for every SKU, whether or not it is in Inventory.Purchases.
    /// </summary>
    public void Consume(string sku)
    {
        Log("Consume " + sku + " refused: item not owned");
        AndroidCallbacks.Later(() => ActionProductConsumed?.Invoke(
            new BillingResult(ItemNotOwned, "Item not owned", new GooglePurchaseTemplate { SKU = sku })));
    }
}

public class AndroidInventory
{
    public List<GooglePurchaseTemplate> Purchases { get; } = new List<GooglePurchaseTemplate>();
    public bool IsProductPurchased(string sku) => Purchases.Any(p => p.SKU == sku);
}
