/*
 * Declares the event bus contract: raise an event, and add or remove typed listeners.
 */
namespace WelbeVel.Events.Api
{
	public interface IEventSystem
	{
		void Raise(BaseEvent e);

		void AddListener<T>(EventDelegate<T> del) where T : BaseEvent;

		void RemoveListener<T>(EventDelegate<T> del) where T : BaseEvent;
	}
}
