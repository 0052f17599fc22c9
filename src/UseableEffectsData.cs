using UnityEngine;

[CreateAssetMenu(fileName = "Useable Effects Data", menuName = "Game/Useable Effects Data", order = 1)]
public class UseableEffectsData : ScriptableObject
{
    [Header("SFX")]
    public GameObject audioSourcePrefab;
    #region SFX

    [Header("Audio")]
    public AudioClip interactAudioClip; // generic sfx can be placed here
    private AudioSource audioSource;

    public void Initialize(Transform transform)
    {
        // Like the grab effects asset, each object initializes its own copy with its own source.
        audioSource = Instantiate(audioSourcePrefab, transform).GetComponent<AudioSource>();
    }

    public void PlaySFX() { PlaySFX(interactAudioClip); }
    public void PlaySFX(AudioClip clip)
    {
        // Changing the clip on the source cuts off any sound that is playing.
        audioSource.clip = clip;
        audioSource.Play();
    }
    #endregion
}
