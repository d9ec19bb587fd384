// Stand-in for Unity IAP (UnityEngine.Purchasing): the product types the game and its store read.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    /// <summary>A product as the game declares it to the builder.</summary>
    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
        public ProductDefinition(string id, ProductType type) : this(id, id, type) { }
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    /// <summary>What the store lists about a product: its price text and names.</summary>
    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString; localizedTitle = title; localizedDescription = description;
            isoCurrencyCode = currencyCode; this.localizedPrice = localizedPrice;
        }
        public ProductMetadata() : this("", "", "", "", 0) { }
        public string localizedPriceString { get; }
        public string localizedTitle { get; }
        public string localizedDescription { get; }
        public string isoCurrencyCode { get; }
        public decimal localizedPrice { get; }
    }

    /// <summary>A product after initialization: its definition, what the store listed, and its receipt if owned.</summary>
    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        public bool hasReceipt => !string.IsNullOrEmpty(receipt);
    }

    public class ProductCollection
    {
        readonly List<Product> list;
        internal ProductCollection(List<Product> products) { list = products; }
        public Product[] all => list.ToArray();
        public Product WithID(string id) => list.Find(p => p.definition.id == id);
        public Product WithStoreSpecificID(string id) => list.Find(p => p.definition.storeSpecificId == id);
    }
}
