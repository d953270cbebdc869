/*
 * Wraps a particle system as a poolable item that controls playback. While enabled, it checks
 * every frame whether the particles have finished and calls Ready from the PoolableItem base once
 * they have. If no system is assigned, it is looked up lazily on this object or its children.
 */
using UnityEngine;
using WelbeVel.Effects.Api;
using WelbeVel.Pool.Impl;

public class PoolableEffect : PoolableItem, IEffect
{
    [SerializeField] private ParticleSystem _particleSystem;
    [SerializeField] private bool _withChildren;

    #region Default MonoBehaviour methods

    private void Awake()
    {
        GetParticleSystem();
    }

    private void OnEnable()
    {
        // The lookup repeats on every enable, so a system that was missing at Awake can still be
        // found when the object is enabled again.
        GetParticleSystem();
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

    #region Methods

    private void GetParticleSystem()
    {
        if (_particleSystem == null)
        {
            _particleSystem = GetComponentInChildren<ParticleSystem>();
        }
    }

    #endregion

    #region PoolableItem Methods

    private void Update()
    {
        if (!_isEnabled || _particleSystem == null)
        {
            return;
        }

        // With _withChildren set, child systems that still hold particles keep the effect alive.
        _isAlive = _particleSystem.IsAlive(_withChildren);
        if (!_isAlive)
        {
            Ready();
        }
    }

    public override void ResetState()
    {
        base.ResetState();
    }

    #endregion
}
