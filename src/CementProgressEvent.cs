/*
 * Bus event carrying the cement pour progress as a fraction.
 */
using WelbeVel.Events.Api;

public class CementProgressEvent : BaseEvent
{
    public readonly float CementProgress;

    public CementProgressEvent(float cementProgress)
    {
        CementProgress = cementProgress;
    }
}
