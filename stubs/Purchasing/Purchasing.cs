// Stand-in for Unity IAP 1.x: a store holding the builder's products that answers every purchase unpaid and every restore false; only UnityPurchasing.ApprovePurchase (a test's call) completes a purchase.
using System;
using System.Collections.Generic;
namespace UnityEngine.Purchasing.Security
{
    public class CrossPlatformValidator { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
            enabled = true;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
        public bool enabled { get; private set; }
    }

    public class ProductMetadata
    {
        internal ProductMetadata(string price) { localizedPriceString = price; }

        public string localizedPriceString { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            // Every product reports the fixed price string "$0.99". Unity IAP fills in the
            // localized price from the store.
            metadata = new ProductMetadata("$0.99");
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public bool hasReceipt { get; internal set; }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class ProductCollection
    {
        readonly List<Product> list = new List<Product>();

        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (ProductDefinition d in definitions) list.Add(new Product(d));
        }

        public Product WithID(string id)
        {
            foreach (Product p in list)
            {
                if (p.definition.id == id) return p;
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; private set; }
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(d => d.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static Store last;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            last = new Store(listener, new ProductCollection(builder.products));
            // OnInitialized is called synchronously, inside Initialize. Unity IAP calls it later,
            // after the store has returned the products.
            listener.OnInitialized(last, last);
        }

        // Test-only host call: the store of the last Initialize reports the product as paid (ProcessPurchase).
        public static PurchaseProcessingResult ApprovePurchase(string productId)
        {
            if (last == null) throw new InvalidOperationException("UnityPurchasing.Initialize has not run");
            Product p = last.products.WithID(productId);
            if (p == null) throw new ArgumentException("unknown product: " + productId);
            p.transactionID = "test-" + Guid.NewGuid().ToString("N");
            p.receipt = p.transactionID;
            p.hasReceipt = true;
            return last.listener.ProcessPurchase(new PurchaseEventArgs(p));
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            internal readonly IStoreListener listener;

            internal Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(string productId)
            {
                Product p = products.WithID(productId);
                if (p == null)
                {
                    Debug.LogWarning("Unable to purchase unknown product with id: " + productId);
                    return;
                }
                // Every purchase of a known product fails at once with PaymentDeclined. Unity IAP
                // opens the store's purchase flow and reports the outcome only when that flow
                // ends.
                listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>()
            {
                return this is T ? (T)(object)this : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                // The callback gets false at once. On Apple stores Unity IAP answers only after
                // the store's restore finishes, and it passes restored purchases through
                // ProcessPurchase.
                callback(false);
            }
        }
    }
}
