// Stand-in for Unity IAP's UnityPurchasing and the store behind it, a service. It answers on the
// next frame: initialising succeeds with the configured products, and a purchase is declined
// (unpaid) unless a test has called Pay for that product first. A paid non-consumable keeps its
// receipt for the process, and restoring hands such purchases to the listener again.
using System.Collections.Generic;
using Stubs;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        private static readonly HashSet<string> paying = new HashSet<string>();
        private static readonly Dictionary<string, string> receipts = new Dictionary<string, string>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener);
            foreach (var definition in builder.products)
            {
                var product = new Product(definition);
                string receipt;
                if (receipts.TryGetValue(definition.id, out receipt)) product.receipt = receipt;
                store.products.list.Add(product);
            }
            Host.AddTimer(Time.time, () => listener.OnInitialized(store, store));
        }

        /// <summary>The stand-in's own switch, for a test: the next purchase of this product is paid.</summary>
        public static void Pay(string productId)
        {
            paying.Add(productId);
        }

        internal static void Reset()
        {
            paying.Clear();
            receipts.Clear();
        }

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener listener;

            public Store(IStoreListener listener)
            {
                this.listener = listener;
                products = new ProductCollection();
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(string productId)
            {
                var product = products.WithID(productId);
                Host.AddTimer(Time.time, () =>
                {
                    if (product == null || !paying.Remove(productId))
                    {
                        listener.OnPurchaseFailed(product, product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
                        return;
                    }
                    if (product.definition.type != ProductType.Consumable)
                    {
                        product.receipt = "receipt:" + productId;
                        receipts[productId] = product.receipt;
                    }
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                });
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return (T)(object)this;
            }

            public void RestoreTransactions(System.Action<bool> callback)
            {
                Host.AddTimer(Time.time, () =>
                {
                    foreach (var product in products.list)
                    {
                        if (product.hasReceipt) listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    callback(true);
                });
            }
        }
    }
}
