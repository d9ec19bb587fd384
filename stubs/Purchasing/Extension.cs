// Stand-in for Unity IAP's store-side API (UnityEngine.Purchasing.Extension): what a custom store
// and its module implement and call.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UnityEngine.Purchasing.Extension
{
    /// <summary>Marker for the configuration interfaces a store offers through ConfigurationBuilder.Configure.</summary>
    public interface IStoreConfiguration { }

    public interface IPurchasingModule { void Configure(ConfigurationBuilder builder); }

    /// <summary>A module registers its store(s) from Configure().</summary>
    public abstract class AbstractPurchasingModule : IPurchasingModule
    {
        ConfigurationBuilder builder;

        public void Configure(ConfigurationBuilder builder)
        {
            this.builder = builder;
            try { Configure(); }
            finally { this.builder = null; }
        }

        public abstract void Configure();

        protected void RegisterStore(string name, IStore a)
        {
            if (builder == null) throw new InvalidOperationException("RegisterStore is only allowed inside Configure()");
            builder.RegisterStore(name, a);
        }
    }

    /// <summary>A store: Unity IAP initializes it, asks it for products, purchases and finishes transactions.</summary>
    public interface IStore
    {
        void Initialize(IStoreCallback callback);
        void RetrieveProducts(ReadOnlyCollection<ProductDefinition> products);
        void Purchase(ProductDefinition product, string developerPayload);
        void FinishTransaction(ProductDefinition product, string transactionId);
    }

    /// <summary>How a store answers Unity IAP.</summary>
    public interface IStoreCallback
    {
        void OnProductsRetrieved(List<ProductDescription> products);
        void OnPurchaseSucceeded(string storeSpecificId, string receipt, string transactionIdentifier);
        void OnPurchaseFailed(PurchaseFailureDescription desc);
    }

    /// <summary>A product as the store lists it; a receipt means the user owns it.</summary>
    public class ProductDescription
    {
        public ProductDescription(string id, ProductMetadata metadata, string receipt, string transactionId)
        {
            storeSpecificId = id; this.metadata = metadata; this.receipt = receipt; this.transactionId = transactionId;
        }
        public ProductDescription(string id, ProductMetadata metadata) : this(id, metadata, null, null) { }
        public string storeSpecificId { get; }
        public ProductMetadata metadata { get; }
        public string receipt { get; }
        public string transactionId { get; }
    }

    public class PurchaseFailureDescription
    {
        public PurchaseFailureDescription(string productId, PurchaseFailureReason reason, string message)
        {
            this.productId = productId; this.reason = reason; this.message = message;
        }
        public string productId { get; }
        public PurchaseFailureReason reason { get; }
        public string message { get; }
    }
}
