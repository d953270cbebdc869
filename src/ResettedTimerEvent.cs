using WelbeVel.Events.Api;

/// <summary>
/// Marker event with no fields; the timer was set back to zero.
/// </summary>
public class ResettedTimerEvent : BaseEvent
{
}
