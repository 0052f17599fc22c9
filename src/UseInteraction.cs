/*
 * Uses the IUseable under the look ray when the interact button was pressed, showing its formatted
 * prompt while it is in view.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class UseInteraction : UseBehaviour
{
    private bool input;

    private const string actionMapName = "Movement";
    private const string actionName = "Interact";

    // -------------- Input -------------- //
    public void OnInteraction(InputAction.CallbackContext context)
    {
        if (context.started) input = true;
    }

    // -------------- Raycast UseableBehaviour -------------- //
    protected override void OnRaycastHit(RaycastHit hit)
    {
        // The lookup is on the hit collider itself, so the IUseable must sit on the same object as
        // the collider.
        if (hit.collider.TryGetComponent<IUseable>(out IUseable useable))
        {
            string message = GetFormattedMessage(useable.GetMessage(), useable.CanUse(), actionMapName, actionName);

            if (!useable.IsHidden())
                useableHUD.Show(message);

            if (input)
            {
                // Clearing the flag before Use makes one press trigger a single use; IsHidden only
                // hides the prompt, not the use.
                input = false;
                useable.Use(player);
            }
        }
        else
        {
            useableHUD.Hide();
        }
    }

    protected override void OnRaycastMiss()
    {
        input = false;
        useableHUD.Hide();
    }
}
