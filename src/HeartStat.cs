/*
 * Plays a like-count reward animation when StartAnimationEvent fires. The object rises, then the
 * score counts up with a floating +N label and a cash sound. Finally the object drops back, the
 * recording icon and sound stop, and CompleteAnimationEvent fires. ShowTweenHeart runs the rise
 * and chains ScoreAnimation through that tween's completion, so the count-up starts only after the
 * rise ends.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class HeartStat : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI playerScore;

    [SerializeField]
    private TextMeshProUGUI playerScorePlus;

    [SerializeField]
    private Image recIcon;

    [SerializeField]
    private AudioClip cashSound;
    [SerializeField]
    private AudioSource recSoundPlayer;


    /// <summary>
    /// Static events outlive scenes; the listener added in Awake is removed in OnDestroy, so a
    /// reload leaves no stale one.
    /// </summary>
    public static UnityEvent<int, int> StartAnimationEvent = new ();
    public static UnityEvent CompleteAnimationEvent = new ();

    /// <summary>
    /// Vertical offset in anchored units: the rise adds it and the final drop subtracts it.
    /// </summary>
    private float heartY = 250f;
    

    private Tween scoreTween;
    
    void Awake() 
    {
        StartAnimationEvent.AddListener(ShowTweenHeart);
    }

    private void OnDestroy()
    {
        StartAnimationEvent.RemoveListener(ShowTweenHeart);
    }

    private void RecIconState(bool isEnable) 
    {
        recIcon.gameObject.SetActive(isEnable);
    }

    public void ShowTweenHeart(int globalLikes,int currentLikes)
    {
        // The score first shows the total before this round. For example, 120 global and 20
        // current likes show 100; ScoreAnimation later counts 100 up to 120 and labels the
        // difference +20.
        int from = globalLikes - currentLikes;
        playerScore.text = from.ToString();

        RecIconState(true);
        recSoundPlayer.Play();

        gameObject.GetComponent<RectTransform>().DOAnchorPosY(
            gameObject.GetComponent<RectTransform>().anchoredPosition.y + heartY, 0.7f
            ).OnComplete(() => ScoreAnimation(globalLikes,from)
        );
    }

    private void ScoreAnimation(int globalLikes, int from) {
        playerScorePlus.gameObject.SetActive(true);

        playerScorePlus.text = "+" + (globalLikes - from).ToString();

        RectTransform scorePlusTransform = playerScorePlus.GetComponent<RectTransform>();
        RectTransform scoreTransform = playerScore.GetComponent<RectTransform>();

        // The +N label starts at the score's x and at y -100, then rises over 2 s to 100 above the
        // score. It fades out between 0.5 s and 1 s, in parallel with the count-up.
        scorePlusTransform.anchoredPosition = new Vector2(
            scoreTransform.anchoredPosition.x,
            -100f
        );

        playerScorePlus.alpha = 1;

        Sequence animationSequence = DOTween.Sequence();

        // Анимация +N currently likes
        animationSequence.Join(
            scorePlusTransform.DOAnchorPosY(scoreTransform.anchoredPosition.y + 100, 2f).SetEase(Ease.OutQuad)
        );

        animationSequence.Join(
             playerScorePlus.DOFade(0, 0.5f).SetDelay(0.5f)
        );

        animationSequence.Join(
            DOVirtual.Int(from, globalLikes, 2f, (value) =>
            {
                playerScore.text = value.ToString();
            }).SetEase(Ease.OutQuad)
        );

        AudioManager.Instance.Play(AudioSourceType.UI, cashSound, 1f, Vector3.zero);

        animationSequence.OnComplete(() =>
         {
            // disable +N score
            playerScorePlus.gameObject.SetActive(false);
            playerScorePlus.alpha = 1f;

            gameObject.GetComponent<RectTransform>().DOAnchorPosY(
                gameObject.GetComponent<RectTransform>().anchoredPosition.y - heartY, 1f
            );
            
            // disable rec sound player
            recSoundPlayer.Stop();
            RecIconState(false);
            CompleteAnimationEvent.Invoke();
        });

        // A sequence from an earlier call is killed before the new one is stored, so two count-ups
        // never write the score text at the same time.
        scoreTween?.Kill();
        scoreTween = animationSequence;
    }
}
