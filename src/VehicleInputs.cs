/// <summary>
/// The virtual inputs of the on-screen controls; a member's name is the CrossPlatformInput
/// button or axis name.
/// </summary>
public enum VehicleInputs
{
    Left,
    Right,
    Throttle,
    Brake,
    VehicleAction,
    Loader
}
