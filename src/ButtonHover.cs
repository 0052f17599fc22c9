/*
 * Tints the text of a button child while the pointer is over it, and restores the color it had at
 * Start when the pointer leaves. The text and the Button component are looked up once in Start.
 * Without a Button the tint always applies; with one, it applies only while the button is
 * interactable.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private Color normalColor = Color.white;
    [SerializeField]
    private Color hoverColor = new Color(1f, 1f, 1f, 0.5f);

    private TMP_Text buttonText;
    private Button button;
    private Color originalColor;


    void Start()
    {
        buttonText = GetComponentInChildren<TMP_Text>();
        button = GetComponent<Button>();

        if (buttonText != null)
        {
            originalColor = buttonText.color;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (buttonText != null)
        {
            if (button == null || button.interactable)
            {
                buttonText.color = hoverColor;
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (buttonText != null)
        {
            if (button == null || button.interactable)
            {
                buttonText.color = originalColor;
            }
        }
    }


    /// <summary>
    /// On first activation OnEnable runs before Start, so buttonText is still null and nothing
    /// happens; on later re-enables it puts back the color captured in Start.
    /// </summary>
    void OnEnable()
    {

        if (buttonText != null)
        {
            buttonText.color = originalColor;
        }
    }
}
