/*
 * Forwards this collider's trigger callbacks to UnityEvents wired in the Inspector; the other
 * collider is not passed on.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Collider))]
public class OnTriggerEvents : MonoBehaviour
{
    public UnityEvent TriggerEnter;
    public UnityEvent TriggerExit;
    public UnityEvent TriggerStay;

    private void OnTriggerEnter(Collider other)
    {
        TriggerEnter.Invoke();
    }
    private void OnTriggerExit(Collider other)
    {
        TriggerExit.Invoke();
    }
    private void OnTriggerStay(Collider other)
    {
        // Stay fires on every physics step for each collider inside, so listeners may run many
        // times.
        TriggerStay.Invoke();
    }
}
