/*
 * Drives one IEffect taken from the _effectGO object, moving this handler's transform to the
 * requested pose before starting it. The handler tracks playing state itself: Play sets it, and
 * Pause or Stop clear it.
 */
using UnityEngine;
using WelbeVel.Effects.Api;

namespace WelbeVel.Effects.Impl
{
    public class EffectHandler : EffectHandlerBase
    {
        /// <summary>
        /// GetComponent runs on this object itself, not on a clone. The effect therefore moves with
        /// Play only when _effectGO is this object or sits below it in the hierarchy.
        /// </summary>
        [SerializeField] private GameObject _effectGO;

        private IEffect _effect;

        /// <summary>
        /// Changes only through this handler's calls. It stays true after the particles end on
        /// their own, until Pause or Stop is called.
        /// </summary>
        private bool _isPlaying;

        #region Getters

        public override int ID
        {
            get { return _id; }
        }

        public override bool IsPlaying
        {
            get { return _isPlaying; }
        }

        public override int CountAlive
        {
            // Reports at most one, because the handler owns a single effect.
            get { return _isPlaying ? 1 : 0; }
        }

        #endregion

        #region Default MonoBehaviour methods

        private void Awake()
        {
            if (_effectGO == null)
            {
                Debug.LogError("_effectGO is null, did you forgot to drag in a prefab in to inspector");
                return;
            }
            _effect = _effectGO.GetComponent<IEffect>();
        }

        #endregion

        #region Methods

        public override void Instantiation(int id)
        {
            _id = id;
        }

        public override void Play()
        {
            // Plays in place by passing the current pose back into the full overload.
            Play(transform.position, transform.rotation);
        }

        public override void Play(Vector3 position)
        {
            Play(position, transform.rotation);
        }

        public override void Play(Vector3 position, Quaternion rotation)
        {
            // When _effect is null, the call is logged and skipped, and _isPlaying keeps its
            // previous value.
            if (_effect == null)
            {
                Debug.LogError("_effect is null, does the prefab has an IEffect script on it?");
                return;
            }

            // The transform is moved before Play starts, so the first particles are emitted at the
            // new place.
            transform.position = position;
            transform.rotation = rotation;
            _effect.Play();
            _isPlaying = true;
        }

        public override void Pause()
        {
            if (_effect == null)
            {
                Debug.LogError("_effect is null, does the prefab has an IEffect script on it?");
                return;
            }

            _effect.Pause();
            _isPlaying = false;
        }

        public override void Stop()
        {
            if (_effect == null)
            {
                Debug.LogError("_effect is null, does the prefab has an IEffect script on it?");
                return;
            }

            _effect.Stop();
            _isPlaying = false;
        }

        #endregion
    }
}
