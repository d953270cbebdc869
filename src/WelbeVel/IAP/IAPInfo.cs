/*
 * A ScriptableObject asset holding the product list and a debug flag, loaded by path from
 * Resources and searched by product id.
 */
using UnityEngine;

namespace WelbeVel.IAP
{
    [System.Serializable]
    public class IAPInfo : ScriptableObject
    {
        public const string FileName = "IAP";
        public const string SavePath = "Assets/Resources/WelbeVel/";


        public IAPProduct[] IAPProducts;

        public bool ShowDebugLogs = false;

        public static IAPInfo LoadIAPInfo()
        {
            // This path matches SavePath below Resources plus FileName; `as` yields null if the
            // asset is missing or of another type.
            return Resources.Load("WelbeVel/IAP", typeof(IAPInfo)) as IAPInfo;
        }

        public IAPProduct GetIAPProducts(string id)
        {
            if(IAPProducts == null)
            {
                return null;
            }

            // Returns the first product whose id matches, or null if none matches.
            return System.Array.Find(IAPProducts,  a => a.ProductId == id);

        }
    }
}
