/*
 * Varies a Light's intensity around the value captured when each run starts.
 */
using UnityEngine;

public class FlickeringLight : FlickeringBehaviour
{
    public Light targetLight; 

    protected override void SetOriginal()
    {
        originalIntensity = targetLight.intensity;
    }

    protected override void RestoreOriginal()
    {
        targetLight.intensity = originalIntensity;
    }

    protected override void Flick()
    {
        float speed = Random.Range(minSpeed, maxSpeed);
        // PingPong keeps t between 0 and 1, so with an original of 2 and factors from 0.2 to 1 the
        // intensity stays between 0.4 and 2.
        float t = Mathf.PingPong(Time.time * speed, 1);
        float intensityFactor = Mathf.Lerp(minIntensity, maxIntensity, t);
        targetLight.intensity = originalIntensity * intensityFactor;
    }
}
