/*
 * Links sliders to per-type volumes in the AudioManager singleton: enabling loads each stored
 * volume and attaches a handler, each change writes the volume and may preview a clip, and
 * disabling saves.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Common;

namespace WelbeVel.Audio.UI
{
	public class AudioSettingsUI : MonoBehaviour
	{
		public AudioSettingsUI.AudioSlider[] AudioSliders;

		protected virtual void OnDisable()
		{
			Singleton<AudioManager>.Instance.Save();
		}

		protected virtual void OnEnable()
		{
			for (int i = 0; i < this.AudioSliders.Length; i++)
			{
				AudioSettingsUI.AudioSlider audioSlider = this.AudioSliders[i];
				// Unassigned sliders are skipped.
				if (!(audioSlider.Slider == null))
				{
					audioSlider.Slider.value = Singleton<AudioManager>.Instance.GetVolume(audioSlider.SoundType);
					// Copied per iteration so each listener keeps its own slider index.
					int tempIndex = i;
					// The listener from an earlier enable goes first, so each change runs the handler once.
					audioSlider.Slider.onValueChanged.RemoveAllListeners();
					audioSlider.Slider.onValueChanged.AddListener(delegate(float v)
					{
						this.OnValueChanged(i, tempIndex);
					});
				}
			}
		}

		/// <summary>
		/// Takes the volume from the slider's current value; index picks the entry.
		/// </summary>
		protected virtual void OnValueChanged(float value, int index)
		{
			AudioSettingsUI.AudioSlider audioSlider = this.AudioSliders[index];
			Singleton<AudioManager>.Instance.SetVolume(audioSlider.SoundType, audioSlider.Slider.value);
			// Previews only once AudioClipDelay seconds have passed: with 0.1 and a last preview
			// at 5.0, a change at 5.05 stays silent and one at 5.11 plays.
			if (audioSlider.AudioClip != null && audioSlider.time + audioSlider.AudioClipDelay < Time.time)
			{
				Singleton<AudioManager>.Instance.PlayOneShot(audioSlider.AudioClip, 1f, audioSlider.SoundType);
				audioSlider.time = Time.time;
			}
		}

		[Serializable]
		public class AudioSlider
		{
			public SoundType SoundType;

			public Slider Slider;

			public AudioClip AudioClip;

			public float AudioClipDelay = 0.1f;

			[HideInInspector]
			public float time;
		}
	}
}
