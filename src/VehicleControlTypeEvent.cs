/*
 * Two immutable event payloads: one carries whether a vehicle is being controlled or driven, the
 * other a control type and the ID of the vehicle it targets.
 */
using WelbeVel.Events.Api;
/// <summary>
/// Raised by VehicleControllerEvents.OnControlStateChangedEvent; inside VehicleControllerBase the
/// nested UnityEvent of the same name takes precedence.
/// </summary>
public class ControlStateChangedEvent : BaseEvent
{
    public readonly bool IsControllingOrDriving;

    public ControlStateChangedEvent(bool isControllingOrDriving)
    {
        IsControllingOrDriving = isControllingOrDriving;
    }
}

public class VehicleControlTypeEvent: BaseEvent
{
    public readonly VehicleControlType ControlType;
    public readonly string ID;

    public VehicleControlTypeEvent(VehicleControlType controlType, string id)
    {
        ControlType = controlType;
        ID = id;
    }
}
