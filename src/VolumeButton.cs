/*
 * Toggles all game audio on and off through the global AudioListener, pausing it and zeroing its
 * volume when muting.
 */
using UnityEngine.Audio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class VolumeButton : MonoBehaviour
{
    public TextMeshProUGUI text;
    public bool hasVolume = true;

    public AudioMixerGroup BGMusic;
    public AudioMixerGroup Sfx;

    public Button volumeButton;

    void Start()
    {
        volumeButton.onClick.AddListener(ToggleVolume);
    }

    public void ToggleVolume()
    {
        if (hasVolume)
        {
            AudioListener.pause = true;
            AudioListener.volume = 0f;
        }
        else
        {
            AudioListener.pause = false;
            AudioListener.volume = 1f;
        }

        // The label is chosen before hasVolume flips, so muting shows volume: on and unmuting
        // shows volume: off.
        text.text = hasVolume ? "volume: on" : "volume: off";

        hasVolume = !hasVolume;
    }
}
