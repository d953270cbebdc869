/*
 * Relays failures from the event system to UnityEvents wired in the inspector. OnEnable subscribes
 * to the modifier-failed and bonus-objective-failed events, and OnDisable removes the same two
 * subscriptions. Each handler passes the failing gate carried by its event on to the matching
 * UnityEvent.
 */
using UnityEngine;
using WelbeVel.Events.Impl;
using WelbeVel.Events.Api;
using UnityEngine.Events;
public class BinderEvents : EventController
{
    [System.Serializable]
    public class OnModifierFailedEvent : UnityEvent<BoolGateBase> { }

    [Space(15)]
    public OnModifierFailedEvent ModifierFailed;

    [System.Serializable]
    public class OnBonusObjectiveFailedEvent : UnityEvent<BoolGateBase> { }

    [Space(15)]
    public OnBonusObjectiveFailedEvent BonusFailed;

    protected override void OnEnable()
    {
        AddListener<ModifierFailedEvent>(OnModifierFailed);
        AddListener<BonusObjectiveFailedEvent>(OnBonusFailed);
    }

    protected virtual void OnDisable()
    {
        RemoveListener<ModifierFailedEvent>(OnModifierFailed);
        RemoveListener<BonusObjectiveFailedEvent>(OnBonusFailed);
    }

    private void OnModifierFailed(ModifierFailedEvent e)
    {
        if (ModifierFailed != null)
        {
            // Listeners receive the gate itself rather than the event, so they can query its own
            // state.
            ModifierFailed.Invoke(e.BoolGate);
        }
    }

    private void OnBonusFailed(BonusObjectiveFailedEvent e)
    {
        if (BonusFailed != null)
        {
            BonusFailed.Invoke(e.BoolGate);
        }
    }
}
