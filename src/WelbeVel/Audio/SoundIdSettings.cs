/*
 * Clip settings plus a string id that GetAudioSettings matches exactly.
 */
using System;
using UnityEngine;

namespace WelbeVel.Audio
{
	[Serializable]
	public class SoundIdSettings : SoundClipSettings
	{
		public string id;
	}
}
