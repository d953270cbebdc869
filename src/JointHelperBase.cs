/*
 * Abstract contract for components that build, connect, release, load and save a joint from text
 * or object data, plus protected helpers that fire the matching UnityEvents. Nothing here calls
 * those helpers, so a subclass must call Connected, Released, Instantiated, Loaded or Saved after
 * finishing each step. JointHelperConfiguration drives an implementation in the order Load,
 * Connect, Instantiation(object), ConfigureJoint when loading, and Save when saving. The _joint,
 * _connectedObject, _data and _jointData fields are state left to subclasses.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class JointHelperBase : MonoBehaviour {

    public UnityEvent OnConnected;
    public UnityEvent OnReleased;
    public UnityEvent OnInstantiated;
    public UnityEvent OnLoaded;
    public UnityEvent OnSaved;

    protected Joint _joint;
    protected GameObject _connectedObject;

    [SerializeField]
    protected string _data;
    [SerializeField]
    protected object _jointData;

    public abstract void ConfigureJoint(object data);
    public abstract void Instantiation();
    public abstract void Instantiation(string data);
    public abstract void Instantiation(object data);
    public abstract void Connect(GameObject connectedObject, Rigidbody rigidBody);
    public abstract void Release();

    /// <summary>
    /// The returned object is what JointHelperConfiguration passes on to Instantiation(object) and
    /// ConfigureJoint.
    /// </summary>
    public abstract object Load(string data);
    public abstract void Save(object data);

    /// <summary>
    /// Each helper checks for null so an unassigned event field is skipped instead of throwing.
    /// </summary>
    protected void Connected()
    {
        if (OnConnected != null)
        {
            OnConnected.Invoke();
        }
    }

    protected void Released()
    {
        if(OnReleased != null)
        {
            OnReleased.Invoke();
        }
    }

    protected void Instantiated()
    {
        if (OnInstantiated != null)
        {
            OnInstantiated.Invoke();
        }
    }

    protected void Loaded()
    {
        if (OnLoaded != null)
        {
            OnLoaded.Invoke();
        }
    }

    protected void Saved()
    {
        if (OnSaved != null)
        {
            OnSaved.Invoke();
        }
    }
}
