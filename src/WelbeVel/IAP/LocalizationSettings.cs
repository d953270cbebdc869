/*
 * Serializable flags, all true by default, choosing whether a product's title, price and
 * description are localized.
 */
using UnityEngine;
namespace WelbeVel.IAP
{
    [System.Serializable]
    public class LocalizationSettings
    {
        public bool UseLocalizedTitel = true;
        public bool UseLocalizedPrice = true;
        public bool UseLocalizedDescription = true;

        
        

    }

}
