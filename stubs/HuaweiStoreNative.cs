// Stand-in for the bridge to the phone store's billing SDK (HuaweiStoreNative), used by src/HuaweiStore.cs.
// Billing is a service and is not rebuilt: this answers as an account that has not paid. It lists
// the products it is asked for with a price, a purchase is cancelled and nothing is owned — unless
// a test calls SetPaidForTest(true): then a purchase succeeds and the bought product is listed as
// owned. Answers come a little later on the main thread (Engine.After), as the SDK's callbacks do.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine.Purchasing;

public class HuaweiStoreNative
{
    /// <summary>The price the store lists for every product.</summary>
    public const string Price = "¥6.00";
    const float Delay = 0.1f;

    static bool paid;
    static readonly Dictionary<string, ProductType> owned = new Dictionary<string, ProductType>();
    static HuaweiStoreNative() { Engine.ResetSubsystems += () => { paid = false; owned.Clear(); }; }

    /// <summary>For tests only: makes the billing account paid (purchases succeed, bought products are owned) or unpaid again.</summary>
    public static void SetPaidForTest(bool value)
    {
        paid = value;
        Engine.Output("[iap] billing: account set " + (value ? "paid" : "unpaid") + " by a test");
    }

    public class ProductDetail
    {
        public string productId;
        public string price;
    }

    public event Action onReadyCallback;
    /// <summary>(product id, whether the purchase data was verified).</summary>
    public event Action<string, bool> onBoughtCallback;
    public event Action onCancelCallback;
    public event Action<string> onErrorCallback;
    public event Action<List<ProductDetail>> onProductsListedCallback;
    /// <summary>(product type asked for, ids of the owned purchases of that type).</summary>
    public event Action<ProductType, List<string>> onPurchaseListed;

    readonly Dictionary<string, ProductType> types = new Dictionary<string, ProductType>();

    static void Later(Action a) => Engine.After(Delay, a);

    public void Init(string pubKey) => Later(() => onReadyCallback?.Invoke());

    public void QueryProducts(ProductType type, List<string> ids)
    {
        var list = new List<ProductDetail>();
        foreach (var id in ids)
        {
            types[id] = type;
            list.Add(new ProductDetail { productId = id, price = Price });
        }
        Later(() => onProductsListedCallback?.Invoke(list));
    }

    public void QueryPurchases(ProductType type)
    {
        var ids = new List<string>();
        if (paid) foreach (var p in owned) if (p.Value == type) ids.Add(p.Key);
        Later(() => onPurchaseListed?.Invoke(type, ids));
    }

    public void Buy(string productId)
    {
        if (!paid)
        {
            Engine.Output("[iap] billing: " + productId + " not paid (cancelled)");
            Later(() => onCancelCallback?.Invoke());
            return;
        }
        Engine.Output("[iap] billing: " + productId + " paid");
        var type = types.TryGetValue(productId, out var t) ? t : ProductType.NonConsumable;
        Later(() => { owned[productId] = type; onBoughtCallback?.Invoke(productId, true); });
    }

    /// <summary>Uses up a bought consumable: it is no longer owned.</summary>
    public void Consume(string productId) => owned.Remove(productId);
}
