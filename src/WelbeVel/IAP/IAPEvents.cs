/*
 * Serializable non-generic UnityEvent subclasses, so Unity can show and save these purchase and
 * initialization callbacks in the Inspector with typed arguments.
 */
using UnityEngine;
using UnityEngine.Events;
namespace WelbeVel.IAP
{
    [System.Serializable]
    public class OnProductPurchaseEvent : UnityEvent<IAPProduct> { }

    [System.Serializable]
    public class OnFailPurchaseProductEvent : UnityEvent<string, IAPProduct> { }

    /// <summary>
    /// Both arguments are plain strings, unlike the other events, which pass an IAPProduct.
    /// </summary>
    [System.Serializable]
    public class OnUnrecognizedPurchaseEvent : UnityEvent<string, string> { }

    [System.Serializable]
    public class OnInitializeFailEvent : UnityEvent<string> { }

    
}
