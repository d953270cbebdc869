/*
 * Gives a GameObject an int-keyed front end over an EffectHandlerCollection. Awake finds or adds
 * that component, then lets subclasses register handlers through Instantiation. Commands by id are
 * forwarded to the collection, and Play, Pause and Stop are ignored while no collection exists.
 */
using UnityEngine;
using WelbeVel.Effects.Impl;

public class EffectsHandler : MonoBehaviour
{
    /// <summary>
    /// Awake fills this and keeps any value a subclass has already set.
    /// </summary>
    protected EffectHandlerCollection _collection;

    [SerializeField]
    protected bool _isDebugging;

    #region Getters

    public EffectHandlerCollection Collection
    {
        get { return _collection; }
    }

    #endregion

    /// <summary>
    /// Unlike Play, Pause and Stop, this method and IsPlaying read _collection without a null
    /// check, so they need Awake to have run.
    /// </summary>
    public int CountAlive(int id)
    {
        return _collection.CountAlive(id);
    }

    public bool IsPlaying(int id)
    {
        return _collection.IsPlaying(id);
    }

    public void Play(int id)
    {
        if (_collection != null)
        {
            _collection.Play(id);
        }
    }

    public void Play(int id, Vector3 position)
    {
        if (_collection != null)
        {
            _collection.Play(id, position);
        }
    }

    public void Play(int id, Vector3 position, Quaternion rotation)
    {
        if (_collection != null)
        {
            _collection.Play(id, position, rotation);
        }
    }
    public void Pause(int id)
    {
        if (_collection != null)
        {
            _collection.Pause(id);
        }
    }

    public void Stop(int id)
    {
        if (_collection != null)
        {
            _collection.Stop(id);
        }
    }

    protected void Awake()
    {
        if (_collection == null)
        {
            _collection = GetComponent<EffectHandlerCollection>();
            if (_collection == null)
            {
                _collection = gameObject.AddComponent<EffectHandlerCollection>();
            }
        }
        // Must run before Instantiation. It gives the collection a fresh dictionary, dropping any
        // handlers added earlier, and Add is refused until that dictionary exists.
        _collection.Instantiation(_isDebugging);
        Instantiation();
    }

    protected virtual void Instantiation() { }

    public void Add(int id, EffectHandlerBase effectHandler)
    {
        if (!CheckCollection())
        {
            return;
        }
        if (effectHandler == null)
        {
            DebugLog("effectHandler is null");
            return;
        }

        // The handler takes the id before the collection accepts it. On a duplicate id the
        // collection refuses the add, but the handler still keeps the new id.
        effectHandler.Instantiation(id);
        _collection.Add(id, effectHandler);
    }

    protected void DebugLog(string message)
    {
        if (_isDebugging)
        {
            // Prefixes the message with this component's name in blue rich text, so its entries
            // stand out in the Console.
            Debug.Log(string.Format("<color=blue>{0}</color> - <b>{1}</b>", this, message));
        }
    }

    protected bool CheckCollection()
    {
        if (_collection == null)
        {
            DebugLog("EffectHandlerCollection is null, did you linked it in the inspector?");
            return false;
        }
        return true;
    }

}
