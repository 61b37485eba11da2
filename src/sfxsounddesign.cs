/*
 * Plays named sounds. Awake gives each configured Sound its own AudioSource and copies over its
 * clip, volume and pitch. Play starts the first sound whose name matches exactly, case included.
 */
using System;
using UnityEngine;

[Serializable]
public class Sound
{
    public string name;

    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume;

    [Range(.1f, 3f)]
    public float pitch;

    /// <summary>
    /// Filled in Awake rather than set in the inspector.
    /// </summary>
    [HideInInspector]
    public AudioSource source;
}

public class sfxsounddesign : MonoBehaviour
{
    public Sound[] sounds;

    void Awake()
    {
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
        }
    }

    public void Play (string name)
    { 
        Array.Find(sounds, sound => sound.name == name).source.Play();
    }

    void Update()
    {

    }
}
