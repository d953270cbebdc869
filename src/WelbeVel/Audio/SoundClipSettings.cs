/*
 * Serializable clip reference with a volume the inspector limits to 0–1, defaulting to full.
 */
using System;
using UnityEngine;

namespace WelbeVel.Audio
{
	[Serializable]
	public class SoundClipSettings
	{
		public AudioClip AudioClip;

		[Range(0f, 1f)]
		public float volume = 1f;
	}
}
