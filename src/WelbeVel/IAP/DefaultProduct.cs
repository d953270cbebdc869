using System;
using UnityEngine;
using UnityEngine.Purchasing;
using WelbeVel.Common;

namespace WelbeVel.IAP
{
    /// <summary>
    /// A product shown on an IAPButtonDefault with its sprite and the store's texts. It is
    /// disabled when set so, or once a non-consumable has been bought.
    /// </summary>
    public class DefaultProduct : IAPProduct
    {
        [SerializeField]
        private bool _disabled;

        public Sprite Sprite;

        public bool Disabled
        {
            get { return _disabled || (ProductType != ProductType.Consumable && Singleton<IAPManager>.Instance.HasReceipt(ProductId)); }
        }

        public void GetProductMetadata(Action<ProductMetadata> callBack)
        {
            Singleton<IAPManager>.Instance.GetProductMetadata(ProductId, callBack);
        }
    }
}
