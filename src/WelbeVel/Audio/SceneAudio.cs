/*
 * Pairs a scene name with id-tagged clip settings for that scene.
 */
using UnityEngine;

namespace WelbeVel.Audio
{
	public class SceneAudio
	{
		public string SceneName;

		public SoundIdSettings[] AudioSettings;
	}
}
