/*
 * Registers itself in Start and owns the looping laser sound Gman starts and stops, plus the clip
 * Block plays on placement.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource laserAudio;
    public AudioSource buildingPlacedAudio;

    void Start()
    {
        Singleton.Instance.soundManager = this;
    }

    public void StartLaserSound()
    {
        laserAudio.loop = true;
        laserAudio.Play();
    }

    public void StopLaserSound()
    {
        laserAudio.Stop();
    }
}
