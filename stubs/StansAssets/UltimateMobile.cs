// Stand-in for Stan's Assets Ultimate Mobile billing (UM_InAppPurchaseManager): the store connects but every purchase answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UM_InAppProduct
{
    public string id;
}

[Serializable]
public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_BillingConnectionResult
{
    public bool isSuccess;
    public string message;
    public override string ToString() { return "UM_BillingConnectionResult: " + (isSuccess ? "success" : "failed") + " (" + message + ")"; }
}

public static class UM_InAppPurchaseManager
{
    /// <summary>The products the store has been asked about.</summary>
    public static readonly List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();
    public static readonly UM_InAppClient Client = new UM_InAppClient();

    internal static UM_InAppProduct Product(string id)
    {
        UM_InAppProduct product = InAppProducts.Find(p => p.id == id);
        if (product == null) InAppProducts.Add(product = new UM_InAppProduct { id = id });
        return product;
    }
}

/// <summary>
/// Answers each call on a later frame through its event, as the store does. Test hook: TestSucceedNextPurchase(productId)
/// lets the next purchase of that product succeed; only a test calls it, no game code does.
/// </summary>
public class UM_InAppClient
{
    public event Action<UM_BillingConnectionResult> OnServiceConnected;
    public event Action<UM_PurchaseResult> OnPurchaseFinished;
    public bool IsConnected { get; private set; }
    readonly HashSet<string> purchased = new HashSet<string>(), succeedNext = new HashSet<string>();

    public void Connect()
    {
        EngineLoop.Schedule(0f, () =>
        {
            IsConnected = true;
            if (OnServiceConnected != null) OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true, message = "connected" });
        });
    }

    public void Purchase(string productId)
    {
        UM_InAppProduct product = UM_InAppPurchaseManager.Product(productId);
        bool paid = IsConnected && succeedNext.Remove(productId);
        if (paid) purchased.Add(productId);
        Debug.Log("[Billing] purchase of " + productId + (paid ? " paid" : " not paid"));
        Finish(new UM_PurchaseResult { isSuccess = paid, product = product });
    }

    /// <summary>Replays a successful result for each product bought.</summary>
    public void RestorePurchases()
    {
        foreach (string id in purchased) Finish(new UM_PurchaseResult { isSuccess = true, product = UM_InAppPurchaseManager.Product(id) });
    }

    public bool IsProductPurchased(string productId) { return purchased.Contains(productId); }

    void Finish(UM_PurchaseResult result)
    {
        EngineLoop.Schedule(0f, () => { if (OnPurchaseFinished != null) OnPurchaseFinished(result); });
    }

    /// <summary>Test hook: the next purchase of productId, once connected, succeeds. No game code calls this.</summary>
    public void TestSucceedNextPurchase(string productId) { succeedNext.Add(productId); }
}
