/*
 * Declares the listener signature: a handler that takes one event of type T.
 */
namespace WelbeVel.Events.Api
{
	public delegate void EventDelegate<T>(T e) where T : BaseEvent;
}
