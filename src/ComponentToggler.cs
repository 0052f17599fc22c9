/*
 * Switches a list of Behaviour components on or off, either by inverting each one, by forcing all
 * of them to one state, or by forcing a state after a wait run as a coroutine. Null entries are
 * skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComponentToggler : MonoBehaviour
{
    public List<Behaviour> components = new List<Behaviour>();
    public float delay = 0;
    public bool startState = true;

    public void Toggle()
    {
        if (components.Count == 0)
        {
            return;
        }

        foreach (var component in components)
        {
            if (component != null)
            {
                // Each entry is inverted on its own, so a mixed set stays mixed: enabled, enabled,
                // disabled becomes disabled, disabled, enabled.
                component.enabled = !component.enabled;
            }
        }
    }

    public void Toggle(bool state)
    {
        if (components.Count == 0)
        {
            return;
        }

        foreach (var component in components)
        {
            if (component != null)
            {
                component.enabled = state;
            }
        }
    }

    public void Toggle(bool state, float delay)
    {
        StartCoroutine(ToggleAfter(state, delay));
    }

    private IEnumerator ToggleAfter(bool state, float delay)
    {
        // The wait runs on this MonoBehaviour, so it ends early if this object is destroyed.
        yield return new WaitForSeconds(delay);
        Toggle(state);
    }
}
