/*
 * Plays pooled effects and keeps each started one in a first-in, first-out queue, so the whole
 * group can be driven like one effect. Instantiation must run first, because it sets the id,
 * creates the queue and sets up the pool from the prefab. Each Play pops a pool item, places and
 * starts its effect, and subscribes to the item's OnReady. When that event fires, the front of the
 * queue is removed. Pause, Stop and the status properties act on whatever is queued at that
 * moment.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Effects.Api;
using WelbeVel.Effects.Impl;
using WelbeVel.Pool.Api;
using WelbeVel.Pool.Impl;

/// <summary>
/// This wrapper makes it possible to handle PoolableEffect's just as a regular IEffect.
/// </summary>
public class PoolableEffectHandler : EffectHandlerBase
{
    #region Private Fields

    [SerializeField]
    private PoolBase _pool;

    [SerializeField]
    private PoolableEffect _prefab;

    [SerializeField]
    private int _capacity;

    [SerializeField]
    private bool _resizable;

    /// <summary>
    /// Holds started effects oldest first; entries leave only through Effect_OnReady.
    /// </summary>
    private Queue<Container> _queue;

    private bool _isPlaying;

    #endregion Private Fields

    #region Public Properties

    public override int ID
    {
        get
        {
            return _id;
        }
    }

    /// <summary>
    /// Only the oldest queued effect is checked, so newer live effects do not affect the result;
    /// the queue must already exist, so Instantiation has to have run.
    /// </summary>
    public override bool IsPlaying
    {
        get
        {
            bool result = false;

            if (_queue.Count > 0)
            {
                result = _queue.Peek().Effect.IsAlive;
            }

            return result;
        }
    }

    /// <summary>
    /// Returns 0 before Instantiation, while the queue is still null; after that, each queued
    /// effect reporting IsAlive adds one.
    /// </summary>
    public override int CountAlive
    {
        get
        {
            int result = 0;

            if (_queue != null)
            {
                foreach (Container container in _queue)
                {
                    if (container.Effect.IsAlive)
                    {
                        result += 1;
                    }
                }
            }

            return result;
        }
    }

    #endregion Public Properties

    #region Public Methods

    public override void Instantiation(int id)
    {
        _id = id;

        _queue = new Queue<Container>();
        _pool.Instantiation(_prefab, _capacity, _resizable);
    }

    public override void Play()
    {
        Play(Vector3.zero, Quaternion.identity);
    }

    public override void Play(Vector3 position)
    {
        Play(position, Quaternion.identity);
    }

    public override void Play(Vector3 position, Quaternion rotation)
    {
        // Before a new effect starts, every queued effect that is no longer alive is played again,
        // so those restart alongside the new one.
        if (_queue.Count > 0)
        {
            foreach (Container container in _queue)
            {
                if (container.Effect != null && !container.Effect.IsAlive)
                {
                    container.Effect.Play();
                }
            }
        }

        Container stackable = new Container();

        stackable.PoolableItem = _pool.Pop(true);

        stackable.Effect = stackable.PoolableItem.GameObject.GetComponent<IEffect>();
        if (stackable.Effect != null)
        {
            // One handler method serves every item, since OnReady is how the handler learns an
            // entry can be dropped.
            stackable.PoolableItem.OnReady += Effect_OnReady;
            stackable.Effect.Transform.position = position;
            stackable.Effect.Transform.rotation = rotation;
            stackable.Effect.Play();
            // Only items that carry an effect are queued; an exhausted fixed pool's bare item is not.
            _queue.Enqueue(stackable);
        }
    }

    public override void Pause()
    {
        foreach (Container container in _queue)
        {
            if (container.Effect != null)
            {
                container.Effect.Pause();
            }
        }
    }

    public override void Stop()
    {
        foreach (Container container in _queue)
        {
            if (container.Effect != null)
            {
                container.Effect.Stop();
            }
        }
    }

    #endregion Public Methods

    #region Event Handlers

    private void Effect_OnReady()
    {
        // The event passes no sender, so each time OnReady fires the oldest entry is the one
        // unsubscribed and dequeued.
        Container stackable = _queue.Peek();
        stackable.PoolableItem.OnReady -= Effect_OnReady;
        _queue.Dequeue();
    }

    #endregion Event Handlers

    #region Public Classes

    /// <summary>
    /// Pairs a pool item with the IEffect found on its GameObject, so one queue entry reaches both.
    /// </summary>
    public class Container
    {
        public IEffect Effect;
        public IPoolableItem PoolableItem;
    }

    #endregion Public Classes
}
