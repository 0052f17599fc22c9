/*
 * Turns an input action into one shared static event that any listener can subscribe to without a
 * reference to this object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

public class EndPhaseInput : MonoBehaviour
{
    public static UnityEvent EndPhaseInputEvent = new UnityEvent();

    private bool ending = false;

    public void OnEndPhase(InputAction.CallbackContext context)
    {
        // The ending flag is never cleared, so each instance raises the event at most once.
        if (context.started && !ending)
        {
            ending = true;
            EndPhaseInputEvent.Invoke();
        }
    }
}
