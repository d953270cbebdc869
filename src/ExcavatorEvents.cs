/*
 * Each method builds a new bucket-state event and hands it to RaiseEvent, once per call.
 */
using WelbeVel.Events.Api;

public class ExcavatorEvents : VehicleControllerEvents
{
    public void BucketIsOpen()
    {
        RaiseEvent(new BucketIsOpenEvent());
    }
    
    public void BucketIsClosed()
    {
        RaiseEvent(new BucketIsClosedEvent());
    }
}
