/*
 * Abstract base for pools. It declares the Instantiation, Pop and Push contract and supplies
 * shared debug logging, UnityEvent hooks, a fallback item factory and cleanup on destroy. The
 * positioned Pop overloads return null unless a subclass overrides them. Each event raiser checks
 * its event for null before invoking it, so unassigned hooks are skipped.
 */
using UnityEngine;
using WelbeVel.Pool.Api;

namespace WelbeVel.Pool.Impl
{
    public abstract class PoolBase : MonoBehaviour, IPool
    {
        /// <summary>
        /// Public UnityEvent fields, serialized by Unity so listeners can be wired in the
        /// inspector.
        /// </summary>
        public OnInstantiatedEvent  OnInstantiatedEvent;
        public OnCleanedEvent       OnCleanedEvent;
        public OnPoppedEvent        OnPoppedEvent;
        public OnPushedEvent        OnPushedEvent;
        public OnDebugStateChangedEvent OnDebugStateChangedEvent;

        protected bool _isDebugging;

        #region Getters

        public abstract int Count { get; }

        public abstract int AliveCount { get; }

        #endregion

        public abstract void Instantiation(IPoolableItem prefab, int capacity, bool resizable);

        public abstract void Instantiation(IPoolableItem prefab, int capacity, bool resizable, bool debugState);

        public abstract void Instantiation(IPoolableItem prefab, int capacity, bool resizable, bool usePoolAsParent, bool debugState);

        public abstract IPoolableItem Pop();

        public abstract IPoolableItem Pop(bool handleAutomatic);

        /// <summary>
        /// Raises OnDebugStateChangedEvent on every call, even when the state does not change.
        /// </summary>
        public void SetDebug(bool debugState)
        {
            _isDebugging = debugState;
            DebugStateChanged(_isDebugging);
        }

        public virtual IPoolableItem Pop(Vector3 position)
        {
            // Callers of this default get null rather than an item.
            return null;
        }

        public virtual IPoolableItem Pop(Vector3 position, bool handleAutomatic)
        {
            return null;
        }

        public virtual IPoolableItem Pop(Vector3 position, Quaternion rotation)
        {
            return null;
        }

        public virtual IPoolableItem Pop(Vector3 position, Quaternion rotation, bool handleAutomatic)
        {
            return null;
        }

        public abstract void Push(IPoolableItem item);

        protected void DebugLog(string message)
        {
            if (_isDebugging)
            {
                Debug.Log(string.Format("<color=green>{0}</color> - <b>{1}</b>", this, message));
            }
        }

        protected IPoolableItem HandleNullPrefab()
        {
            // Creates an empty object in the active scene and adds a PoolableItem to it. The
            // object is neither disabled nor parented here.
            GameObject tempGameObject = new GameObject();
            return tempGameObject.AddComponent<PoolableItem>();
        }

        protected abstract IPoolableItem ReturnNewItem();

        protected abstract void Clean();

        protected virtual void OnDestroy()
        {
            // Hands cleanup to the subclass's Clean when the pool component is destroyed;
            // ComponentPool destroys its queued items there.
            Clean();
        }

        #region Events

        protected virtual void Instantiated()
        {
            if (OnInstantiatedEvent != null)
            {
                OnInstantiatedEvent.Invoke();
            }
        }

        protected virtual void Cleaned()
        {
            if (OnCleanedEvent != null)
            {
                OnCleanedEvent.Invoke();
            }
        }

        protected virtual void Popped(IPoolableItem poolableItem)
        {
            if (OnPoppedEvent != null)
            {
                OnPoppedEvent.Invoke(poolableItem);
            }
        }

        protected virtual void Pushed(IPoolableItem poolableItem)
        {
            if (OnPushedEvent != null)
            {
                OnPushedEvent.Invoke(poolableItem);
            }
        }

        protected virtual void DebugStateChanged(bool state)
        {
            if (OnDebugStateChangedEvent != null)
            {
                OnDebugStateChangedEvent.Invoke(state);
            }
        }

        #endregion
    }
}
