/*
 * Shows or hides a text label for the grab prompt along with the base HUD calls, and Show(message)
 * also writes the label's text.
 */
using TMPro;
using UnityEngine.UI;

public class UseGrabHUD : UseHUDBehaviour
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
