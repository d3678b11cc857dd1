// Stand-in for the billing service (UnityEngine.Purchasing): no store is reached. The store sets itself up with
// the products added to the builder and answers every purchase unpaid; only a test's own call of ProcessPurchase
// delivers a purchase.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        /// <summary>
        /// Every product is purchasable here, whereas a real store can report a product as
        /// unavailable.
        /// </summary>
        public bool availableToPurchase = true;
        public Product(string id) { definition = new ProductDefinition { id = id, storeSpecificId = id }; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
        public PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
        public void AddProduct(string id, ProductType type) => products.all.Add(new Product(id));
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            // OnInitialized is called at once, inside Initialize; with Unity IAP the listener is
            // told later, asynchronously, and OnInitializeFailed can come instead.
            listener.OnInitialized(store, store);
        }
    }

    class Store : IStoreController, IExtensionProvider
    {
        internal IStoreListener listener;
        public ProductCollection products { get; internal set; }
        public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
    }
}
