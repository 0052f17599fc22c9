/*
 * Shakes this object's local position with Perlin noise for a set time, then puts it back. Awake
 * keeps the first instance in the static Instance and destroys the game object of any later one.
 * StartShake records the rest position and resets the timer, and Update moves the object each
 * frame until the timer passes duration, when StopShake restores that position.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake Instance;

    public float duration = 2f;
    public float intensity = 0.1f;
    public float frequency = 25f;

    private Vector3 originalPosition;
    private bool isShaking = false;
    private float timer = 0f;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (isShaking)
        {
            timer += Time.deltaTime;

            if (timer < duration)
            {
                // Noise of roughly 0 to 1 is mapped to -1 to 1, and x and y sample different noise
                // axes so they move apart; with intensity 0.1 each offset stays near ±0.1 units
                // and z is untouched.
                float xOffset = Mathf.PerlinNoise(Time.time * frequency, 0f) * 2 - 1;
                float yOffset = Mathf.PerlinNoise(0f, Time.time * frequency) * 2 - 1;

                Vector3 shakeOffset = new Vector3(xOffset, yOffset, 0) * intensity;
                transform.localPosition = originalPosition + shakeOffset;
            }
            else
            {
                StopShake();
            }
        }
    }

    public void StartShake()
    {
        // Restarting mid-shake keeps the rest position captured when the shake began.
        if (!isShaking)
        {
            originalPosition = transform.localPosition;
        }
        isShaking = true;
        timer = 0f;
    }

    public void StopShake()
    {
        isShaking = false;
        transform.localPosition = originalPosition;
    }

    /// <summary>
    /// The new duration stays on the component, so later argument-free StartShake calls use it too.
    /// </summary>
    public void StartShake(float duration)
    {
        this.duration = duration;
        StartShake();
    }
}
