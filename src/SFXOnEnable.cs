/*
 * Each time this component is enabled, plays clip once as an FX sound via AudioManager.
 */
using UnityEngine;
using WelbeVel.Common;
using WelbeVel.Audio;

public class SFXOnEnable : MonoBehaviour
{
    public AudioClip clip;

    private void OnEnable()
    {
        if (clip != null)
        {
            Singleton<AudioManager>.Instance.PlayOneShot(clip, 1f, SoundType.FX);
        }
    }
}
