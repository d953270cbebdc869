/*
 * Bus event carrying the dumping progress as a fraction.
 */
using WelbeVel.Events.Api;

public class DumpingProgressEvent : BaseEvent
{
    public readonly float DumpProgress;

    public DumpingProgressEvent(float dumpProgress)
    {
        DumpProgress = dumpProgress;
    }
}
