// Stand-in for UnityEngine.ParticleSystem, a service: no particles are simulated, it keeps the
// play state that the code sets and gives it back. With no particles, none outlive Stop: a stopped
// system is no longer alive, a paused one still is. withChildren reaches the systems below it.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private bool playing;
        private bool alive;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play(bool withChildren = true)
        {
            foreach (var system in Systems(withChildren))
            {
                system.playing = true;
                system.alive = true;
            }
        }

        public void Pause(bool withChildren = true)
        {
            foreach (var system in Systems(withChildren))
            {
                system.playing = false;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (var system in Systems(withChildren))
            {
                system.playing = false;
                system.alive = false;
            }
        }

        public bool IsAlive(bool withChildren = true)
        {
            foreach (var system in Systems(withChildren))
            {
                if (system.alive) return true;
            }
            return false;
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }
}
