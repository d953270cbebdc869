using UnityEngine;

namespace WelbeVel.Effects.Api
{
    /// <summary>
    /// Plays an effect by itself or at a given place; CountAlive is how many of its effects live.
    /// </summary>
    public interface IEffectHandler
    {
        bool IsPlaying { get; }

        int CountAlive { get; }

        void Play();

        void Play(Vector3 position);

        void Play(Vector3 position, Quaternion rotation);

        void Pause();

        void Stop();
    }
}
