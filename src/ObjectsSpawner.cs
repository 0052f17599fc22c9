/*
 * Spawns random prefabs at a spawn point, either without end or for a fixed count, as one
 * coroutine at a time. Each spawn waits first and then instantiates. The isSpawning flag both
 * blocks a second start and ends the loops. Subscribers to OnSpawnObject receive each new
 * instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ObjectsSpawner : MonoBehaviour
{
    public float delay = 5;

    public Transform spawnPoint;

    [Space]
    public List<GameObject> objectsToSpawn = new List<GameObject>();

    public bool autoStart;

    private Coroutine spawnerCoroutine;
    private bool isSpawning;

    public event Action<GameObject> OnSpawnObject;

    void Start()
    {
        if (autoStart)
        {
            StartSpawning();
        }
    }

    public void StartSpawning()
    {
        if (isSpawning)
        {
            return;
        }

        isSpawning = true;
        // The delay is passed by value, so a running coroutine does not see later changes to the
        // field.
        spawnerCoroutine = StartCoroutine(Spawner(delay));
    }

    public void StartSpawning(int count)
    {
        if (isSpawning)
        {
            return;
        }

        isSpawning = true;
        spawnerCoroutine = StartCoroutine(Spawner(delay, count));
    }

    public void StopSpawning()
    {
        if (!isSpawning)
        {
            return;
        }

        if (spawnerCoroutine != null)
        {
            StopCoroutine(spawnerCoroutine);
        }

        isSpawning = false;
    }

    /// <summary>
    /// Restarting is what makes a new delay take effect; the restart uses the endless form.
    /// </summary>
    public void SetDelay(float newDelay)
    {
        delay = newDelay;
        if (isSpawning)
        {
            StopSpawning();
            StartSpawning();
        }
    }

    /// <summary>
    /// Корутина спавна с заданной задержкой.
    /// </summary>
    private IEnumerator Spawner(float delay)
    {
        while (isSpawning)
        {
            // With delay 5, the first object appears after 5 seconds, not at once.
            yield return new WaitForSeconds(delay);
            SpawnObject();
        }
    }

    /// <summary>
    /// Корутина спавна с заданной задержкой и количеством.
    /// </summary>
    private IEnumerator Spawner(float spawnDelay, int totalCount)
    {
        // With count 3 and delay 5, spawns happen at 5, 10 and 15 seconds. After that, the flag
        // clears so StartSpawning can run again.
        for (int i = 0; i < totalCount && isSpawning; i++)
        {
            yield return new WaitForSeconds(spawnDelay);
            SpawnObject();
        }

        isSpawning = false;
    }

    /// <summary>
    /// Спавнит случайный объект из списка.
    /// </summary>
    private void SpawnObject()
    {
        // The integer overload excludes the upper bound, so every list index can be picked.
        int randomIndex = UnityEngine.Random.Range(0, objectsToSpawn.Count);
        GameObject prefab = objectsToSpawn[randomIndex];

        if (prefab == null)
        {
            Debug.LogWarning("Object to spawn is null!");
            return;
        }

        GameObject instance = Instantiate(prefab, spawnPoint.position, spawnPoint.rotation);

        OnSpawnObject?.Invoke(instance);
    }

    private void OnDestroy()
    {
        StopSpawning();
    }

    /// <summary>
    /// Проверяет, идет ли сейчас спавн.
    /// </summary>
    public bool IsSpawning()
    {
        return isSpawning;
    }
}
