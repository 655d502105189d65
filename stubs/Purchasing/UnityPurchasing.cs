// Stand-in for Unity IAP's UnityPurchasing (UnityEngine.Purchasing): an unpaid store where every purchase fails and a restore finds nothing.
using System;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        /// <summary>
        /// Hands the listener the stand-in store, which offers every registered product.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = builder.products.Select(d => new Product(d, true)).ToArray();
            listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), new ExtensionProvider());
        }

        class StoreController : IStoreController
        {
            readonly IStoreListener listener;

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            // Nothing is paid here, so every purchase is declined.
            public void InitiatePurchase(Product product)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        class ExtensionProvider : IExtensionProvider
        {
            readonly AppleExtensions apple = new AppleExtensions();

            public T GetExtension<T>()
            {
                return apple is T extension ? extension : default(T);
            }
        }

        class AppleExtensions : IAppleExtensions
        {
            // The restore runs and finds no purchases.
            public void RestoreTransactions(Action<bool> callback)
            {
                callback(true);
            }
        }
    }
}
