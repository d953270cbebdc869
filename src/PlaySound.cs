/*
 * Play plays Clip once as an FX sound at volume 1 through the shared AudioManager; without a clip
 * it does nothing.
 */
using WelbeVel.Audio;  
using WelbeVel.Common;
using UnityEngine;

    /// <summary>
    /// PlaySound script to play sounds.
    /// </summary> 
    public class PlaySound : MonoBehaviour
    {
        public AudioClip Clip;

        public void Play()
        {
            if (Clip != null)
            {
                Singleton<AudioManager>.Instance.PlayOneShot(Clip, 1f, SoundType.FX);
            }
        }
    }
