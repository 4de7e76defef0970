/*
 * Holds audio clips in a singleton dictionary keyed by name, each wrapped with an integer ID and
 * its name; looking up a missing name returns null instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class _AudioClip
{
    public int audioClip_ID;
    public string audioClip_Name;
    public AudioClip audioClip_audioClip;

    public _AudioClip(int id, string name, AudioClip audioClip)
    {
        this.audioClip_ID = id;
        this.audioClip_Name = name;
        this.audioClip_audioClip = audioClip;
    }
}

/// <summary>
/// T is not used in the class body; it only gives each closed type its own name.
/// </summary>
public class AudioClips_Cool<T> : SingleFramework<AudioClips_Cool<T>>
{
    public Dictionary<string, _AudioClip> dicAudioClips = new Dictionary<string, _AudioClip>();
    public _AudioClip GetAudioClipByName(string IndexName)
    {
        if (dicAudioClips.ContainsKey(IndexName))
        {
            return dicAudioClips[IndexName];
        }
        else
        {
            return null;
        }

    }
}
