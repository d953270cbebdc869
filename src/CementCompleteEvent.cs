/*
 * Payload-free bus event announcing that the cement pour reached the target level.
 */
using WelbeVel.Events.Api;

public class CementCompleteEvent : BaseEvent
{
	public CementCompleteEvent()
	{
		
	}
}
