/// <summary>
/// Vehicle control type event whose id may be omitted, in which case it defaults to null.
/// </summary>
public class ChangeControlTypeEvent : VehicleControlTypeEvent
{
    public ChangeControlTypeEvent(VehicleControlType controlType, string id = null) : base(controlType,id)
    {
    }
}
