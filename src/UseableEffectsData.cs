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
        // Like the grab effects asset, the audio source lives on the asset, so the last object
        // initialized owns it.
        audioSource = Instantiate(audioSourcePrefab, transform).GetComponent<AudioSource>();
    }

    public void PlaySFX() { PlaySFX(interactAudioClip); }
    public void PlaySFX(AudioClip clip)
    {
        // Changing the clip on the shared source cuts off any sound that is playing.
        audioSource.clip = clip;
        audioSource.Play();
    }
    #endregion
}
