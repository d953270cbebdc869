using System;
using UnityEngine;
using WelbeVel.Events.Api;

/// <summary>
/// Timer Events that an <see cref="Timer"/> can generate and consume.
/// </summary>
/// <remarks>
/// Timer Events are reserved for communication between the <see cref="Timer"/> and the
/// <see cref="TimerEvents"/> (and vice versa).
/// </remarks>
public class TimerEvent : BaseEvent
{
    /// <summary>
    /// Readonly, set once in the constructor.
    /// </summary>
    public readonly TimeSpan Time;

    /// <summary>
    /// Timer events carry their time as a TimeSpan for listeners to format.
    /// </summary>
    public TimerEvent(TimeSpan timeSpan)
    {
        Time = timeSpan;
    }
}
