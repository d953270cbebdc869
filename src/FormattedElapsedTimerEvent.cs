using WelbeVel.Events.Api;

/// <summary>
/// Event that carries a newly formatted elapsed time value
/// </summary>
public class FormattedElapsedTimerEvent : BaseEvent
{
    /// <summary>
    /// Assigned only in the constructor and held as given, without reformatting.
    /// </summary>
    public readonly string FormattedTime;

    public FormattedElapsedTimerEvent(string formattedTime)
    {
        FormattedTime = formattedTime;
    }
}
