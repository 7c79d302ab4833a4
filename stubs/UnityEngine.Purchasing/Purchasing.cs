// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that takes no payment: it
// initializes, on the next frame, with the products the game configured, and answers every
// purchase, on the next frame, with OnPurchaseFailed(PaymentDeclined). Only a test may make it pay
// (StandardPurchasingModule.SetPaysForTests); then a purchase goes to ProcessPurchase instead.
// Titles, descriptions and prices come from the product catalog (see ProductCatalog.cs) when it
// lists the product; otherwise the title is the product id, the description empty and the price
// null (unknown).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        internal static bool paysForTests;

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }

        // For tests only: true makes every later purchase pay (ProcessPurchase); false (the start
        // value) declines them again. Nothing in the game or the host calls it.
        public static void SetPaysForTests(bool pays)
        {
            paysForTests = pays;
        }
    }

    // A product's ids in each store: id -> store names.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
            {
                ids.Add(new KeyValuePair<string, string>(store, id));
            }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> productIds = new List<string>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!productIds.Contains(id))
            {
                productIds.Add(id);
            }
            return this;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            return AddProduct(id, type);
        }
    }

    public class ProductDefinition
    {
        public readonly string id;

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class ProductMetadata
    {
        public readonly string localizedTitle;
        public readonly string localizedDescription;
        public readonly string localizedPriceString;

        internal ProductMetadata(string title, string description, string price)
        {
            localizedTitle = title;
            localizedDescription = description;
            localizedPriceString = price;
        }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }

        public bool availableToPurchase
        {
            get { return true; }
        }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] products)
        {
            all = products;
        }

        public Product[] all { get; private set; }

        // Null when no product has the id.
        public Product WithID(string id)
        {
            return all.FirstOrDefault(product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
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
        void ConfirmPendingPurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : class;
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();
            Product[] products = builder.productIds.Select(id =>
            {
                ProductCatalogItem item = catalog.allProducts.FirstOrDefault(p => p.id == id);
                ProductMetadata metadata = new ProductMetadata(
                    item != null && item.title != null ? item.title : id,
                    item != null && item.description != null ? item.description : string.Empty,
                    item != null ? item.price : null);
                return new Product(new ProductDefinition(id), metadata);
            }).ToArray();
            Store store = new Store(listener, new ProductCollection(products));
            Engine.Post(() => listener.OnInitialized(store, store));
        }
    }

    // The store the listener is given: its controller and its extensions.
    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;

        internal Store(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            if (StandardPurchasingModule.paysForTests)
            {
                Engine.Post(() => listener.ProcessPurchase(new PurchaseEventArgs(product)));
            }
            else
            {
                Engine.Post(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            }
        }

        // Nothing is held pending, so there is nothing to confirm.
        public void ConfirmPendingPurchase(Product product)
        {
        }

        public T GetExtension<T>() where T : class
        {
            return this as T;
        }

        // No purchase was ever paid on this store, so there is nothing to restore.
        public void RestoreTransactions(Action<bool> callback)
        {
            Engine.Post(() => callback(false));
        }
    }
}
