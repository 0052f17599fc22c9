/*
 * Hides its GameObject when it starts, then turns this component off.
 */
using UnityEngine;

public class DisableOnStart : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(false);
        enabled = false;
    }
}
