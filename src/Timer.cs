using UnityEngine;

/// <summary>
/// Scene singleton that counts the collection phase down and ends it at zero, as pressing R does.
/// </summary>
public class Timer : MonoBehaviour
{
    public static Timer Instance;

    public float duration = 90f;
    public bool isRunning;

    private float timeLeft;

    private void Awake()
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

    public void StartTimer(float seconds)
    {
        timeLeft = seconds;
        isRunning = true;
    }

    private void Update()
    {
        if (!isRunning)
        {
            return;
        }

        timeLeft = Mathf.Max(timeLeft - Time.deltaTime, 0f);
        TimerBar.OnTimerChange.Invoke(timeLeft);

        if (timeLeft == 0f)
        {
            isRunning = false;
            PlayerStats.EndPhaseAnimationEvent.Invoke();
        }
    }
}
