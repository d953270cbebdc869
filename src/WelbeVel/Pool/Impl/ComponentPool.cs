/*
 * Pre-creates copies of a prefab, keeps them disabled in a queue, and hands them out on Pop,
 * enabling each one and optionally placing it. Instantiation must run first because it creates the
 * queue; calling it again destroys the queued objects and builds a new set. Push resets, disables
 * and enqueues an item, and it serves both the initial fill and returning items. A resizable pool
 * that is empty grows by one item per Pop; otherwise an empty pool returns a fresh bare
 * PoolableItem object that the pool does not track.
 */
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Pool.Api;

namespace WelbeVel.Pool.Impl
{
    public class ComponentPool : PoolBase
    {
        public const int  DefaultCapacity       = 2;
        public const bool DefaultDebugState     = true;
        public const bool DefaultUsePoolAsParent= true;

        /// <summary>
        /// Holds only items waiting to be popped. A popped item leaves the queue until it is pushed
        /// back.
        /// </summary>
        private Queue<IPoolableItem> _queue;

        /// <summary>
        /// Counts items the pool has created and grows by one per resize, while Count is the
        /// current queue length.
        /// </summary>
        private int               _capacity;
        private bool              _resizable;
        private bool              _usePoolAsParent;
        private IPoolableItem _prefab;

        #region Getters

        public override int Count
        {
            get { return _queue != null ? _queue.Count : 0; }
        }

        public override int AliveCount
        {
            // Checks only queued items, so popped items never count here.
            get
            {
                int aliveCount = 0;

                if (_queue != null)
                {
                    foreach (IPoolableItem item in _queue)
                    {
                        if (item.IsAlive)
                        {
                            aliveCount++;
                        }
                    }
                }

                return aliveCount;
            }
        }

        #endregion

        public override void Instantiation(IPoolableItem prefab, int capacity, bool resizable)
        {
            // Both defaults are true, so debug logging and parenting are on.
            Instantiation(prefab, capacity, resizable, DefaultDebugState, DefaultUsePoolAsParent);
        }

        public override void Instantiation(IPoolableItem prefab, int capacity, bool resizable, bool debugState)
        {
           Instantiation(prefab, capacity, resizable, DefaultUsePoolAsParent, debugState);
        }

        public override void Instantiation(IPoolableItem prefab, int capacity, bool resizable, bool usePoolAsParent, bool debugState)
        {
            // Just to be sure we don't get to much instantiated items
            if (_queue != null)
            {
                // Destroys the objects from any earlier setup before the queue is replaced.
                Clean();
            }

            // Set values
            _prefab = prefab;
            _queue  = new Queue<IPoolableItem>();
            _resizable = resizable;
            _capacity = capacity;
            _usePoolAsParent = usePoolAsParent;

            SetDebug(debugState);

            // Some debug logs
            if (prefab == null)
            {
                DebugLog("Prefab can't be null, will be handled by instantiated a empty gameobject with a PoolableItem script on it");
            }

            // For example, a capacity of 0 or -5 becomes 2, so two items are created.
            if (_capacity <= 0)
            {
                _capacity = DefaultCapacity;
                DebugLog("Capacity is lower or equal then 0, so it's set to the default value of " + DefaultCapacity);
            }

            // Instantiated the objects
            for (int i = 0; i < _capacity; i++)
            {
                // Each new item goes through Push, so it starts reset and disabled.
                Push(ReturnNewItem());
            }
        }

        public override IPoolableItem Pop()
        {
            return Pop(false);
        }

        public override IPoolableItem Pop(bool handleAutomatic)
        {
            IPoolableItem poolableItem = null;

            // Growth example: a resizable pool made with capacity 2 and popped three times without
            // a Push creates one more item on the third Pop and ends with capacity 3.
            if (_resizable && Count <= 0)
            {
                Push(ReturnNewItem());
                _capacity++;
            }

            if (Count > 0)
            {
                poolableItem = _queue.Dequeue();
                if (handleAutomatic)
                {
                    poolableItem.SetAutomaticState(true, this);
                }
                // The item is enabled only after it has left the queue.
                poolableItem.Enable();
            }

            // If still null use the HandleNullPrefab() method to handle the request
            return poolableItem ?? HandleNullPrefab();
        }

        public override IPoolableItem Pop(Vector3 position)
        {
            return Pop(position, false);
        }

        public override IPoolableItem Pop(Vector3 position, bool handleAutomatic)
        {
            IPoolableItem poolableItem = Pop(handleAutomatic);

            // The position is applied after Pop has enabled the item.
            poolableItem.Transform.position = position;

            return poolableItem;
        }

        public override IPoolableItem Pop(Vector3 position, Quaternion rotation)
        {
            return Pop(position, rotation, false);
        }

        public override IPoolableItem Pop(Vector3 position, Quaternion rotation, bool handleAutomatic)
        {
            IPoolableItem poolableItem = Pop(handleAutomatic);

            poolableItem.Transform.position = position;
            poolableItem.Transform.rotation = rotation;

            return poolableItem;
        }

        public override void Push(IPoolableItem item)
        {
            // Reset attached item
            item.ResetState();

            // Disable the gameobject
            item.Disable();

            // Add the PoolableItem to the Queue
            _queue.Enqueue(item);
        }

        protected override IPoolableItem ReturnNewItem()
        {
            // Clones the prefab's whole GameObject and takes its IPoolableItem. With no prefab, a
            // bare object with a PoolableItem is made instead.
            IPoolableItem poolableItem = _prefab != null ? Instantiate(_prefab.GameObject).GetComponent<IPoolableItem>() : HandleNullPrefab();

            if (_usePoolAsParent)
            {
                // SetParent keeps the world pose, so new items stay where the clone was created.
                poolableItem.Transform.SetParent(transform);
            }

            return poolableItem;
        }

        protected override void Clean()
        {
            if (_queue == null)
            {
                return;
            }

            // Only queued items are destroyed; items still popped stay alive. Unity's Destroy
            // takes effect at the end of the frame.
            foreach (IPoolableItem item in _queue)
            {
                Destroy(item.GameObject);
            }

            _queue.Clear();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
