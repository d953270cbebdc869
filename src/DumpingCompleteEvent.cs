/*
 * Payload-free bus event announcing that timed dumping finished.
 */
using WelbeVel.Events.Api;

public class DumpingCompleteEvent : BaseEvent
{
    public DumpingCompleteEvent()
    {

    }
}
