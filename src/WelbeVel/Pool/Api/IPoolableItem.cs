using UnityEngine;

namespace WelbeVel.Pool.Api
{
    /// <summary>
    /// An item a pool hands out and takes back; OnReady tells that its work is done.
    /// </summary>
    public interface IPoolableItem
    {
        event System.Action OnReady;

        GameObject GameObject { get; }

        Transform Transform { get; }

        bool IsAlive { get; }

        void SetAutomaticState(bool state, IPool pool);

        void Enable();

        void Disable();

        void ResetState();
    }
}
