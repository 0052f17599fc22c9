/*
 * Shows or hides a text label for the interaction prompt along with the base HUD, and
 * Show(message) also writes the text.
 */
using TMPro;
using UnityEngine;

public class UseInteractionHUD : UseHUDBehaviour
{
    public TMP_Text text;

    public override void Hide()
    {
        base.Hide();
        text.gameObject.SetActive(false);
    }

    public override void Show()
    {
        base.Show();
        text.gameObject.SetActive(true);
    }
    public override void Show(string message)
    {
        base.Show(message);
        text.gameObject.SetActive(true);
        text.text = message;
    }
}
