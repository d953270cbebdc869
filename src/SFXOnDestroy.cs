/*
 * When this object is destroyed, plays clip once as an FX sound via AudioManager.
 */
using UnityEngine;
using WelbeVel.Common;
using WelbeVel.Audio;

public class SFXOnDestroy : MonoBehaviour
{
    public AudioClip clip;

    private void OnDestroy()
    {
        if (clip != null)
        {
            Singleton<AudioManager>.Instance.PlayOneShot(clip, 1f, SoundType.FX);
        }
    }
}
