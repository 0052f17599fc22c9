/*
 * Shows leftover trash for days that were not successful, using TrashManager's per-day results.
 */
using System.Collections.Generic;
using UnityEngine;

public class HataTrashVisualizer : MonoBehaviour
{
    public List<DayItems> trashObjects = new();

    void Start()
    {
        int index = 0;

        foreach (var day in TrashManager.Instance.isDaySuccess)
        {
            if (index >= trashObjects.Count)
            {
                break;
            }

            // The index moves only on failed days, so the first failed day shows group 0 and the
            // second shows group 1, whichever days they were. It stops when the groups run out.
            if (!day)
            {
                foreach (var item in trashObjects[index].objects)
                {
                    item.SetActive(true);
                }

                index++;
            }
        }
    }

    void Update()
    {
    }
}
