/*
 * Runs the per-scene overlay. On start it fades the sleep screen out and shows the trash or home
 * UI, depending on the active scene name. When the end-phase animation event fires, it fades the
 * screen back in. FadeInComplete and EndPhaseEvent signal when each fade finishes. It also
 * forwards dialogue lines from OnStartDialogue to the TypingEffect on the dialogue element.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class PlayerStats : MonoBehaviour
{
    public static UnityEvent FadeInComplete = new();
    public static UnityEvent EndPhaseAnimationEvent = new();
    public static UnityEvent EndPhaseEvent = new();
    public static UnityEvent<string[]> OnStartDialogue = new();



    [Header("TrashPhase")]
    [SerializeField]
    private GameObject timerBar;
    [SerializeField]
    private GameObject weightBar;

    [Header("HomePhase")]
    [SerializeField]
    private GameObject heartIcon;

    [Header("Dialogue")]
    [SerializeField]
    private GameObject dialogueElem;


    [Header("Scenes names")]
    [SerializeField]
    private string trashSceneName;
    [SerializeField]
    private string homeSceneName;

    [Header("Sleep")]
    [SerializeField]
    private Image sleepFade;

    void Awake()
    {
        TrashUIState(false);
        HomeUIState(false);

        OnStartDialogue.AddListener(SendDialogueText);
    }

    void Start()
    {
        string sceneName = SceneManager.GetActiveScene().name;
        FadeIn();
        // If the scene matches neither name, both UIs stay hidden from Awake, but the fades still
        // run.
        if (sceneName == trashSceneName)
        {
            TrashUIState(true);

            // In the trash scene, end-phase input triggers the fade-out path. This forwarding is
            // not removed in OnDestroy but in the home scene's Start, so the same input does not
            // fade out there.
            EndPhaseInput.EndPhaseInputEvent.AddListener(EndPhaseAnimationEvent.Invoke);
        }
        else if (sceneName == homeSceneName)
        {
            HomeUIState(true);

            EndPhaseInput.EndPhaseInputEvent.RemoveListener(EndPhaseAnimationEvent.Invoke);
        }

        // Static event; OnDestroy removes this FadeOut listener when the scene unloads.
        EndPhaseAnimationEvent.AddListener(FadeOut);
    }

    private void OnDestroy()
    {
        OnStartDialogue.RemoveListener(SendDialogueText);
        EndPhaseAnimationEvent.RemoveListener(FadeOut);
    }

    private void TrashUIState(bool isShow)
    {
        timerBar.SetActive(isShow);
        weightBar.SetActive(isShow);
    }

    private void HomeUIState(bool isShow)
    {
        heartIcon.SetActive(isShow);
    }

    private void FadeIn()
    {
        sleepFade.DOFade(0f, 1f).
            OnComplete(FadeInComplete.Invoke);
    }

    private void FadeOut()
    {
        sleepFade.DOFade(1f,1f).
            OnComplete(EndPhaseEvent.Invoke);
    }

    private void SendDialogueText(string[] lines) 
    {
        // Null or empty input hides the dialogue box instead of starting an empty run.
        if (lines == null || lines.Length == 0) 
        {
            dialogueElem.SetActive(false);
            return;
        }
        dialogueElem.SetActive(true);
        dialogueElem.GetComponent<TypingEffect>().StartDialogue(lines);
    }
}
