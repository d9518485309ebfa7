/*
 * Plays a sound through MasterAudio by its SoundName member's name, via the instance set in Awake.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    void Awake()
    {
        instance = this;
    }

    public void PlaySound(SoundName soundName)
    {
        MasterAudio.PlaySound(soundName.ToString());
    }
}
