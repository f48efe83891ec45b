// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initializes with the configured
// products on the next frame and answers every purchase unpaid (PaymentDeclined), next frame too.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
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
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
        }

        public string id { get; }
    }

    public class Product(ProductDefinition definition, bool availableToPurchase)
    {
        public ProductDefinition definition { get; } = definition;
        public bool availableToPurchase { get; } = availableToPurchase;
    }

    public class ProductCollection(IEnumerable<Product> products)
    {
        private readonly List<Product> all = new List<Product>(products);

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs(Product purchasedProduct)
    {
        public Product purchasedProduct { get; } = purchasedProduct;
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

    internal class UnpaidStore(IStoreListener listener, ProductCollection products)
        : IStoreController, IExtensionProvider
    {
        public ProductCollection products { get; } = products;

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
