/// <summary>
/// Three plain values: None is 0, Trigger 1 and Exit 2.
/// </summary>
public enum HitBoxState
{
    None,
    Trigger,
    Exit
}
