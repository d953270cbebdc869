/*
 * Drives a purchase button for a DefaultProduct. Awake caches the required UIButton, then Start
 * requests the product's store metadata with SetProductInfo as the callback, sets interactivity
 * from the product's Disabled flag and applies its sprite. SetProductInfo logs the store values
 * but writes fixed text into the labels.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using WelbeVel.UI;

namespace WelbeVel.IAP
{
    [IAPProductMenu(typeof(DefaultProduct))]
    [RequireComponent(typeof(UIButton))]
    public class IAPButtonDefault : IAPButton
    {



        public Text PriceText;
        public Text TitleText;
        public Text DescriptionText;
        public Image Image;

        protected UIButton button;

        protected override void Awake()
        {
            base.Awake();
            // RequireComponent ensures a UIButton exists here, and Start and ProductPurchase both
            // use this cached reference.
            button = GetComponent<UIButton>();
        }





        protected override void Start()
        {
            base.Start();

            // The explicit cast throws if IAPProduct is some other type, so the null check below
            // only covers an unassigned product.
            DefaultProduct defaultProduct = (DefaultProduct)IAPProduct;
            if (defaultProduct == null)
                return;

            defaultProduct.GetProductMetadata(SetProductInfo);

            button.Interactable = !(defaultProduct.Disabled);

            if (Image != null && defaultProduct.Sprite != null)
            {
                Image.sprite = defaultProduct.Sprite;
            }
        }

        public virtual void SetProductInfo(ProductMetadata metadata)
        {
            if (PriceText != null)
            {
                Debug.Log("商店信息" + metadata.localizedPriceString);
                PriceText.text = "免费解锁";
                // The font size is halved again on every call, so a second metadata callback
                // leaves it at a quarter.
                PriceText.fontSize /= 2;
            }

            if (TitleText != null)
            {
                Debug.Log("商店信息" + metadata.localizedTitle);
                TitleText.text = "皮肤";
            }

            if (DescriptionText != null)
            {
                Debug.Log("商店信息" + metadata.localizedDescription);
                DescriptionText.text = "描述皮肤";
            }
        }

        public override void ProductPurchase()
        {
            DefaultProduct defaultProduct = (DefaultProduct)IAPProduct;
            // Reads Disabled again after a purchase so the button reflects the product's updated
            // state.
            button.Interactable = !(defaultProduct.Disabled);
        }

        public override void FailPurchaseProduct(string errorMessage)
        {
        }



    }
}
