using UnityEngine;

namespace WelbeVel.Effects.Api
{
    /// <summary>
    /// One visual effect that can be played, paused and stopped.
    /// </summary>
    public interface IEffect
    {
        bool IsAlive { get; }

        Transform Transform { get; }

        void Play();

        void Pause();

        void Stop();
    }
}
