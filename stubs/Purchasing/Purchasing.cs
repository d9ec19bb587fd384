// Stand-in for Unity IAP (UnityEngine.Purchasing): the game-side API — the builder, Initialize,
// the listener it answers and the controller/extensions it hands over.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    /// <summary>The game's receiver of initialization and purchase results.</summary>
    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }

    /// <summary>Collects the modules' stores and configurations and the game's products.</summary>
    public class ConfigurationBuilder
    {
        internal readonly List<(string name, IStore store)> stores = new List<(string, IStore)>();
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        ConfigurationBuilder() { }

        /// <summary>A builder with these modules configured now (each registers its store).</summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            var b = new ConfigurationBuilder();
            first.Configure(b);
            foreach (var m in rest) m.Configure(b);
            return b;
        }

        internal void RegisterStore(string name, IStore store)
        {
            Engine.Output("[iap] store registered: " + name);
            stores.Add((name, store));
        }

        /// <summary>The configuration interface a registered store offers (a store is its own configuration).</summary>
        public T Configure<T>() where T : IStoreConfiguration
        {
            foreach (var (_, store) in stores) if (store is T config) return config;
            throw new ArgumentException("No store offers the configuration " + typeof(T).Name);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Starts the builder's store; the listener hears OnInitialized once the store lists its products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Engine.Output("[iap] initialize: " + builder.products.Count + " product(s), " + builder.stores.Count + " store(s)");
            if (builder.stores.Count == 0)
            {
                Engine.Output("[iap] no store registered: purchasing unavailable");
                Engine.After(0f, () => listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable));
                return;
            }
            new PurchasingManager(listener, builder.stores[0].store, builder.products).Start();
        }
    }
}
