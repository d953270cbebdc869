/// <summary>
/// Vehicle control type event that needs both a control type and an id.
/// </summary>
public class ControTypeChangedEvent : VehicleControlTypeEvent
{
    public ControTypeChangedEvent(VehicleControlType controlType, string id) : base(controlType, id)
    {
    }
}
