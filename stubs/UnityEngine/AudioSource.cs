// Stand-in for UnityEngine.AudioSource, a service: it keeps its settings, the clip that it plays
// and the one-shots that it was given. No sound is output.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool playOnAwake { get; set; } = true;
        public bool bypassEffects { get; set; }
        public bool bypassReverbZones { get; set; }
        public bool bypassListenerEffects { get; set; }
        public float spatialBlend { get; set; }
        public float spread { get; set; }
        public float pitch { get; set; } = 1f;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>The one-shots played, with their volume scales (the stand-in's own record).</summary>
        public List<KeyValuePair<AudioClip, float>> OneShots { get; } = new List<KeyValuePair<AudioClip, float>>();

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            OneShots.Add(new KeyValuePair<AudioClip, float>(clip, volumeScale));
        }
    }
}
