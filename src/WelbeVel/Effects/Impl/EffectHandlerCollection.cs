/*
 * Keeps effect handlers in a dictionary keyed by int id and routes playback commands and status
 * queries to them. Instantiation must run first: until it creates the dictionary, every checked
 * call is refused with a debug log. Calling Instantiation again discards all registered handlers.
 * Calls for ids that were never added are logged and ignored, and IsPlaying returns false for
 * them.
 */
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Effects.Api;

namespace WelbeVel.Effects.Impl
{
    public class EffectHandlerCollection : MonoBehaviour
    {
        public const bool DefaultDebugState = true;

        protected bool _isDebugging;

        protected Dictionary<int, IEffectHandler> _effectHandlers;

        #region Getters

        public virtual int Count
        {
            // Reports 0 before Instantiation instead of failing.
            get { return _effectHandlers != null ? _effectHandlers.Count : 0; }
        }

        #endregion

        public void Instantiation()
        {
            // The parameterless form turns debug logging on.
            Instantiation(true);
        }

        public void Instantiation(bool debugState)
        {
            if (_effectHandlers != null)
            {
                // Clearing only empties the old dictionary before it is replaced; the handlers in
                // it are not stopped first.
                Clear();
            }
            _effectHandlers = new Dictionary<int, IEffectHandler>();
            SetDebug(debugState);
        }

        public void Add(int id, IEffectHandler effectHandler)
        {
            if (!CheckState())
            {
                return;
            }
            // The first handler registered for an id stays; a later one with the same id is
            // dropped after a log.
            if (_effectHandlers.ContainsKey(id))
            {
                DebugLog("The provided id is already known, please use a different id");
                return;
            }
            _effectHandlers.Add(id, effectHandler);
        }

        public void Remove(int id)
        {
            // CheckID also runs CheckState, so an unknown id and a missing dictionary both end
            // here with a log.
            if (!CheckID(id))
            {
                return;
            }
            if (!CheckState())
            {
                return;
            }
            _effectHandlers.Remove(id);
        }

        public void Clear()
        {
            if (!CheckState())
            {
                return;
            }
            _effectHandlers.Clear();
        }

        public bool IsPlaying(int id)
        {
            if (!CheckID(id))
            {
                return false;
            }

            if (!CheckState())
            {
                return false;
            }
            // Returns the handler's own flag, so the answer means whatever that handler counts as
            // playing.
            return _effectHandlers[id].IsPlaying;
        }

        public void Play(int id)
        {
            if (!CheckID(id))
            {
                return;
            }

            if (!CheckState())
            {
                return;
            }

            _effectHandlers[id].Play();
        }

        public void Play(int id, Vector3 position)
        {
            if (!CheckID(id))
            {
                return;
            }

            if (!CheckState())
            {
                return;
            }

            _effectHandlers[id].Play(position);
        }

        public void Play(int id, Vector3 position, Quaternion rotation)
        {
            if (!CheckID(id))
            {
                return;
            }

            if (!CheckState())
            {
                return;
            }

            _effectHandlers[id].Play(position, rotation);
        }

        public void Pause(int id)
        {
            if (!CheckID(id))
            {
                return;
            }

            if (!CheckState())
            {
                return;
            }

            _effectHandlers[id].Pause();
        }

        public void Stop(int id)
        {
            if (!CheckID(id))
            {
                return;
            }

            if (!CheckState())
            {
                return;
            }

            _effectHandlers[id].Stop();
        }

        public void PlayAll()
        {
            if (!CheckState())
            {
                return;
            }

            // Each key goes through Play(int), which repeats the checks. Dictionary enumeration
            // order is not defined, so effects start in no fixed order.
            foreach (KeyValuePair<int, IEffectHandler> pair in _effectHandlers)
            {
                Play(pair.Key);
            }
        }

        public void PauseAll()
        {
            if (!CheckState())
            {
                return;
            }

            foreach (KeyValuePair<int, IEffectHandler> pair in _effectHandlers)
            {
                Pause(pair.Key);
            }
        }

        public void StopAll()
        {
            if (!CheckState())
            {
                return;
            }

            foreach (KeyValuePair<int, IEffectHandler> pair in _effectHandlers)
            {
                Stop(pair.Key);
            }
        }

        public int CountAlive(int id)
        {
            // Unlike the other lookups, this runs no checks. The id must have been added and
            // Instantiation must have run, or the dictionary access throws.
            return _effectHandlers[id].CountAlive;
        }

        public void SetDebug(bool debugState)
        {
            _isDebugging = debugState;
        }

        protected void DebugLog(string message)
        {
            if (_isDebugging)
            {
                // Orange rich text keeps these messages apart from the blue handler and green pool
                // messages.
                Debug.Log(string.Format("<color=orange>{0}</color> - <b>{1}</b>", this, message));
            }
        }

        /// <summary>
        /// Returns true only when the dictionary exists and holds the id.
        /// </summary>
        protected bool CheckID(int id)
        {
            if (!CheckState())
            {
                return false;
            }
            if (!_effectHandlers.ContainsKey(id))
            {
                DebugLog("The provided id is not known, are you sure this id is added?");
                return false;
            }
            return true;
        }

        protected bool CheckState()
        {
            if (_effectHandlers == null)
            {
                DebugLog("EffectHandler dictionary is null, did you called any Instantiation method?");
                return false;
            }
            return true;
        }
    }
}
