/// <summary>
/// Pallet kinds. Each name is also the tag a pallet of that kind carries, so stacked pallets
/// recognise each other by it.
/// </summary>
public enum PalleteTypes
{
    Pallete1,
    Pallete2,
    Pallete3
}
