using System;

/// <summary>
/// How the player can control a vehicle; DrivableAndOpperatable holds both bits.
/// </summary>
[Flags]
public enum VehicleControlType
{
    None = 0,
    Drivable = 1,
    Opperatable = 2,
    DrivableAndOpperatable = Drivable | Opperatable,
    NotControllable = 4
}
