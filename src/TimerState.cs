/// <summary>
/// What a <see cref="Timer"/> reports through its OnTimerStateChanged event.
/// </summary>
public enum TimerState
{
    Started,
    Stopted,
    Counting,
    Completed
}
