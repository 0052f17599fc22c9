/*
 * Updates its slider from OnWeightChange through the base ChangeValue, and plays the pick-up sound
 * after every update via the PostChangeValue hook.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class WeightBar : ProgressBar
{
    public static UnityEvent<float> OnWeightChange = new();

    public AudioClip pickUpSound;

    public void Awake()
    {
        OnWeightChange.AddListener(ChangeValue);
    }

    private void OnDestroy()
    {
        OnWeightChange.RemoveListener(ChangeValue);
    }

    protected override void PostChangeValue()
    {
        AudioManager.Instance.Play(AudioSourceType.SFX, pickUpSound, 1f, Vector3.zero);
    }
}
