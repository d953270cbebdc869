/*
 * Base for mission modifiers. SetModifierActive and SetModifierInactive flip the inherited Active
 * flag, Mask is fixed at 0, and subclasses call OnModifierFailed to hand themselves to the
 * ModifierFailed listeners.
 */
using UnityEngine;

public abstract class MissionModifier : BoolGateBase
{

    [System.Serializable]
    public class OnModifierFailedEvent : UnityEngine.Events.UnityEvent<BoolGateBase> { }

    [Space(15)]
    public OnModifierFailedEvent ModifierFailed;

    protected bool activeModifier;
    
    public void SetModifierActive() {
        _Active = true;
        Debug.Log(this + " - SetModifierActive");
    }

    public void SetModifierInactive()
    {
        _Active = false;
    }

    public override int Mask()
    {
        return 0;
    }

    protected virtual void OnModifierFailed()
    {
        if (ModifierFailed != null)
        {
            ModifierFailed.Invoke(this);
        }
    }

}
