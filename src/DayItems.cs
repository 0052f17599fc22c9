/*
 * Serializable wrapper that lets each day's group of objects be edited in the Inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DayItems
{
    public List<GameObject> objects;
}
