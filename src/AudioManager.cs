/*
 * Single audio entry point: Play routes a clip to the UI, SFX or music source, and ChangeVolume
 * writes a mixer parameter for SFX or music. The first instance becomes Instance; later ones
 * destroy their GameObject.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource uiSource;
    public AudioSource sfxSource;
    public AudioSource musicSource;
    public AudioMixer audioMixer;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Play(AudioSourceType type, AudioClip clip, float volume = 1, Vector3 position = default)
    {
        switch (type)
        {
            case AudioSourceType.UI:
                uiSource.PlayOneShot(clip, volume);
                break;
            case AudioSourceType.SFX:
                // A position equal to Vector3.zero counts as no position, so a clip meant for the
                // world origin plays through sfxSource instead.
                if(position == default)
                    sfxSource.PlayOneShot(clip, volume);
                else
                    AudioSource.PlayClipAtPoint(clip, position, volume);
                break;
            case AudioSourceType.Music:
                // Music replaces the current clip and restarts it, unlike the one-shot sources,
                // whose clips can overlap.
                musicSource.clip = clip;
                musicSource.volume = volume;
                musicSource.Play();
                break;
            default:
                break;
        }
    }

    public void ChangeVolume(AudioSourceType type, float value)
    {
        switch (type)
        {
            case AudioSourceType.SFX:
                audioMixer.SetFloat("SFX", value);
                break;
            case AudioSourceType.Music:
                audioMixer.SetFloat("Music", value);
                break;
        }
    }
}
