using System;

/// <summary>
/// Carries the time at which the timer was stopped.
/// </summary>
public class StoppedTimerEvent : TimerEvent
{
    public StoppedTimerEvent(TimeSpan timeSpan) : base(timeSpan) { }
}
