/*
 * Holds an audio clip together with its tag, a compression flag and a priority.
 */
using UnityEngine;

public class ManagedAudioClip : Component
{
    public AudioClip audioClip;
    public string audioTag;
    public bool compressed = true;
    public float priority;

    public ManagedAudioClip()
    {
    }
    public ManagedAudioClip(AudioClip c, string t, int p)
    {
        audioClip = c;
        audioTag = t;
        // A priority of zero or below becomes 1, e.g. p = -3 gives 1.
        priority = p > 0 ? p : 1;
    }
}
