// Stands in for Unity IAP (UnityEngine.Purchasing) and the platform store behind it, which can't be
// had here: the store sells the products that the game registers, has no prices to show (no store
// console lists any) and answers each purchase on the next frame as unpaid, the payment declined.
// Only a test may set Paid, and then a purchase goes through with a new transaction id; an
// engine reset clears it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        ProductUnavailable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    /// <summary>
    /// The products a game sells; the real builder also takes the purchasing module.
    /// </summary>
    public class ConfigurationBuilder
    {
        internal readonly List<string> Products = new List<string>();

        public static ConfigurationBuilder Instance()
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            this.Products.Add(id);
            return this;
        }
    }

    /// <summary>
    /// A product as the store knows it; the real one keeps the id and price in definition and
    /// metadata.
    /// </summary>
    public class Product
    {
        internal Product(string id)
        {
            this.id = id;
        }

        public string id { get; private set; }

        /// <summary>Null here: the stand-in store has no prices.</summary>
        public string localizedPriceString { get; internal set; }

        public string transactionID { get; internal set; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);

        PurchaseProcessingResult ProcessPurchase(Product product);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        /// <summary>Null for a product the game did not register.</summary>
        Product WithID(string id);

        void InitiatePurchase(string productId);
    }

    public static class UnityPurchasing
    {
        /// <summary>For tests: the store takes payment instead of declining it.</summary>
        internal static bool Paid { get; set; }

        static UnityPurchasing()
        {
            Engine.Resetting += () => Paid = false;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener);
            foreach (string id in builder.Products)
            {
                store.Products[id] = new Product(id);
            }

            Engine.Post(() => listener.OnInitialized(store));
        }

        private sealed class Store : IStoreController
        {
            internal readonly Dictionary<string, Product> Products = new Dictionary<string, Product>();
            private readonly IStoreListener listener;

            internal Store(IStoreListener listener)
            {
                this.listener = listener;
            }

            public Product WithID(string id)
            {
                Product product;
                return id != null && this.Products.TryGetValue(id, out product) ? product : null;
            }

            public void InitiatePurchase(string productId)
            {
                Product product = this.WithID(productId);
                bool paid = Paid;
                Engine.Post(() =>
                {
                    if (product == null)
                    {
                        this.listener.OnPurchaseFailed(new Product(productId), PurchaseFailureReason.ProductUnavailable);
                    }
                    else if (!paid)
                    {
                        this.listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    }
                    else
                    {
                        product.transactionID = Guid.NewGuid().ToString("N");
                        this.listener.ProcessPurchase(product);
                    }
                });
            }
        }
    }
}
