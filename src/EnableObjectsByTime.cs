/*
 * Deactivates every listed object at Start, then after startDelay turns them back on one at a time
 * in list order, waiting delay seconds after each.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class EnableObjectsByTime : MonoBehaviour
{
    public List<GameObject> gameObjects = new List<GameObject>();
    public float startDelay = 1f;
    public float delay = 1f;

    void Start()
    {
        foreach (GameObject obj in gameObjects)
        {
            if (obj != null)
            {
                obj.SetActive(false);
            }
        }

        StartCoroutine(EnableWithDelay());
    }

    IEnumerator EnableWithDelay()
    {
        yield return new WaitForSeconds(startDelay);
        foreach (GameObject obj in gameObjects)
        {
            if (obj != null)
            {
                obj.SetActive(true);
                // Null entries are skipped with no wait; with both delays at 1 and three objects,
                // they appear at 1, 2 and 3 seconds.
                yield return new WaitForSeconds(delay);
            }
        }
    }
}
