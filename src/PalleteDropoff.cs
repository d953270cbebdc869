/// <summary>
/// Drop-off kinds. Each name is also the tag of the drop-off zone that pallets compare in their
/// triggers.
/// </summary>
public enum PalleteDropoff
{
    Dropoff1,
    Dropoff2,
    Dropoff3
}
