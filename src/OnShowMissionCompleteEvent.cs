using WelbeVel.Events.Api;

/// <summary>
/// This event is raised when the missioncomplete screen presents.
/// </summary>
public class OnShowMissionCompleteEvent :
    BaseEvent
{
    /// <summary>
    /// Readonly, so receivers can't replace the payload after the event is raised.
    /// </summary>
    public readonly MissionComplete MissionComplete;

    public OnShowMissionCompleteEvent(MissionComplete missionComplete)
    {
        MissionComplete = missionComplete;
    }
}
