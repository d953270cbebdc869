namespace WelbeVel.Events.Api
{
	/// <summary>
	/// Base of every event raised through the IEventSystem; listeners are keyed by the exact type.
	/// </summary>
	public class BaseEvent
	{
	}
}
