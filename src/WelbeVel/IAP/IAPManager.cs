/*
 * Runs Unity IAP purchasing. Awake loads IAPInfo, registers each of its products with a builder
 * and starts UnityPurchasing, which answers through OnInitialized or OnInitializeFailed. Until
 * OnInitialized stores the controller, metadata requests wait in a list and HasReceipt returns
 * false. BuyProduct records the calling button under the product id before the purchase starts, so
 * ProcessPurchase or OnPurchaseFailed can find it, remove it and call it after raising the public
 * events. BuyProduct uses the controller directly, so it must follow OnInitialized.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using WelbeVel.Common;

namespace WelbeVel.IAP
{
    /// <summary>
    /// Buys and restores the products of IAPInfo through the store. A paid purchase runs the
    /// product's ProductPurchase and then the buying button's; a failed one runs the button's
    /// FailPurchaseProduct.
    /// </summary>
    public class IAPManager : Singleton<IAPManager>, IStoreListener
    {
        public OnProductPurchaseEvent OnProductPurchase = new OnProductPurchaseEvent();
        public OnFailPurchaseProductEvent OnFailPurchaseProduct = new OnFailPurchaseProductEvent();
        public OnUnrecognizedPurchaseEvent OnUnrecognizedPurchase = new OnUnrecognizedPurchaseEvent();
        public OnInitializeFailEvent OnInitializeFail = new OnInitializeFailEvent();

        private IAPInfo _iapInfo;
        private IStoreController _controller;
        private IExtensionProvider _extensions;
        /// <summary>
        /// Holds one button per product id. A second purchase of the same id before the store
        /// answers replaces the first button, so only the latest button hears the outcome.
        /// </summary>
        private readonly Dictionary<string, IAPButton> _buyers = new Dictionary<string, IAPButton>();
        /// <summary>
        /// A list rather than a dictionary, so several callers can wait on the same product id.
        /// </summary>
        private readonly List<KeyValuePair<string, Action<ProductMetadata>>> _metadataRequests = new List<KeyValuePair<string, Action<ProductMetadata>>>();

        protected override void Awake()
        {
            // The base call first makes Instance refer to this object before the store setup
            // starts.
            base.Awake();
            _iapInfo = IAPInfo.LoadIAPInfo();
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var product in _iapInfo.IAPProducts)
            {
                builder.AddProduct(product.ProductId, product.ProductType);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public IAPProduct GetProduct(string productId)
        {
            return _iapInfo.GetIAPProducts(productId);
        }

        public bool HasReceipt(string productId)
        {
            // Before initialization this returns false, so DefaultProduct.Disabled treats a
            // non-consumable as not bought until the store is ready.
            Product product = _controller == null ? null : _controller.products.WithID(productId);
            return product != null && product.hasReceipt;
        }

        /// <summary>
        /// Answers once the store is ready.
        /// </summary>
        public void GetProductMetadata(string productId, Action<ProductMetadata> callBack)
        {
            _metadataRequests.Add(new KeyValuePair<string, Action<ProductMetadata>>(productId, callBack));
            // If the store is ready, the request is answered now. Otherwise OnInitialized answers
            // it.
            AnswerMetadataRequests();
        }

        public void BuyProduct(IAPButton button)
        {
            string productId = button.IAPProduct.ProductId;
            // The button is recorded before the purchase starts, so the store's answer can find
            // it.
            _buyers[productId] = button;
            _controller.InitiatePurchase(productId);
        }

        public void RestorePurchases()
        {
            if (_extensions == null)
            {
                Debug.Log("RestorePurchases: store not initialized");
                return;
            }
            // The result callback only logs whether the restore succeeded.
            _extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result => Debug.Log("RestorePurchases: " + result));
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _controller = controller;
            _extensions = extensions;
            // Answers the requests queued while the store was not ready.
            AnswerMetadataRequests();
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            OnInitializeFail.Invoke(error.ToString());
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            string productId = e.purchasedProduct.definition.id;
            IAPProduct product = GetProduct(productId);
            if (product == null)
            {
                OnUnrecognizedPurchase.Invoke(productId, e.purchasedProduct.receipt);
                // Complete tells the store the transaction is finished, even though no product was
                // granted.
                return PurchaseProcessingResult.Complete;
            }
            // Order: the product is granted first, then the event is raised, then the buying
            // button is called.
            product.Purchase();
            OnProductPurchase.Invoke(product);
            IAPButton button;
            if (_buyers.TryGetValue(productId, out button))
            {
                // Removing the entry first means a later purchase of the same id does not reach
                // this button again. The null check skips a destroyed button.
                _buyers.Remove(productId);
                if (button != null)
                {
                    button.ProductPurchase();
                }
            }
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        {
            // A missing Product gives an empty id. OnFailPurchaseProduct is raised whether or not
            // a matching product was found.
            string productId = i == null ? string.Empty : i.definition.id;
            IAPProduct product = GetProduct(productId);
            if (product != null)
            {
                product.FailPurchase(p.ToString());
            }
            OnFailPurchaseProduct.Invoke(p.ToString(), product);
            IAPButton button;
            if (_buyers.TryGetValue(productId, out button))
            {
                _buyers.Remove(productId);
                if (button != null)
                {
                    button.FailPurchaseProduct(p.ToString());
                }
            }
        }

        private void AnswerMetadataRequests()
        {
            if (_controller == null)
            {
                return;
            }
            // The snapshot lets a callback add a new request without breaking the loop.
            foreach (var request in _metadataRequests.ToArray())
            {
                Product product = _controller.products.WithID(request.Key);
                // Requests for ids the store does not know get no answer and are dropped by the
                // Clear below.
                if (product != null)
                {
                    request.Value(product.metadata);
                }
            }
            _metadataRequests.Clear();
        }
    }
}
