/*
 * On start, plays the assigned clip as music through the shared AudioManager; nothing without a
 * clip.
 */
using UnityEngine;  
using WelbeVel.Common;
using WelbeVel.Audio;

public class MusicSetter : MonoBehaviour
{
    public AudioClip clip;
     
    void Start()
    {
        if (clip != null)
        {
            Singleton<AudioManager>.Instance.PlayMusic(clip, 1f);
        }

    }
}
