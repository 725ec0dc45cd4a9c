// Stand-in for Unity IAP (UnityEngine.Purchasing), the store's billing. Not the store: it never
// takes money. Every purchase fails as declined, unless PaymentDecision (which only test code
// sets) pays for it; a product the builder did not add is unavailable.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> mProducts = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            mProducts.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Whether the player pays for a product. Unset, every payment is declined.</summary>
        public static Func<Product, bool> PaymentDecision;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("[store] ready with " + builder.mProducts.Count + " products");
            // OnInitialized is called at once and initialization never fails here, whereas Unity
            // IAP reports a store that cannot start through a failure callback.
            listener.OnInitialized(new StoreController { mListener = listener, mProducts = builder.mProducts });
        }

        class StoreController : IStoreController
        {
            internal IStoreListener mListener;
            internal List<ProductDefinition> mProducts;

            public void InitiatePurchase(string productId)
            {
                ProductDefinition tDefinition = mProducts.Find(tProduct => tProduct.id == productId);
                var tProduct = new Product { definition = tDefinition ?? new ProductDefinition { id = productId } };
                if (tDefinition == null)
                {
                    Debug.Log("[store] " + productId + ": unavailable");
                    mListener.OnPurchaseFailed(tProduct, PurchaseFailureReason.ProductUnavailable);
                }
                else if (PaymentDecision != null && PaymentDecision(tProduct))
                {
                    Debug.Log("[store] " + productId + ": paid");
                    // The listener's ProcessPurchase result is ignored here, so returning Pending
                    // changes nothing; in Unity IAP a pending purchase stays open until it is
                    // confirmed.
                    mListener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = tProduct });
                }
                else
                {
                    Debug.Log("[store] " + productId + ": payment declined");
                    mListener.OnPurchaseFailed(tProduct, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }
    }
}
