// Stand-in for the Android Native plug-in: billing that answers unpaid (connecting succeeds,
// product details are not available, every purchase fails, the inventory holds no purchase
// unless a test records one) and the mail gate, which prints the mail.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AN_InAppType { Consumable, NonConsumable }

public enum GooglePurchaseState { Purchased, Canceled, Refunded }

public class GoogleProductTemplate
{
    public string SKU, LocalizedPrice, PriceCurrencyCode;
    public float Price;
    public AN_InAppType ProductType;
}

public class GooglePurchaseTemplate
{
    public string SKU;
    public GooglePurchaseState State;
}

public class BillingResult
{
    public BillingResult(bool success, GooglePurchaseTemplate purchase = null)
    {
        IsSuccess = success;
        this.purchase = purchase;
    }

    public bool IsSuccess { get; }
    public bool isSuccess => IsSuccess;
    public GooglePurchaseTemplate purchase { get; }
}

public class AndroidInventory
{
    public List<GoogleProductTemplate> Products { get; } = new List<GoogleProductTemplate>();
    public List<GooglePurchaseTemplate> Purchases { get; } = new List<GooglePurchaseTemplate>();
}

/// <summary>Results come on the engine's next frame, as the store answers later.</summary>
public class AndroidInAppPurchaseManager
{
    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    public static AndroidInAppPurchaseManager Client { get; } = new AndroidInAppPurchaseManager();

    public AndroidInventory Inventory { get; } = new AndroidInventory();

    public void AddProduct(GoogleProductTemplate product) => Inventory.Products.Add(product);

    public void Connect(string key) => Later(() => ActionBillingSetupFinished?.Invoke(new BillingResult(true)));

    public void RetrieveProducDetails() => Later(() => ActionRetrieveProducsFinished?.Invoke(new BillingResult(false)));

    public void Purchase(string sku)
    {
        Console.WriteLine("[billing] purchase not paid");
        Later(() => ActionProductPurchased?.Invoke(new BillingResult(false, new GooglePurchaseTemplate { SKU = sku, State = GooglePurchaseState.Canceled })));
    }

    public void Consume(string sku) => Inventory.Purchases.RemoveAll(p => p.SKU == sku);

    /// <summary>
    /// For tests only (nothing in the game or host calls it): records a paid purchase of sku in the
    /// inventory and reports it as purchased.
    /// </summary>
    public static void RecordTestPurchase(string sku)
    {
        var purchase = new GooglePurchaseTemplate { SKU = sku, State = GooglePurchaseState.Purchased };
        Client.Inventory.Purchases.Add(purchase);
        Later(() => ActionProductPurchased?.Invoke(new BillingResult(true, purchase)));
    }

    private static void Later(Action report) => UnityThreadHelper.Dispatcher.Dispatch(report);
}

public static class AndroidSocialGate
{
    public static void SendMail(string title, string body, string subject, string recipients, Texture2D image)
        => Console.WriteLine("[mail] to " + recipients + ": " + subject + "\n" + body);
}
