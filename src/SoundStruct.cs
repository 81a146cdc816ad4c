/*
 * A serializable pairing of a SoundType with an AudioClip, so Unity can store both.
 */
using UnityEngine;

[System.Serializable]
public class SoundStruct
{
    public SoundType type;
    public AudioClip clip;
}
