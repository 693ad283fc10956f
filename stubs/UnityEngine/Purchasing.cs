// Stand-in of Unity IAP (UnityEngine.Purchasing): a store over a catalogue set by the host; purchases are answered unpaid unless a test approves them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending,
    }

    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined,
        DuplicateTransaction,
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; private set; }
        public decimal localizedPrice { get; private set; }
        public string isoCurrencyCode { get; private set; }

        public ProductMetadata(string title, decimal price, string currencyCode)
        {
            localizedTitle = title;
            localizedPrice = price;
            isoCurrencyCode = currencyCode;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public bool hasReceipt { get { return receipt != null; } }
        internal string receipt;

        internal Product(ProductDefinition definition, ProductMetadata metadata, bool available)
        {
            this.definition = definition;
            this.metadata = metadata;
            availableToPurchase = available;
        }
    }

    public class ProductCollection
    {
        internal readonly List<Product> products = new List<Product>();

        public Product WithID(string id)
        {
            foreach (Product product in products)
            {
                if (product.definition.id == id)
                    return product;
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules are ignored in this stub, and every call gives a new, empty builder.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    // One product as the store knows it.
    public class StoreItem
    {
        public string Title;
        public decimal Price;
        public string CurrencyCode;
    }

    public static class UnityPurchasing
    {
        // Settings for the host and tests: whether the store answers at all, and its catalogue by product id.
        public static bool StoreAvailable = true;
        public static readonly Dictionary<string, StoreItem> Catalogue = new Dictionary<string, StoreItem>();

        // Product ids the player already owns (receipts the store keeps).
        public static readonly HashSet<string> Owned = new HashSet<string>();

        // Every purchase asked for, by product id, and every restore asked for.
        public static readonly List<string> PurchaseRequests = new List<string>();
        public static int RestoreRequests;

        static bool approvePurchases;

        // Only a test may make the store approve purchases; the game itself never gets paid products here.
        public static void ApprovePurchasesForTests(bool approve)
        {
            approvePurchases = approve;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // The listener callbacks run at once inside Initialize in this stub, unlike Unity IAP,
            // which reports the outcome of initialization later.
            if (!StoreAvailable)
            {
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            Store store = new Store(listener);
            bool anyAvailable = false;
            foreach (ProductDefinition definition in builder.products)
            {
                StoreItem item;
                bool known = Catalogue.TryGetValue(definition.id, out item);
                ProductMetadata metadata = known
                    ? new ProductMetadata(item.Title ?? string.Empty, item.Price, item.CurrencyCode ?? string.Empty)
                    : new ProductMetadata(string.Empty, 0m, string.Empty);
                Product product = new Product(definition, metadata, known);
                if (known && Owned.Contains(definition.id))
                    product.receipt = "receipt:" + definition.id;
                store.products.products.Add(product);
                anyAvailable |= known;
            }
            if (!anyAvailable)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            readonly ProductCollection collection = new ProductCollection();

            public Store(IStoreListener listener)
            {
                this.listener = listener;
            }

            public ProductCollection products { get { return collection; } }

            public void InitiatePurchase(Product product)
            {
                PurchaseRequests.Add(product.definition.id);
                if (!product.availableToPurchase)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (product.definition.type != ProductType.Consumable && product.hasReceipt)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.DuplicateTransaction);
                    return;
                }
                if (!approvePurchases)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.receipt = "receipt:" + product.definition.id;
                if (product.definition.type != ProductType.Consumable)
                    Owned.Add(product.definition.id);
                // The returned result is ignored in this stub, unlike Unity IAP, which delivers a
                // Pending purchase again until it is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                if (this is T)
                    return (T)(object)this;
                return default(T);
            }

            // Delivers every owned product again through ProcessPurchase, then reports success.
            public void RestoreTransactions(Action<bool> callback)
            {
                RestoreRequests++;
                foreach (Product product in collection.products)
                {
                    if (product.hasReceipt && product.definition.type != ProductType.Consumable)
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                if (callback != null) callback(true);
            }
        }
    }
}
