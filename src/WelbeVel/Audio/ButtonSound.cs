/*
 * Asset holding clip and volume settings for five button pointer events, tagged with a sound type
 * that defaults to UI.
 */
using UnityEngine;

namespace WelbeVel.Audio
{
	public class ButtonSound : ScriptableObject
	{
		public SoundType SoundType = SoundType.UI;

		public SoundClipSettings OnClick;

		public SoundClipSettings OnUp;

		public SoundClipSettings OnDown;

		public SoundClipSettings OnEnter;

		public SoundClipSettings OnExit;
	}
}
