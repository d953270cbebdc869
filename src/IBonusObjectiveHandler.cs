/// <summary>
/// Drives a bonus objective and signals when its task is finished.
/// </summary>
public interface IBonusObjectiveHandler
{
    event System.Action FinishHandler;
}
