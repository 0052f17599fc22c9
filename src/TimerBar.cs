/*
 * Mirrors the timer on a slider through OnTimerChange. The first time the value falls below a
 * quarter of the maximum, it blinks the fill color and plays a clock sound once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class TimerBar : ProgressBar
{
    public static UnityEvent<float> OnTimerChange = new();

    [Header("ANIME")]
    [SerializeField]
    private Image fillImage;
    [SerializeField]
    private Color blinkColor = Color.red;
    [SerializeField]
    private float blinkDuration;
    [SerializeField]
    private int blinkCount = 3;
    [SerializeField]
    private AudioClip clockSound;

    private bool isBlicked;

    private float criticalVal;

    public void Awake()
    {
        OnTimerChange.AddListener(ChangeValue);
    }

    private void OnDestroy()
    {
        OnTimerChange.RemoveListener(ChangeValue);
    }

    protected override void ChangeValue(float val)
    {
        gameObject.GetComponent<Slider>().value = val;

        // Zero means the threshold is not computed yet; with maxValue 60 it becomes 15.
        if (criticalVal == 0)
        {
            criticalVal = gameObject.GetComponent<Slider>().maxValue / 4f;
        }

        // isBlicked is never reset, so the warning happens at most once per instance.
        if ( gameObject.GetComponent<Slider>().value < criticalVal && !isBlicked)
        {
            isBlicked = true;
            StartBlinking();
        }
    }

    private void StartBlinking()
    {
        Color originalColor = fillImage.color;

        Sequence blinkSequence = DOTween.Sequence();

        AudioManager.Instance.Play(AudioSourceType.UI, clockSound, 1f, Vector3.zero);
        // Each cycle lasts blinkDuration, half fading to blinkColor and half fading back; three
        // cycles of 0.4 s take 1.2 s.
        for (int i = 0; i < blinkCount; i++)
        {
            blinkSequence.Append(fillImage.DOColor(blinkColor, blinkDuration / 2));
            blinkSequence.Append(fillImage.DOColor(originalColor, blinkDuration / 2));
        }
        blinkSequence.
            OnComplete(() =>
            {
                fillImage.color = originalColor;
            }
        );
    }
}
