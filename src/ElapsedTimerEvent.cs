using System;

/// <summary>
/// Carries the time the timer has counted so far.
/// </summary>
public class ElapsedTimerEvent : TimerEvent
{
    public ElapsedTimerEvent(TimeSpan timeSpan) : base(timeSpan) { }
}
