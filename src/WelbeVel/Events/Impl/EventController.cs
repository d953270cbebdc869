/*
 * Base MonoBehaviour that routes raising and listening through the shared EventSystem singleton,
 * with each path gated by an inspector flag: _isRaising for RaiseEvent, and _isListen for
 * AddListener and RemoveListener. Each helper first calls CheckInstance, which fetches the
 * singleton lazily if the field is still null.
 */
using WelbeVel.Events.Api;

namespace WelbeVel.Events.Impl
{
	public class EventController : UnityEngine.MonoBehaviour
	{
		protected IEventSystem _eventSystem;
		[UnityEngine.SerializeField] protected bool _isListen;
		[UnityEngine.SerializeField] protected bool _isRaising;

        protected virtual void Awake()
        {
			CheckInstance();
        }

        protected virtual void OnEnable()
        {
			CheckInstance();

        }

		
		protected void RaiseEvent(BaseEvent e)
		{
			CheckInstance();

			if (_isRaising)
				_eventSystem.Raise(e);
		}

		protected void AddListener<T>(EventDelegate<T> del) where T: BaseEvent
		{
			CheckInstance();

			if (_isListen)
				_eventSystem.AddListener<T>(del);
		}

		protected void RemoveListener<T>(EventDelegate<T> del) where T: BaseEvent
		{
			CheckInstance();

			if (_isListen)
				_eventSystem.RemoveListener<T>(del);
		}

		protected bool CheckInstance()
		{
			if (_eventSystem == null)
				_eventSystem = EventSystem.Instance;
			return (_eventSystem != null);
		}

	}
}
