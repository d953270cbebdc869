/*
 * A purchasable product that switches on the ads handler's NoAds flag once its purchase completes;
 * failed purchases are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.IAP;

namespace WelbeVel.IAP
{
	[WelbeVel.IAP.IAPProductMenu(typeof(NoAds))]
	public class IAPButtonNoAds : DefaultProduct
	{
		protected override void ProductPurchase()
		{
			AdsHandler.Instance.NoAds = true ;
		}

		protected override void FailPurchaseProductEvent(string errorMessage)
		{
		}
	}
}
