/*
 * Plays UI sounds for a Button along one of two paths chosen by isSelectable. Selectable buttons
 * sound on EventSystem selection and through Button.onClick, while the others sound on pointer
 * enter and pointer click. The paired guards make exactly one handler active for each sound. Clips
 * come from game data in Start unless the override flag is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Button))]
public class GameButton : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler, ISelectHandler
{
    [Header("General")]
    [SerializeField] private bool isSelectable = false;

    [Header("Audio")]
    [SerializeField] private bool overrideSound;
    [SerializeField] private AudioClip clickOverrideSound;
    [SerializeField] private AudioClip highlightOverrideSound;

    private AudioClip click;
    private AudioClip highlight;
    private Button button;
    private GameData gameData;

    private void Awake()
    {
        button = GetComponent<Button>();

        if (isSelectable)
        {
            // The listener is added only for selectable buttons, since only those use OnClick.
            button.onClick.AddListener(OnClick);
        }
    }

    private void Start()
    {
        gameData = GameManager.GetGameData();

        // With the override on, each null override clip makes that sound silent instead of falling
        // back to the game data clip.
        click = overrideSound ? clickOverrideSound : gameData.clickAudioClip;
        highlight = overrideSound ? highlightOverrideSound : gameData.highlitedAudioClip;
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (!isSelectable)
        {
            return;
        }

        PlayAudio(highlight);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (isSelectable)
        {
            return;
        }

        PlayAudio(highlight);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (isSelectable)
        {
            return;
        }

        PlayAudio(click);
    }

    public void OnClick()
    {
        if (!isSelectable)
        {
            return;
        }

        PlayAudio(click);
    }

    private void PlayAudio(AudioClip clip)
    {
        // Clips stay null until Start has run, and a non-interactable button plays nothing.
        if (button.interactable && clip != null)
        {
            AudioManager.Instance.Play(AudioSourceType.UI, clip, 1f);
        }
    }
}
