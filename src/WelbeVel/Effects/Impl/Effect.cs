/*
 * Controls a particle system found on this object or its children, passing _withChildren to each
 * call so child systems follow the parent. Unlike PoolableEffect, it does not poll the system each
 * frame; callers read IsAlive instead.
 */
using UnityEngine;
using WelbeVel.Effects.Api;

namespace WelbeVel.Effects.Impl
{
    public class Effect : MonoBehaviour, IEffect
    {
        [SerializeField] private ParticleSystem _particleSystem;
        [SerializeField] private bool           _withChildren;

        private bool _isPlaying;

        #region Getters

        public GameObject GameObject
        {
            get { return gameObject; }
        }

        public Transform Transform
        {
            get { return transform; }
        }

        public bool IsAlive
        {
            // Reads isPlaying rather than ParticleSystem.IsAlive. It is therefore false when
            // paused or stopped, even while particles are still fading out, and false when no
            // system was found.
            get { return _particleSystem != null && _particleSystem.isPlaying; }
        }

        #endregion

        public void Pause()
        {
            if (_particleSystem != null)
            {
                _particleSystem.Pause(_withChildren);
            }
        }

        public void Play()
        {
            if (_particleSystem != null)
            {
                _particleSystem.Play(_withChildren);
            }
        }

        public void Stop()
        {
            if (_particleSystem != null)
            {
                _particleSystem.Stop(_withChildren);
            }
        }

        #region Default MonoBehaviour methods

        private void Awake()
        {
            GetParticleSystem();
        }

        private void OnEnable()
        {
            GetParticleSystem();
        }

        #endregion

        #region Methods

        private void GetParticleSystem()
        {
            // Searches only while nothing is assigned, so an inspector reference wins over any
            // child system.
            if (_particleSystem == null)
            {
                _particleSystem = GetComponentInChildren<ParticleSystem>();
            }
        }

        #endregion
    }
}
