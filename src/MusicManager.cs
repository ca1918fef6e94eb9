using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps clips by tag and plays them, looping, on this object's AudioSource.
/// </summary>
public class MusicManager : MonoBehaviour
{
    private List<ManagedAudioClip> mClips = new List<ManagedAudioClip>();
    private AudioSource mAudioSource;

    public float volume
    {
        get { return mAudioSource.volume; }
        set { mAudioSource.volume = value; }
    }

    public void Init()
    {
        mAudioSource = GetComponent<AudioSource>();
        if (mAudioSource == null)
        {
            mAudioSource = gameObject.AddComponent<AudioSource>();
        }
        mAudioSource.loop = true;
    }

    public void AddAudioClip(AudioClip clip, string audioTag)
    {
        mClips.Add(new ManagedAudioClip(clip, audioTag, 0));
    }

    /// <summary>
    /// Plays the index-th clip of that tag; null where there is none.
    /// </summary>
    public AudioClip Play(string audioTag, int index)
    {
        List<ManagedAudioClip> tagged = new List<ManagedAudioClip>();
        foreach (ManagedAudioClip c in mClips)
        {
            if (c.audioTag == audioTag)
            {
                tagged.Add(c);
            }
        }
        if (index < 0 || index >= tagged.Count)
        {
            return null;
        }
        mAudioSource.clip = tagged[index].audioClip;
        mAudioSource.Play();
        return mAudioSource.clip;
    }

    public void Stop()
    {
        mAudioSource.Stop();
    }
}
