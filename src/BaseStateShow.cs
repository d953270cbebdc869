/*
 * Abstract base for components that display a good, bad or none state; subclasses implement the
 * three state methods and report each change through ShowStateChanged.
 */
using UnityEngine;

public abstract class BaseStateShow : MonoBehaviour
{
    public ShowStateChangedEvent OnShowStateChanged;

    public abstract void GoodState(params object[] parameters);

    public abstract void BadState(params object[] parameters);

    public abstract void NoneState(params object[] parameters);

    protected void ShowStateChanged(ShowState state)
    {
        if (OnShowStateChanged != null)
        {
            OnShowStateChanged.Invoke(state);
        }
    }
}
