using UnityEngine;
using UnityEngine.Purchasing;

namespace WelbeVel.IAP
{
    /// <summary>
    /// A store product, listed in IAPInfo. IAPManager runs ProductPurchase once the store has been
    /// paid, and FailPurchaseProductEvent when the purchase fails.
    /// </summary>
    public abstract class IAPProduct : ScriptableObject
    {
        public string ProductId;
        public ProductType ProductType = ProductType.NonConsumable;

        public void Purchase()
        {
            ProductPurchase();
        }

        public void FailPurchase(string errorMessage)
        {
            FailPurchaseProductEvent(errorMessage);
        }

        protected virtual void ProductPurchase()
        {
        }

        protected virtual void FailPurchaseProductEvent(string errorMessage)
        {
        }
    }
}
