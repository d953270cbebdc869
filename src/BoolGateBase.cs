/*
 * Abstract gate component in which Active is a plain flag, while Mask and Validate throw until a
 * subclass overrides them.
 */
using UnityEngine;

public abstract class BoolGateBase : MonoBehaviour, IBoolGate
{
    protected bool _Active;

    public bool Active
    {
        get { return _Active; }
        set { _Active = value; }
    }

    public virtual int Mask()
    {
        throw new System.NotImplementedException();
    }

    public virtual bool Validate()
    {
        throw new System.NotImplementedException();
    }
}
