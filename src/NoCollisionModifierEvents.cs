/*
 * Relays each collision event from the event system to a parameterless UnityEvent and logs each
 * one. Listeners learn that a collision happened but not what was hit.
 */
using UnityEngine;
using WelbeVel.Events.Impl;
using WelbeVel.Events.Api;
using UnityEngine.Events;

public class NoCollisionModifierEvents : EventController {
    public UnityEvent OnCollision;

    protected override void OnEnable()
    {
        base.OnEnable();

        AddListener<OnCollisionEvent>(OnCollisionEnterEvent);
    }

    private void OnDisable()
    {
        RemoveListener<OnCollisionEvent>(OnCollisionEnterEvent);
    }

    private void OnCollisionEnterEvent(OnCollisionEvent e)
    {
        Debug.Log("Wheeeee");
        if (OnCollision != null)
        {
            OnCollision.Invoke();
        }
    }
}
