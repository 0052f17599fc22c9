/*
 * Spins the object a set number of turns around one local axis over a fixed time as a coroutine.
 * Each run starts from the rotation captured in Start and ends exactly at the target angle.
 */
using System.Collections;
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public Axis axis = Axis.Y;
    public float time = 5f; // Время на полный оборот
    public float cycleCount = 1f; // Количество полных оборотов

    private bool isRotating = false;
    private Quaternion startRotation;

    void Start()
    {
        // Captured once, so a second run repeats the same turn from the same starting pose rather
        // than from where the last run ended.
        startRotation = transform.localRotation;
    }

    public void StartRotation()
    {
        if (!isRotating)
        {
            StartCoroutine(RotateCoroutine());
        }
    }

    IEnumerator RotateCoroutine()
    {
        isRotating = true;
        float elapsedTime = 0f;
        float totalRotation = 360f * cycleCount; // Общий угол поворота
        Vector3 rotationAxis = GetAxisVector();

        while (elapsedTime < time)
        {
            // With time 5 and cycleCount 1, at 2.5 seconds progress is 0.5 and the angle is 180
            // degrees.
            float progress = elapsedTime / time;
            float angle = totalRotation * progress;
            transform.localRotation = startRotation * Quaternion.AngleAxis(angle, rotationAxis);

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Snaps to the exact final angle, and a time of 0 or less jumps straight here. With
        // cycleCount 1.5 the object ends turned 180 degrees from its start.
        transform.localRotation = startRotation * Quaternion.AngleAxis(totalRotation, rotationAxis);
        isRotating = false;
    }

    private Vector3 GetAxisVector()
    {
        switch (axis)
        {
            case Axis.X:
                return Vector3.right;
            case Axis.Y:
                return Vector3.up;
            case Axis.Z:
                return Vector3.forward;
            default:
                return Vector3.up;
        }
    }

    public void StopRotation()
    {
        // Stopping leaves the object at whatever angle it had reached.
        StopAllCoroutines();
        isRotating = false;
    }
}
