/*
 * Runs a timed or endless flicker as a coroutine and leaves the visual work to three hooks that
 * subclasses override. Each run first captures the original state, then calls Flick once per
 * frame, and finally restores that state. A run can end when its time is up, through
 * StopFlickering, or when the object is disabled or destroyed.
 */
using System.Collections;
using UnityEngine;

public class FlickeringBehaviour : MonoBehaviour
{
    [Header("Time")]
    [Min(0)] public float duration = 1f;
    public bool autoStart = true;

    [Header("Flickering")]
    public float minSpeed = 1f;
    public float maxSpeed = 5f;
    public float minIntensity = 0.2f; 
    public float maxIntensity = 1f;

    /// <summary>
    /// Guards against overlapping runs and doubles as the stop signal checked by both loops.
    /// </summary>
    protected bool isFlickering;
    protected float originalIntensity;

    protected virtual void Start()
    {
        if (autoStart)
        {
            StartFlickering();
        }
    }

    public void StartFlickering(float customDuration = 0)
    {
        if (isFlickering)
        {
            return;
        }

        isFlickering = true;
        // A custom duration of 0 or below falls back to the field; if the field is also 0, the run
        // is endless.
        float flickeringDuration = customDuration > 0 ? customDuration : this.duration;
        StartCoroutine(Flickering(flickeringDuration));
    }

    /// <summary>
    /// A run cut short restores the original values, as a run that ends by itself does.
    /// </summary>
    public void StopFlickering()
    {
        // Restoring only while a run is active keeps a stop on an idle object from writing stale
        // values.
        if (isFlickering)
        {
            RestoreOriginal();
        }

        isFlickering = false;
        StopAllCoroutines();
    }

    IEnumerator Flickering(float duration)
    {
        // The original is captured again on every run, so changes made between runs become the new
        // baseline.
        SetOriginal();

        if (duration <= 0)
        {
            while (isFlickering)
            {
                Flick();
                yield return null;
            }
        }
        else
        {
            float totalTimer = 0;

            while (totalTimer < duration && isFlickering)
            {
                // The timer is checked before adding this frame's time, so the last Flick can run
                // slightly past duration.
                totalTimer += Time.deltaTime;
                Flick();
                yield return null;
            }
        }

        RestoreOriginal();
        isFlickering = false;
    }

    protected virtual void SetOriginal() { }
    protected virtual void RestoreOriginal() { }
    protected virtual void Flick() { }

    private void OnDestroy()
    {
        StopFlickering();
    }

    private void OnDisable()
    {
        StopFlickering();
    }
}
