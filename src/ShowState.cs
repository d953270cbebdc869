/// <summary>
/// The state a BaseStateShow shows: none, good or bad.
/// </summary>
public enum ShowState
{
    None,
    Good,
    Bad
}
