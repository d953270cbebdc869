using UnityEngine;
using UnityEngine.EventSystems;
using WelbeVel.Common;

namespace WelbeVel.IAP
{
    /// <summary>
    /// A button for one product of IAPInfo: a click asks IAPManager to buy it. IAPManager then
    /// runs ProductPurchase on success or FailPurchaseProduct on failure.
    /// </summary>
    public abstract class IAPButton : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private string _productId;

        public IAPProduct IAPProduct { get; private set; }

        protected virtual void Awake()
        {
            IAPProduct = Singleton<IAPManager>.Instance.GetProduct(_productId);
        }

        protected virtual void Start()
        {
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Singleton<IAPManager>.Instance.BuyProduct(this);
        }

        public abstract void ProductPurchase();

        public virtual void FailPurchaseProduct(string errorMessage)
        {
        }
    }
}
