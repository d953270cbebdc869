using UnityEngine;

namespace WelbeVel.IAP
{
    public class NoAds : IAPProduct
    {
        /// <summary>
        /// A completed purchase sets the NoAds flag on the shared AdsHandler instance.
        /// </summary>
        protected override void ProductPurchase()
        {
            AdsHandler.Instance.NoAds = true;
        }
    }
}
