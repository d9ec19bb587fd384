/*
 * Implements a Unity IAP custom store on top of a native store wrapper. Initialize attaches the
 * native callbacks and starts native init with the key stored by SetInfo. When the wrapper reports
 * ready, OnNativeReady turns the definitions saved by RetrieveProducts into a queue of query
 * steps. HandleInitAction runs one step at a time, and each native result handler calls it again
 * until the queue is empty, when all gathered descriptions go to OnProductsRetrieved. Purchase
 * records the product id so that failure callbacks can report it, and FinishTransaction consumes
 * consumables by id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class HuaweiStore : IStore, IHuaweiStoreConfiguration
{            
    /// <summary>
    /// Created in Initialize, and every store request and native event goes through this wrapper.
    /// </summary>
    private HuaweiStoreNative native;
    private IStoreCallback storeCallback;
    private string pubKey;
    /// <summary>
    /// Set by RetrieveProducts and read only in OnNativeReady; if it is still null when ready
    /// fires, no queries run and products are never reported.
    /// </summary>
    private ReadOnlyCollection<ProductDefinition> products;

    /// <summary>
    /// Rebuilt on each ready event and drained one entry per native response, so only one query is
    /// in flight at a time.
    /// </summary>
    private Queue<InitAction> initActions;
    /// <summary>
    /// The step whose native response is pending; OnNativeProductsListed reads its productType
    /// because the listed products carry no type.
    /// </summary>
    private InitAction currentAction;

    /// <summary>
    /// Consumable and non-consumable descriptions gathered during init, concatenated in that order
    /// when the queue empties.
    /// </summary>
    private List<ProductDescription> conProducts;
    private List<ProductDescription> nonconProducts;
    /// <summary>
    /// Id of the latest Purchase call, used by the error and cancel handlers; it stays null until
    /// the first purchase.
    /// </summary>
    private string currentId;

    /// <summary>
    /// Consumption is keyed by product id alone; the transaction id is not passed to the wrapper.
    /// </summary>
    public void FinishTransaction(ProductDefinition product, string transactionId)
    {
        //非消耗型不需要消耗
        if (product.type == ProductType.Consumable)
        {
            native.Consume(product.id);
        }
    }

    /// <summary>
    /// Handlers are attached before Init so that a ready event raised during Init is not missed.
    /// </summary>
    public void Initialize(IStoreCallback callback)
    {
        conProducts = new List<ProductDescription>();
        nonconProducts = new List<ProductDescription>();
        native = new HuaweiStoreNative();
        storeCallback = callback;
        native.onReadyCallback += OnNativeReady;
        native.onBoughtCallback += OnNativeBought;
        native.onCancelCallback += OnNativeCancelled;
        native.onErrorCallback += OnNativeError;
        native.onProductsListedCallback += OnNativeProductsListed;
        native.onPurchaseListed += OnNativePurchaseListed;
        // Passes whatever SetInfo stored, so SetInfo has to run before Initialize.
        native.Init(pubKey);
    }

    //查询未消耗商品
    private void OnNativePurchaseListed(ProductType productType, List<string> ids)
    {
        // With no owned products there is nothing to mark, so the handler only moves the queue on.
        if (ids.Count == 0)
        {
            HandleInitAction();
            return;
        }
        //消耗
        if (productType == ProductType.Consumable)
        {
            for (int i = 0; i < conProducts.Count; i++)
            {
                ProductDescription desc = conProducts[i];
                // An owned product's description is replaced by one with a receipt and transaction
                // id built from fixed prefixes, e.g. id "gem" gets receipt "9966gem"; the
                // consumable transaction id also appends the current time, so repeated queries
                // give different ids.
                if (ids.Contains(desc.storeSpecificId))
                {
                    conProducts[i] = new ProductDescription(desc.storeSpecificId, desc.metadata, "9966" + desc.storeSpecificId, "7788" + desc.storeSpecificId + string.Format("{0:F}", DateTime.Now));
                }
            }
        }
        else if (productType == ProductType.NonConsumable)
        {
            for (int i = 0; i < nonconProducts.Count; i++)
            {
                ProductDescription desc = nonconProducts[i];
                if (ids.Contains(desc.storeSpecificId))
                {
                    // Non-consumables get a transaction id with no time part, so it is the same on
                    // every query.
                    nonconProducts[i] = new ProductDescription(desc.storeSpecificId, desc.metadata, "9966" + desc.storeSpecificId, "yfeew" + desc.storeSpecificId);
                }
            }
        }
        HandleInitAction();

    }

    //获取商品
    private void OnNativeProductsListed(List<HuaweiStoreNative.ProductDetail> prods)
    {
        // Metadata holds only the price string, with empty title and description, currency code
        // "CN" and a localized price of 0.
        if (currentAction.productType == ProductType.Consumable)
        {

            foreach (var prod in prods)
            {
                ProductDescription description = new ProductDescription(prod.productId, new ProductMetadata(prod.price, "", "", "CN", 0));
                conProducts.Add(description);
            }

        }
        else if (currentAction.productType == ProductType.NonConsumable)
        {
            foreach (var prod in prods)
            {
                ProductDescription description = new ProductDescription(prod.productId, new ProductMetadata(prod.price, "", "", "CN", 0));
                nonconProducts.Add(description);
            }
        }
        // Moves to the next queued step whatever type was listed.
        HandleInitAction();

    }

    /// <summary>
    /// Native errors are all reported with reason Unknown against the last purchased id.
    /// </summary>
    private void OnNativeError(string msg)
    {
        //支付失败
        storeCallback.OnPurchaseFailed(new PurchaseFailureDescription(currentId, PurchaseFailureReason.Unknown, msg));
    }

    private void OnNativeCancelled()
    {
        //支付取消
        storeCallback.OnPurchaseFailed(new PurchaseFailureDescription(currentId, PurchaseFailureReason.UserCancelled, "user cancelled"));
    }

    private void OnNativeBought(string productId, bool arg2)
    {
        //支付成功 模拟transactionid
        storeCallback.OnPurchaseSucceeded(productId, "9966" + productId, "7788" + productId);
    }

    /// <summary>
    /// For two consumables and one non-consumable the queue becomes: product query and purchase
    /// query for consumables, then the same pair for the non-consumable; products are listed before
    /// purchases so the purchase query finds descriptions to mark. Other product types are skipped,
    /// and with none queued the empty list is reported at once.
    /// </summary>
    private void OnNativeReady()
    {
        if (products != null)
        {
            initActions = new Queue<InitAction>();

            List<string> pIds = new List<string>();
            List<string> nonpIds = new List<string>();

            foreach (var p in products)
            {
                if (p.type == ProductType.Consumable)
                {
                    pIds.Add(p.id);
                }
                else if (p.type == ProductType.NonConsumable)
                {
                    nonpIds.Add(p.id);
                }
            }

            if (pIds.Count > 0)
            {
                initActions.Enqueue(new InitAction() { actionType = ActionEnum.QUERY_PRODCUT, productType = ProductType.Consumable, productIds = pIds });
                initActions.Enqueue(new InitAction() { actionType = ActionEnum.QUERY_PURCHASE, productType = ProductType.Consumable });
            }
            if (nonpIds.Count > 0)
            {
                initActions.Enqueue(new InitAction() { actionType = ActionEnum.QUERY_PRODCUT, productType = ProductType.NonConsumable, productIds = nonpIds });
                initActions.Enqueue(new InitAction() { actionType = ActionEnum.QUERY_PURCHASE, productType = ProductType.NonConsumable });
            }
            HandleInitAction();
        }
    }


    //队列方式处理查询支付商品，查询订阅商品
    void HandleInitAction()
    {
        // An empty queue ends init: the combined list is handed to Unity IAP once per ready event.
        if (initActions.Count == 0)//队列中没有方法处理了
        {
            List<ProductDescription> list = new List<ProductDescription>();
            list.AddRange(conProducts);
            list.AddRange(nonconProducts);
            storeCallback.OnProductsRetrieved(list);
            return;
        }
        InitAction ia = initActions.Dequeue();
        // Set before the native call so that a response arriving during that call still sees the
        // right step.
        currentAction = ia;
        switch (ia.actionType)
        {
            case ActionEnum.QUERY_PRODCUT:
                    native.QueryProducts(ia.productType, ia.productIds);
                break;
            
            case ActionEnum.QUERY_PURCHASE:
                native.QueryPurchases(ia.productType);
                break;
                
        }
    }

    public void Purchase(ProductDefinition product, string developerPayload)
    {
        // Stored before Buy so error or cancel callbacks report this product.
        currentId = product.id;
        native.Buy(product.id);        
    }

    public void RetrieveProducts(ReadOnlyCollection<ProductDefinition> products)
    {
        // Only stores the definitions; queries start when the wrapper reports ready.
        this.products = products;
    }

    public void SetInfo(string pubKey)
    {
        this.pubKey = pubKey;
    }

    //队列方式处理查询支付商品，查询订阅商品
    internal class InitAction
    {
        public ActionEnum actionType;
        public ProductType productType;
        public List<string> productIds;
    }

    internal enum ActionEnum
    {
        QUERY_PRODCUT,
        QUERY_PURCHASE,
    }
}

/// <summary>
/// Supplies one lazily created module instance whose Configure registers a new store under the name
/// "GarteviaStore".
/// </summary>
public class HuaweiStoreModule : AbstractPurchasingModule
{
    private static HuaweiStoreModule instance;

    public static HuaweiStoreModule Instance()
    {
        if (instance == null)
        {
            instance = new HuaweiStoreModule();
        }
        return instance;
    }

    public override void Configure()
    {
        RegisterStore("GarteviaStore", InstantiateHuaweiStore());
    }

    private IStore InstantiateHuaweiStore()
    {
        return new HuaweiStore();
    }

}
