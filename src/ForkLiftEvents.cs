/*
 * Each method builds a new fork-position event and hands it to RaiseEvent, once per call.
 */
using WelbeVel.Events.Api;

public class ForkLiftEvents : VehicleControllerEvents
{
    public void ForkIsAtBegin()
    {
        RaiseEvent(new ForkLiftAtBeginEvent());
    }
    
    public void ForkIsAtEnd()
    {
        RaiseEvent(new ForkLiftAtEndEvent());
    }
}
