/*
 * Defines the handler contract that the collection stores by id: an id set through Instantiation,
 * status queries and playback commands.
 */
using UnityEngine;
using WelbeVel.Effects.Api;

namespace WelbeVel.Effects.Impl
{
    public abstract class EffectHandlerBase : MonoBehaviour, IEffectHandler
    {
        protected int _id;

        #region Getters

        public abstract int ID { get; }

        public abstract bool IsPlaying { get; }

        public abstract int CountAlive { get; }

        #endregion

        public abstract void Instantiation(int id);

        /// <summary>
        /// The positioned overloads do nothing by default, so a subclass that does not override
        /// them ignores positioned play.
        /// </summary>
        public virtual void Play(Vector3 position)
        {
        }

        public virtual void Play(Vector3 position, Quaternion rotation)
        {
        }

        public abstract void Play();

        public abstract void Pause();

        public abstract void Stop();
    }
}
