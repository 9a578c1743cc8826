// Stands in for the store's billing SDK (Google Play in-app billing, behind the game's
// PurchaseHandler and BillingManager). The store is reachable but answers every purchase unpaid;
// only a test's own call to PayNextPurchase makes the next purchase paid. A paid product stays
// owned until it is consumed. Answers come at once, on the caller's frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BillingStore
{
    /// <summary>The billing service is set up.</summary>
    public const bool isConnected = true;
    /// <summary>Host-facing: every request and its answer, e.g. "purchase coin_01 unpaid".</summary>
    public static readonly List<string> log = new List<string>();
    static readonly List<string> owned = new List<string>();
    static bool payNext;

    static BillingStore() { Engine.OnReset += () => { payNext = false; owned.Clear(); log.Clear(); }; }

    /// <summary>Test-facing: the player pays for the next purchase.</summary>
    public static void PayNextPurchase() { payNext = true; }

    public static void Purchase(string productId, Action<bool> onResult)
    {
        bool paid = payNext;
        payNext = false;
        if (paid)
            owned.Add(productId);
        Log("purchase " + productId + (paid ? " paid" : " unpaid"));
        onResult(paid);
    }

    public static void Consume(string productId, Action<bool> onResult)
    {
        bool consumed = owned.Remove(productId);
        Log("consume " + productId + (consumed ? "" : " not owned"));
        onResult(consumed);
    }

    static void Log(string entry)
    {
        log.Add(entry);
        Debug.Log("[Billing] " + entry);
    }
}
