/*
 * Event-system message naming the gate that failed.
 */
using WelbeVel.Events.Api;

public class ModifierFailedEvent : BaseEvent
{
    public readonly BoolGateBase BoolGate;

    public ModifierFailedEvent(BoolGateBase boolGate) {
        BoolGate = boolGate;
    }
}
