/*
 * Holds the player's data asset and references to its movement, camera and two use components, and
 * lets other code turn those use components off.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [SerializeField] private PlayerData playerData;

    [SerializeField] private PlayerMovement movement;
    [SerializeField] private PlayerCamera camera;

    [Space]
    [SerializeField] private UseInteraction useInteraction;
    [SerializeField] private UseGrab useGrab;

    public PlayerMovement Movement
    {
        get { return movement; }
    }
    public PlayerCamera Camera
    {
        get { return camera; }
    }

    /// <summary>
    /// A disabled component gets no Update, so its raycasts and prompt updates stop.
    /// </summary>
    public void DisableAllUseables()
    {
        useGrab.enabled = false;
        useInteraction.enabled = false;
    }
    public void DisableGrab()
    {
        useGrab.enabled = false;
    }
    public void DisableInteractions()
    {
        useInteraction.enabled = false;
    }
    public PlayerData GetPlayerData()
    { return playerData; }

}
