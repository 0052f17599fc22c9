/*
 * Base HUD whose Show and Hide do nothing; Start hides it, so subclass overrides begin hidden.
 */
using UnityEngine;

public class UseHUDBehaviour : MonoBehaviour, IUseableHUD
{
    private void Start()
    {
        Hide();
    }
    public virtual void Hide()
    {
    }

    public virtual void Show()
    {
    }

    public virtual void Show(string message)
    {
    }
}
