// Stand-in for the asset store's SoundManager: one volume, and effects that are printed while the
// volume is above 0.
using UnityEngine;

public static class SoundManager
{
    static float _volume = 1;

    public static void SetVolume(float volume)
    {
        _volume = volume;
        Debug.Log("SoundManager volume " + volume);
    }

    public static void PlaySFX(AudioClip clip)
    {
        if (_volume > 0) Debug.Log("Sound: " + clip.name);
    }
}
