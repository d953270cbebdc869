/// <summary>
/// The vehicle id: its name is the id the control-type events carry, and its value indexes the
/// spawners' prefab arrays.
/// </summary>
public enum VehicleType
{
    Bulldozer,
    CementTruck,
    Crane,
    DumpTruck,
    Excavator,
    Forklift,
    Loader,
    TransporterTruck
}
