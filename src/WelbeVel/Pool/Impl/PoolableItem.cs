/*
 * Lets a Unity GameObject be handed out and reclaimed by a pool. SetAutomaticState stores a pool
 * and a flag; Ready then pushes the item back into that pool when both are set, and raises OnReady
 * either way.
 */
using System;
using UnityEngine;
using WelbeVel.Pool.Api;

namespace WelbeVel.Pool.Impl
{
    public class PoolableItem : MonoBehaviour, IPoolableItem
    {
        public event Action OnReady;

        public GameObject GameObject => gameObject;
        public Transform Transform => transform;

        public bool IsAlive => _isAlive;
        public IPool Pool { get { return _pool; } }
        public bool IsAutomatic { get { return _isAutomatic; } }
        public bool IsEnabled { get { return _isEnabled; } }

        protected IPool _pool;
        protected bool _isAutomatic;
        protected bool _isEnabled;
        protected bool _isAlive;

        public virtual void SetAutomaticState(bool state, IPool pool)
        {
            _isAutomatic = state;
            _pool = pool;
        }

        public virtual void ResetState()
        {
            // Clears only the pool reference and leaves _isAutomatic as it was, so Ready pushes
            // nothing until SetAutomaticState supplies a pool again.
            _pool = null;
        }

        public virtual void Enable()
        {
            gameObject.SetActive(true);
            _isEnabled = true;
        }

        public virtual void Disable()
        {
            gameObject.SetActive(false);
            _isEnabled = false;
        }

        public virtual void Ready()
        {
            // Clears the flag without calling SetActive(false), so the GameObject stays active
            // unless the pool or a handler disables it.
            _isEnabled = false;

            if (_isAutomatic && _pool != null)
            {
                // Runs before OnReady, so handlers see the item already returned to its pool.
                _pool.Push(this);
            }

            if (OnReady != null)
            {
                OnReady();
            }
        }
    }
}
