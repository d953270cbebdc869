/// <summary>
/// Vehicle control type event that takes a control type and a required id.
/// </summary>
public class ToggleControlTypeEvent : VehicleControlTypeEvent
{
    public ToggleControlTypeEvent(VehicleControlType controlType, string id) : base(controlType, id)
    {
    }
}
