/*
 * Drives AudioManager and the components that make it play through xUnit facts. Each test starts a
 * manager with NewManager on an AudioMixer built from group paths and parameter names, runs frames
 * through Host, and then checks three things: which AudioSource each SoundType lands on, which
 * one-shots that source recorded, and how volumes reach the mixer, PlayerPrefs and AudioListener.
 * Mixed reads back the mixer value exposed under a sound type's name.
 */
using System;
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using WelbeVel.Audio;
using WelbeVel.Audio.UI;
using WelbeVel.Common;
using Xunit;

public class AudioTests : GameTest
{
    /// <summary>
    /// These are the names in declaration order, so the last test's sequence check expects
    /// AudioVolumes in the order of the SoundType enum.
    /// </summary>
    private static readonly string[] Names = Enum.GetNames(typeof(SoundType));

    private static AudioManager NewManager(AudioMixer mixer)
    {
        var go = new GameObject("Audio");
        // The object is activated only after MasterMixer is set, so the manager already has the
        // mixer when Unity runs the Awake and OnEnable it defers for a component added to an
        // inactive object.
        go.SetActive(false);
        var manager = go.AddComponent<AudioManager>();
        manager.MasterMixer = mixer;
        go.SetActive(true);
        Host.Frame();
        return manager;
    }

    /// <summary>
    /// Fails the test if the mixer exposes no parameter under the sound type's name.
    /// </summary>
    private static float Mixed(AudioMixer mixer, SoundType type)
    {
        float value;
        Assert.True(mixer.GetFloat(type.ToString(), out value));
        return value;
    }

    [Fact]
    public void AudioManager_PlaysMusicAndEffectsPerSoundTypeThroughItsTriggers()
    {
        // Groups are named Master/<SoundType> and parameters use the bare names, so each sound
        // type has both a group to route to and a volume parameter.
        var mixer = new AudioMixer(Names.Select(n => "Master/" + n).ToArray(), Names);
        var manager = NewManager(mixer);
        var song = new AudioClip { name = "song" };
        var bang = new AudioClip { name = "bang" };

        // After one frame the MusicSetter is expected to put its clip on the Music source, looping
        // and routed to the Master/Music group.
        new GameObject("Music").AddComponent<MusicSetter>().clip = song;
        Host.Frame();
        var music = manager.GetAudioSources(SoundType.Music);
        Assert.Same(song, music.clip);
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal("Master/Music", music.outputAudioMixerGroup.name);

        var sound = new GameObject("Sound").AddComponent<PlaySound>();
        sound.Clip = bang;
        sound.Play();
        // Both effects are added while the holder is inactive, so SFXOnEnable fires once, at
        // SetActive(true). Destroy takes effect at the end of the following frame, which is when
        // SFXOnDestroy plays.
        var holder = new GameObject("Fx");
        holder.SetActive(false);
        holder.AddComponent<SFXOnEnable>().clip = bang;
        holder.AddComponent<SFXOnDestroy>().clip = bang;
        holder.SetActive(true);
        UnityEngine.Object.Destroy(holder);
        Host.Frame();
        var sceneAudio = new SceneAudio { AudioSettings = new[] { new SoundIdSettings { id = "wind", AudioClip = bang } } };
        manager.PlayOneShot(sceneAudio.AudioSettings[0]);
        // Four one-shots of bang reach FX: PlaySound.Play, SFXOnEnable, SFXOnDestroy and the
        // SceneAudio setting. OneShots pairs each clip (Key) with its volume (Value).
        Assert.Equal(4, manager.GetAudioSources(SoundType.FX).OneShots.Count(s => s.Key == bang));

        var buttonSound = ScriptableObject.CreateInstance<ButtonSound>();
        buttonSound.OnClick = new SoundClipSettings { AudioClip = bang, volume = 0.5f };
        // The button's SoundType sends the click to the UI source, which holds one one-shot with
        // the 0.5 volume from its settings.
        manager.PlayOneShot(buttonSound.OnClick, buttonSound.SoundType);
        Assert.Equal(0.5f, manager.GetAudioSources(SoundType.UI).OneShots.Single().Value);

        // PlayMusic restarts the same source that StopMusic halted and applies the given volume.
        manager.StopMusic();
        Assert.False(music.isPlaying);
        manager.PlayMusic(song, 0.5f);
        Assert.True(music.isPlaying);
        Assert.Equal(0.5f, music.volume);
    }

    [Fact]
    public void AudioManager_PlaysWithoutAMixerOrAGroupNamedLikeTheSoundType()
    {
        // Without a mixer, the one-shot still lands on the FX source.
        var manager = NewManager(null);
        var bang = new AudioClip { name = "bang" };
        manager.PlayOneShot(bang);
        Assert.Single(manager.GetAudioSources(SoundType.FX).OneShots);

        // This mixer has no Master/UI group, so the UI source is left with no output group, yet it
        // still plays.
        manager.MasterMixer = new AudioMixer(new[] { "Master/FX" }, Names);
        manager.PlayOneShot(bang, 1, SoundType.UI);
        Assert.Null(manager.GetAudioSources(SoundType.UI).outputAudioMixerGroup);
        Assert.Single(manager.GetAudioSources(SoundType.UI).OneShots);
    }

    [Fact]
    public void AudioManager_SetsSavesAndLoadsVolumes()
    {
        // Here both the groups and the parameters carry the bare names.
        var mixer = new AudioMixer(Names, Names);
        var manager = NewManager(mixer);
        // Before any change, the volume is 1 and the mixer reads 0.
        Assert.Equal(1f, manager.GetVolume(SoundType.Music));
        Assert.Equal(0f, Mixed(mixer, SoundType.Music));

        // The mixer is expected to get -5 for a volume of 0.5, while 2 is clamped to 1.
        manager.SetVolume(SoundType.Music, 0.5f);
        manager.SetVolume(SoundType.FX, 2f);
        Assert.Equal(-5f, Mixed(mixer, SoundType.Music), 3);
        Assert.Equal(1f, manager.GetVolume(SoundType.FX));
        // Save writes the per-type volumes under AudioVolumes and the value 1 under MasterVolumes.
        manager.Save();
        Assert.Contains("Music", PlayerPrefs.GetString("AudioVolumes", ""));
        Assert.Equal(1f, PlayerPrefs.GetFloat("MasterVolumes", 0f));

        // Load replaces the 0 just set with the saved 0.5 and pushes it back to the mixer.
        manager.SetVolume(SoundType.Music, 0f);
        manager.Load();
        Assert.Equal(0.5f, manager.GetVolume(SoundType.Music));
        Assert.Equal(-5f, Mixed(mixer, SoundType.Music), 3);

        // Unreadable AudioVolumes text must not stop Load. MasterVolumes still reaches
        // AudioListener.volume, and AudioVolumes keeps one entry per SoundType.
        PlayerPrefs.SetFloat("MasterVolumes", 0.25f);
        PlayerPrefs.SetString("AudioVolumes", "not xml");
        manager.Load();
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.Equal(Names, manager.AudioVolumes.Select(v => v.Name));
    }

    [Fact]
    public void AudioSettingsUI_SlidersSetThePreviewAndSaveTheVolumes()
    {
        var mixer = new AudioMixer(Names, Names);
        var manager = NewManager(mixer);
        manager.SetVolume(SoundType.Music, 0.5f);
        var beep = new AudioClip { name = "beep" };

        // The settings object stays inactive until AudioSliders is assigned; on activation the
        // slider shows the manager's Music volume of 0.5.
        var go = new GameObject("AudioSettings");
        go.SetActive(false);
        var slider = new GameObject("MusicSlider").AddComponent<Slider>();
        var ui = go.AddComponent<AudioSettingsUI>();
        ui.AudioSliders = new[] { new AudioSettingsUI.AudioSlider { SoundType = SoundType.Music, Slider = slider, AudioClip = beep } };
        go.SetActive(true);
        Assert.Equal(0.5f, slider.value);

        // Each move goes through Slider's value setter, which fires onValueChanged when the
        // clamped value changes. The UI then sets the Music volume and plays its preview clip on
        // the Music source.
        Host.Frames(10);
        slider.value = 0.2f;
        Assert.Equal(0.2f, manager.GetVolume(SoundType.Music));
        Assert.Single(manager.GetAudioSources(SoundType.Music).OneShots);
        // No frame runs between the two moves, and the second one adds no further preview.
        slider.value = 0.3f;
        Assert.Single(manager.GetAudioSources(SoundType.Music).OneShots);

        // Deactivating the UI saves the volumes as XML that holds the last value, 0.3.
        go.SetActive(false);
        Assert.Contains("<Volume>0.3</Volume>", PlayerPrefs.GetString("AudioVolumes", ""));
    }
}
