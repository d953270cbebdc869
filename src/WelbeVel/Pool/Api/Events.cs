/*
 * Concrete UnityEvent types raised by PoolBase. Each is marked Serializable so its listeners can
 * be set in the inspector, and the item events carry the IPoolableItem involved.
 */
using UnityEngine;
using UnityEngine.Events;

namespace WelbeVel.Pool.Api
{
    [System.Serializable]
    public class OnInstantiatedEvent : UnityEvent
    {
    }

    [System.Serializable]
    public class OnCleanedEvent : UnityEvent
    {
    }

    [System.Serializable]
    public class OnPoppedEvent : UnityEvent<IPoolableItem>
    {
    }

    [System.Serializable]
    public class OnPushedEvent : UnityEvent<IPoolableItem>
    {
    }

    [System.Serializable]
    public class OnDebugStateChangedEvent : UnityEvent<bool>
    {
    }
}
