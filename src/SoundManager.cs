/*
 * Unity component that plays game sounds through four AudioSources and sets their volumes from
 * saved PlayerPrefs values. Start applies the saved volumes once, and UpdateChanges can be called
 * again after they change. Music has its own volume, while the effects, injury and power-up
 * sources share the effects volume.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{

    [SerializeField]
    private AudioSource effectsSource;
    [SerializeField]
    private AudioSource musicSource;
    [SerializeField]
    private AudioSource injurieSource;
    [SerializeField]
    private AudioSource powerupSource;

    [SerializeField]
    private List<AudioClip> sounds = new List<AudioClip>();

    // Use this for initialization
    void Start()
    {
        UpdateChanges();
    }

    public void UpdateChanges()
    {

        // The saved float is used only when the flag string is exactly "true". A missing key reads
        // as an empty string, so the source falls back to full volume 1.
        if (PlayerPrefs.GetString("SliderVolumeMusicSet") == "true")
        {
            musicSource.volume = PlayerPrefs.GetFloat("SliderVolumeMusic");
        }
        else
        {
            musicSource.volume = 1f;
        }

        if (PlayerPrefs.GetString("SliderVolumeEffectsSet") == "true")
        {
            effectsSource.volume = PlayerPrefs.GetFloat("SliderVolumeEffects");
            injurieSource.volume = PlayerPrefs.GetFloat("SliderVolumeEffects");
            powerupSource.volume = PlayerPrefs.GetFloat("SliderVolumeEffects");
        }
        else
        {
            effectsSource.volume = 1f;
            injurieSource.volume = 1f;
            powerupSource.volume = 1f;
        }

    }

    public void ApplySound(int id)
    {
        // Clips can overlap on the effects source, and id must be a valid index into sounds.
        effectsSource.PlayOneShot(sounds[id]);
    }

    public void ApplySoudInjurie()
    {
        injurieSource.Play();
    }

    public void ApplySoundPowerUp()
    {
        powerupSource.Play();
    }
}
