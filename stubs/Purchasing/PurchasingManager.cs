// Stand-in for Unity IAP's purchasing core (UnityEngine.Purchasing): sits between the game's
// IStoreListener and the store, as the store's IStoreCallback and the game's controller/extensions.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    sealed class PurchasingManager : IStoreCallback, IStoreController, IExtensionProvider
    {
        readonly IStoreListener listener;
        readonly IStore store;
        readonly List<ProductDefinition> definitions;
        readonly List<Product> productList = new List<Product>();
        bool initialized;
        Product pending;

        internal PurchasingManager(IStoreListener listener, IStore store, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            this.store = store;
            this.definitions = new List<ProductDefinition>(definitions);
            products = new ProductCollection(productList);
        }

        internal void Start()
        {
            store.Initialize(this);
            store.RetrieveProducts(definitions.AsReadOnly());
        }

        public ProductCollection products { get; }

        // ---------------------------------------------------------------- the store's answers

        public void OnProductsRetrieved(List<ProductDescription> listed)
        {
            Engine.Output("[iap] store listed " + listed.Count + " product(s)");
            foreach (var def in definitions)
            {
                var desc = listed.Find(d => d.storeSpecificId == def.storeSpecificId);
                var product = products.WithID(def.id);
                if (product == null) productList.Add(product = new Product(def, new ProductMetadata()));
                if (desc == null) continue;
                product.metadata = desc.metadata ?? new ProductMetadata();
                product.availableToPurchase = true;
                product.receipt = desc.receipt;
                product.transactionID = desc.transactionId;
                Engine.Output("[iap]   " + def.id + " price '" + product.metadata.localizedPriceString + "'" + (product.hasReceipt ? " owned" : ""));
            }
            if (initialized) return;
            if (!productList.Exists(p => p.availableToPurchase))
            {
                Engine.Output("[iap] initialize failed: no products available");
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            initialized = true;
            Engine.Output("[iap] initialized");
            listener.OnInitialized(this, this);
        }

        public void OnPurchaseSucceeded(string storeSpecificId, string receipt, string transactionIdentifier)
        {
            var product = products.WithStoreSpecificID(storeSpecificId);
            if (pending == product) pending = null;
            if (product == null) { Engine.Output("[iap] purchase of unknown product " + storeSpecificId + " ignored"); return; }
            product.receipt = receipt;
            product.transactionID = transactionIdentifier;
            Engine.Output("[iap] purchase succeeded: " + product.definition.id + " (transaction " + transactionIdentifier + ")");
            var result = listener.ProcessPurchase(new PurchaseEventArgs(product));
            if (result != PurchaseProcessingResult.Complete) { Engine.Output("[iap] purchase left pending by the game"); return; }
            Engine.Output("[iap] finish transaction " + transactionIdentifier);
            store.FinishTransaction(product.definition, transactionIdentifier);
        }

        public void OnPurchaseFailed(PurchaseFailureDescription desc)
        {
            var product = products.WithStoreSpecificID(desc.productId) ?? pending;
            pending = null;
            Engine.Output("[iap] purchase failed: " + desc.productId + " " + desc.reason + " (" + desc.message + ")");
            listener.OnPurchaseFailed(product, desc.reason);
        }

        // ---------------------------------------------------------------- the game's calls

        public void InitiatePurchase(string productId)
        {
            var product = products.WithID(productId);
            Engine.Output("[iap] purchase " + productId);
            if (product == null || !product.availableToPurchase)
            {
                Engine.Output("[iap] purchase failed: " + productId + " is not available");
                var unknown = product ?? new Product(new ProductDefinition(productId, ProductType.Consumable), new ProductMetadata());
                Engine.After(0f, () => listener.OnPurchaseFailed(unknown, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            if (pending != null)
            {
                Engine.Output("[iap] purchase failed: " + pending.definition.id + " is still being bought");
                Engine.After(0f, () => listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending));
                return;
            }
            pending = product;
            store.Purchase(product.definition, "");
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            if (typeof(T) == typeof(IAppleExtensions)) return (T)(IStoreExtension)new AppleExtensions();
            throw new ArgumentException("No extension " + typeof(T).Name + " for this store");
        }

        /// <summary>Not an Apple store: a restore has nothing to bring back and reports success.</summary>
        sealed class AppleExtensions : IAppleExtensions
        {
            /// <summary>
            /// The callback always gets true and ProcessPurchase is never called, whereas on
            /// Apple's store Unity IAP replays earlier non-consumable and subscription purchases
            /// through ProcessPurchase before it reports.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                Engine.Output("[iap] restore transactions: nothing to restore on this store");
                Engine.After(0f, () => callback?.Invoke(true));
            }
        }
    }
}
