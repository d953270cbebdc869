/// <summary>
/// A countdown that can be started and stopped.
/// </summary>
public interface ITimer
{
    void StartTimer();
    void StopTimer();
}
