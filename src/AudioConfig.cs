/*
 * Serializable audio settings: AudioConfig keeps separate BGM and effect lists of AudioData, and
 * each entry fetches its clip from Resources by path when Clip is read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AudioConfig
{
    public List<AudioData> bgm;
    public List<AudioData> effects;
}

[Serializable]
public class AudioData
{
    public AudioData()
    {
    }

    public AudioData(string name, AudioClip clip, float volume, string path)
    {
        this.name = name;
        Clip = clip;
        this.volume = volume;
        this.path = path;
    }

    [HideInInspector]
    public string name;

    [HideInInspector]
    public AudioClip clip;

    public string path;

    public AudioClip Clip
    {
        get
        {
            // Every read reloads from Resources by path and stores the result in clip, replacing
            // whatever the setter or constructor put there.
            return clip = Resources.Load<AudioClip>(path);
        }
        set
        {
            clip = value;
        }
    }
    [Range(.1f, 1.5f)]
    public float volume = 1;

}
