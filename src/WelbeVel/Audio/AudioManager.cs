/*
 * Plays music and sound effects through one lazily created AudioSource per SoundType and keeps a
 * 0–1 volume per type that is pushed into an AudioMixer. Awake loads the clip catalogue from
 * Resources, and Start then restores the saved master and per-type volumes, but only if a mixer is
 * assigned. The string-id play methods pick a random entry from the catalogue and funnel into the
 * clip-level overloads, which fetch their source from the shared dictionary. Volume changes go
 * through SetVolumeInMixer, and Save writes the master level and the per-type list to PlayerPrefs
 * for Load to read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using WelbeVel.Serialize;
using WelbeVel.Common;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace WelbeVel.Audio
{
    public class AudioManager : Singleton<AudioManager>
    {
        public const string FileName = "Audio";
        public const string SavePath = "Assets/Resources/WelbeVel/";

        /// <summary>
        /// One per-type volume entry; Name must equal both a SoundType name and an exposed mixer
        /// parameter name for lookups and SetFloat to find it.
        /// </summary>
        [Serializable]
        public class AudioVolume
        {
            public string Name;
            /// <summary>
            /// Linear 0–1 level; defaults to full.
            /// </summary>
            public float Volume = 1;
        }

        public AudioMixer MasterMixer;
        /// <summary>
        /// Never null after Awake, because LoadAudioInfo falls back to an empty instance.
        /// </summary>
        private AudioInfo AudioInfo;

        /// <summary>
        /// Filled on demand by GetAudioSources; entries whose GameObject was destroyed are replaced
        /// on the next lookup.
        /// </summary>
        private Dictionary<SoundType, AudioSource> AudioSources = new Dictionary<SoundType, AudioSource>();

        public List<AudioVolume> AudioVolumes = new List<AudioVolume>();

        /// <summary>
        /// Mirrors AudioListener.volume and is what Save persists under "MasterVolumes".
        /// </summary>
        private float masterVolumes = 1.0f;

        protected override void Awake()
        {
            base.Awake();
            // Loaded in Awake so GetAudioSettings works for callers in their own Start.
            AudioInfo = LoadAudioInfo();
        }

        protected void Start()
        {
            // Without a mixer, saved volumes are not applied and AudioVolumes keeps its serialized
            // contents.
            if(MasterMixer == null) 
            {
                Debug.LogWarning("--------Unable To Load MasterMixer-----------");
                return;
            }
            Load();
        }

        public static AudioInfo LoadAudioInfo()
        {
            // The path matches SavePath plus FileName relative to the Resources folder.
            var audioInfo = (AudioInfo)Resources.Load("WelbeVel/Audio");
            return audioInfo ?? ScriptableObject.CreateInstance<AudioInfo>();
        }

        protected virtual AudioSource CreateAudioAudioSource(string name)
        {
            // Created as a root object with no parent, so OnDestroy must remove it explicitly.
            var go = new GameObject(name + "_Audio");
            go.transform.localPosition = Vector3.zero;
            var audioSource = go.AddComponent<AudioSource>();

            audioSource.playOnAwake = false;
            audioSource.bypassEffects = true;
            audioSource.bypassReverbZones = true;
            audioSource.bypassListenerEffects = true;
            // Zero makes the source fully 2D, so listener position does not affect loudness.
            audioSource.spatialBlend = 0;
            // Routes to the first mixer group whose name matches the SoundType name; with no match
            // or no mixer the source plays straight to the listener.
            audioSource.outputAudioMixerGroup = MasterMixer != null ? MasterMixer.FindMatchingGroups(name).FirstOrDefault() : null;

            return audioSource;
        }

        private void SetVolumeInMixer(string name, float volume)
        {
            // Maps 0–1 through 1-(v-1)^4 before the dB lerp, e.g. 0.5 becomes 0.9375, giving -5
            // dB; 0 gives -80 dB and 1 gives 0 dB.
            volume = EaseOut(volume, 0, 1, 1);
            if(MasterMixer != null)
            {
                MasterMixer.SetFloat(name, Mathf.Lerp(-80, 0, volume));
            }
        }

        private float EaseOut(float t, float b, float c, float d)
        {
            float a = -c;
            t /= d;
            // The pre-decrement changes t before the remaining factors are read, so this is
            // -c*((t-1)^4 - 1) + b.
            return a * (--t * t * t * t - 1) + b;
        }

        private void SetVolume(string name, float volume)
        {
            volume = Mathf.Clamp01(volume);
            // Names not in the list are ignored silently, so nothing reaches the mixer.
            var audioVolume = AudioVolumes.Find(v => v.Name == name);

            if(audioVolume == null) return;

            audioVolume.Volume = volume;
            SetVolumeInMixer(audioVolume.Name, audioVolume.Volume);
        }


        protected void SetMasterVolume(float volume)
        {
            masterVolumes = volume;
            // Not clamped, unlike per-type volumes.
            AudioListener.volume = volume;
        }

        public float GetMasterVolume()
        {
            return masterVolumes;
        }

        public float GetVolume(SoundType soundType)
        {
            var audioVolume = AudioVolumes.Find(a => a.Name == soundType.ToString());
            // A missing entry reports full volume.
            if(audioVolume == null) return 1;
            return audioVolume.Volume;
        }

        public void SetVolume(SoundType soundType, float volume)
        {
            SetVolume(soundType.ToString(), volume);
        }
        
        public void PlayMusic(string id, float volume)
        {
            var audioSettings = GetAudioSettings(id, SoundType.Music);
            if (audioSettings.Count == 0) return;
            // The integer Random.Range excludes its upper bound, so with 3 settings the index is
            // 0, 1 or 2.
            var playThis = Mathf.RoundToInt(Random.Range(0, audioSettings.Count));
            PlayMusic(audioSettings[playThis].AudioClip, volume);
        }
        public void PlayMusic(string id)
        {
            var audioSettings = GetAudioSettings(id, SoundType.Music);
            if (audioSettings.Count == 0) return;
            var playThis = Mathf.RoundToInt(Random.Range(0, audioSettings.Count));
            PlayMusic(audioSettings[playThis]);
        }
        public void PlayMusic(SoundIdSettings audioSettings)
        {
            PlayMusic(audioSettings.AudioClip, audioSettings.volume);
        }

        public void PlayMusic(AudioClip clip, float volume = 1)
        {
            var src = GetAudioSources(SoundType.Music);
            // Asking for the clip that is already playing leaves it running instead of restarting
            // it.
            if(src.clip == clip && src.isPlaying) return;
            src.volume = volume;
            src.clip = clip;
            src.loop = true;
            src.Play();
        }

        public void StopMusic()
        {
            var src = GetAudioSources(SoundType.Music);
            src.Stop();
        }

        public void StopAllSounds(bool ignoreMusic = false)
        {
            // Covers every active AudioSource in the scene, not only the ones this manager
            // created.
            var audios = Object.FindObjectsOfType<AudioSource>();
            var music = GetAudioSources(SoundType.Music);
            foreach (var a in audios)
            {
                // When ignoreMusic is true, only the music source is skipped.
                if(a == music && ignoreMusic != false) continue;
                a.Stop();
            }
        }
        
        public void PlayRandomOneShot(AudioClip[] audioClip, float volume = 1, SoundType soundType = SoundType.FX)
        {
            // Index lies in 0..Length-1; an empty array has no valid index.
            var playThis = Mathf.RoundToInt(Random.Range(0, audioClip.Length));
            PlayOneShot(audioClip[playThis], volume, soundType);
        }

        public void PlayOneShot(string id, SoundType soundType = SoundType.FX)
        {
            var audioSettings = GetAudioSettings(id, soundType);
            if (audioSettings.Count == 0) return;
            var playThis = Mathf.RoundToInt(Random.Range(0, audioSettings.Count));
            PlayOneShot(audioSettings[playThis], soundType);
        }

        public void PlayOneShot(SoundIdSettings audioSettings, SoundType soundType = SoundType.FX)
        {
            if (audioSettings == null || AudioSources == null) return;
            var audioSource = GetAudioSources(soundType);
            audioSource.PlayOneShot(audioSettings.AudioClip, audioSettings.volume);
        }

        public void PlayOneShot(SoundClipSettings soundClipSettings, SoundType soundType)
        {
            if (soundClipSettings == null || AudioSources == null) return;
            var audioSource = GetAudioSources(soundType);
            audioSource.PlayOneShot(soundClipSettings.AudioClip, soundClipSettings.volume);
        }

        /// <summary>
        /// Every PlayOneShot overload layers the clip on the type's shared source, so overlapping
        /// effects do not cut each other off.
        /// </summary>
        public void PlayOneShot(AudioClip audioClip, float volume = 1, SoundType soundType = SoundType.FX)
        {
            if (audioClip == null || AudioSources == null) return;
            var audioSource = GetAudioSources(soundType);
            if (audioSource != null)
            {
                audioSource.PlayOneShot(audioClip, volume);
            }
        }

        public List<SoundIdSettings> GetAudioSettings(string id, SoundType soundType = SoundType.FX)
        {
            return AudioInfo.GetAudioSettings(id, soundType);
        }

        public AudioSource GetAudioSources(SoundType soundType)
        {
            AudioSource source = null;

            // Unity's overloaded == treats a destroyed source as null, so a stale entry is rebuilt
            // and stored in place.
            if (AudioSources.ContainsKey(soundType))
            {
                source = AudioSources[soundType];
                if (source == null)
                {
                    source = CreateAudioAudioSource(soundType.ToString());
                    AudioSources[soundType] = source;
                }

                return source;
            }

            source = CreateAudioAudioSource(soundType.ToString());

            AudioSources.Add(soundType, source);

            return source;
        }

        /// <summary>
        /// Removes the separate root GameObjects made by CreateAudioAudioSource along with the
        /// manager.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if(AudioSources == null) return;
            foreach (var audioSource in AudioSources)
            {
                if (audioSource.Value != null)
                {
                    Destroy(audioSource.Value.gameObject);
                }
            }
        }

        public virtual void Save()
        {
            PlayerPrefs.SetFloat("MasterVolumes", masterVolumes);

            // An empty list is not written, so any previously saved list stays in PlayerPrefs.
            if(AudioVolumes.Count > 0)
            {
                PlayerPrefs.SetString("AudioVolumes", AudioVolumes.XmlSerializeToString());
            }
            PlayerPrefs.Save();
        }

        public virtual void Load()
        {
            masterVolumes = PlayerPrefs.GetFloat("MasterVolumes", 1);
            SetMasterVolume(masterVolumes);

            // Falls back to one entry per SoundType when nothing usable is stored.
            AudioVolumes = PlayerPrefs.GetString("AudioVolumes", string.Empty).XmlDeserializeFromString<List<AudioVolume>>() ?? CreateDefaultAudioVolumes();

            if(AudioVolumes.Count == 0) AudioVolumes = CreateDefaultAudioVolumes();
            foreach (var audioVolume in AudioVolumes)
            {
                // Reapplies each saved level so the mixer matches the restored list.
                SetVolumeInMixer(audioVolume.Name, audioVolume.Volume);
            }
        }

        protected virtual List<AudioVolume> CreateDefaultAudioVolumes()
        {
            List<AudioVolume> audioVolumes = new List<AudioVolume>();
            // One entry per enum name, each at the default volume of 1.
            var soundTypeValues = Enum.GetNames(typeof(SoundType));
            for (int i = 0; i < soundTypeValues.Length; i++)
            {
                AudioVolume audioVolume = new AudioVolume();
                audioVolume.Name = soundTypeValues[i];
                audioVolumes.Add(audioVolume);
            }

            return audioVolumes;
        }
    }
}
