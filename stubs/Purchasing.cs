// Stand-in for the app store (Unity IAP), only what IAPManager calls: it initializes with the
// products asked for, prices from store-catalogue.txt beside the program, and declines every
// purchase (unpaid) unless a test's own call sets StoreStandIn.paysPurchases.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    public enum PurchaseFailureReason
    {
        UserCancelled
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
    }

    public class ProductCollection
    {
        /// <summary>The products in the order they were added.</summary>
        public Product[] all;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public class ConfigurationBuilder
    {
        internal readonly System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    public static class StoreStandIn
    {
        /// <summary>Only a test's own call may set this; while false every purchase is declined.</summary>
        public static bool paysPurchases;
    }

    public static class UnityPurchasing
    {
        /// <summary>Fails when the catalogue lacks a price for any product asked for.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var prices = KeyValueFile.Read(Path.Combine(AppContext.BaseDirectory, "store-catalogue.txt"));
            if (!builder.ids.All(prices.ContainsKey))
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Product[] all = builder.ids.Select(id => new Product { definition = new ProductDefinition { id = id }, metadata = new ProductMetadata { localizedPriceString = prices[id] } }).ToArray();
            listener.OnInitialized(new StoreController(listener, new ProductCollection { all = all }));
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener listener;

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(string productId)
            {
                Product product = products.all.First(p => p.definition.id == productId);
                if (StoreStandIn.paysPurchases) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
            }
        }
    }
}
