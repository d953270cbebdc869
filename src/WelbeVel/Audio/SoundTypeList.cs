/*
 * Groups id-tagged clip settings under one sound type for AudioInfo lookups.
 */
using System;

namespace WelbeVel.Audio
{
	[Serializable]
	public class SoundTypeList
	{
		public SoundType SoundType;

		public SoundIdSettings[] AudioSettings;
	}
}
