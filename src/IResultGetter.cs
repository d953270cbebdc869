/// <summary>
/// Gives a bonus objective its result.
/// </summary>
public interface IResultGetter
{
}
