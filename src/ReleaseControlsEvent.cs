/// <summary>
/// Parameterless event that adds no data of its own to BaseEvent.
/// </summary>
public class ReleaseControlsEvent : WelbeVel.Events.Api.BaseEvent
{
    public ReleaseControlsEvent() : base()
    {

    }
}
