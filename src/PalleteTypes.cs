/// <summary>
/// Kinds of pallet; each member's name is also the tag of its pallets.
/// </summary>
public enum PalleteTypes
{
}
