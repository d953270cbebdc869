/*
 * Event-system message carrying one Collision, fixed at construction.
 */
using UnityEngine;
using WelbeVel.Events.Api;

public class OnCollisionEvent : BaseEvent{
    public readonly Collision Col;

    public OnCollisionEvent(Collision col)
    {
        Col = col;
    }
}
