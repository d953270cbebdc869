/*
 * Process-wide event bus keyed by the exact runtime type of each event. Typed listeners are
 * wrapped in untyped delegates that cast back to T. Each wrapper is stored against its original
 * delegate so removal can find it, and the wrappers for one event type are combined into a single
 * multicast delegate. Raise looks up only e.GetType(), so a listener registered for a base type
 * does not receive derived events.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using WelbeVel.Events.Api;

namespace WelbeVel.Events.Impl
{
	public class EventSystem : IEventSystem
	{
		private static EventSystem instance;

		private int _id;

        private Dictionary<Type, EventDelegate> _delegates = new Dictionary<Type, EventDelegate>();
        private Dictionary<Delegate, EventDelegate> _delegateLookup = new Dictionary<Delegate, EventDelegate>();

		/// <summary>
		/// Created lazily on first access with no locking; ID is then fixed to a random value from
		/// 0 to 998.
		/// </summary>
		public static EventSystem Instance
		{
			get {
				if (instance == null)
				{
					instance = new EventSystem();
					instance._id = new System.Random().Next(0, 999);					
				}
				return instance;
			}
		}

		public int ID {get {return _id;} }
	
		public void AddListener<T>(EventDelegate<T> del) where T : BaseEvent
        {
            // A delegate that is already registered is ignored, so it runs at most once per raise.
            if (_delegateLookup.ContainsKey(del))
            {
				return;
			}

            // The lambda captures del, and the lookup keeps that exact wrapper, because a new
            // lambda would not compare equal and could not be removed from the multicast chain.
            EventDelegate internalDelegate = (e) => del((T)e);
            _delegateLookup[del] = internalDelegate;

			EventDelegate temp;
            if (_delegates.TryGetValue(typeof(T), out temp))
                _delegates[typeof(T)] = temp += internalDelegate;
            else
                _delegates[typeof(T)] = internalDelegate;
        }

        public void RemoveListener<T>(EventDelegate<T> del) where T : BaseEvent
        {
            EventDelegate internalDelegate;
            if (_delegateLookup.TryGetValue(del, out internalDelegate))
            {
                EventDelegate tempDel;
                if (_delegates.TryGetValue(typeof(T), out tempDel))
                {
                    tempDel -= internalDelegate;
                    // Once the last wrapper is gone, the type's entry is deleted, and Raise then
                    // finds nothing for that type.
                    if (tempDel == null)
                        _delegates.Remove(typeof(T));
                    else
                        _delegates[typeof(T)] = tempDel;
                }

                _delegateLookup.Remove(del);
            }
        }

        public void Raise(BaseEvent e)
        {
            EventDelegate del;
            if (_delegates.TryGetValue(e.GetType(), out del))
                del.Invoke(e);
        }

        private delegate void EventDelegate(BaseEvent e);
	}
}
