// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initializes with the configured
// products on the next frame and answers every purchase unpaid (PaymentDeclined), next frame too.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Initialize turns the builder's definitions into products, all marked available, and hands
    /// one UnpaidStore to OnInitialized as both controller and extension provider. ProcessPurchase
    /// is never called.
    /// </summary>
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string key);
    }

    public class ProductDefinition
    {
        /// <summary>
        /// The product type is ignored here, whereas the real ProductDefinition keeps it as its
        /// type property.
        /// </summary>
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
        }

        public string id { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition, bool availableToPurchase)
        {
            this.definition = definition;
            this.availableToPurchase = availableToPurchase;
        }

        public ProductDefinition definition { get; }
        public bool availableToPurchase { get; }
    }

    public class ProductCollection
    {
        private readonly List<Product> all;

        public ProductCollection(IEnumerable<Product> products)
        {
            all = new List<Product>(products);
        }

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule
    {
        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public void AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id, type));
        }

        public T Configure<T>()
        {
            return (T)(object)new GooglePlayConfiguration();
        }
    }

    internal class GooglePlayConfiguration : IGooglePlayConfiguration
    {
        public void SetPublicKey(string key)
        {
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var list = builder.definitions.ConvertAll(d => new Product(d, true));
            Player.NextFrame(() =>
            {
                Debug.Log("Store: initialized with " + list.Count + " product(s)");
                var store = new UnpaidStore(listener, new ProductCollection(list));
                listener.OnInitialized(store, store);
            });
        }
    }

    internal class UnpaidStore : IStoreController, IExtensionProvider
    {
        private readonly IStoreListener listener;

        public UnpaidStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            Player.NextFrame(() =>
            {
                Debug.Log("Store: purchase of '" + product.definition.id + "' failed: PaymentDeclined");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            });
        }
    }
}
