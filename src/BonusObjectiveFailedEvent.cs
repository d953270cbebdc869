/*
 * Event payload carrying the gate whose bonus objective failed, fixed at construction.
 */
using UnityEngine;
using WelbeVel.Events.Api;

public class BonusObjectiveFailedEvent : BaseEvent
{


    public readonly BoolGateBase BoolGate;

    public BonusObjectiveFailedEvent(BoolGateBase boolGate)
    {
        BoolGate = boolGate;
    }
}
