/*
 * Forwards collision events from the event system to a UnityEvent that carries the Collision.
 * Inspector wiring can also raise ModifierFailedEvent by passing a failing gate to
 * OnModifierFailed.
 */
using UnityEngine;
using WelbeVel.Events.Impl;
using WelbeVel.Events.Api;
using UnityEngine.Events;

/// <summary>
/// MODIFIER MUST HAVE RIGIDBODY COMPONENT
/// </summary>
public class MissionModifierEvents : EventController
{
    [System.Serializable]
    public class OnCollisionUnityEvent : UnityEvent<Collision> { }

    public OnCollisionUnityEvent OnCollision;

    protected override void OnEnable()
    {
        // The base setup runs before this component adds its own collision listener.
        base.OnEnable();

        AddListener<OnCollisionEvent>(OnCollisionEnterEvent);
    }

    private void OnDisable()
    {
        RemoveListener<OnCollisionEvent>(OnCollisionEnterEvent);
    }

    public void OnModifierFailed(BoolGateBase boolGate)
    {
        RaiseEvent(new ModifierFailedEvent(boolGate));
    }

    private void OnCollisionEnterEvent(OnCollisionEvent e)
    {
        if (OnCollision != null)
        {
            OnCollision.Invoke(e.Col);
        }
    }
}
