/*
 * Asset of player tuning values for camera, speed, size, jump and gravity, plus footstep data and
 * the input asset used to name key bindings.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[CreateAssetMenu(fileName = "Player Data", menuName = "Game/Player/Player Data", order = 1)]
public class PlayerData : ScriptableObject
{
    [Header("Camera")]
    public float sensitivity = 2f;
    public float verticalLimit = 80f;

    [Header("Speed")]
    public float walkSpeed = 5f;
    public float runSpeed = 8f;
    public float crouchSpeed = 2f;

    [Header("Height")]
    public float normalHeight = 2f;
    public float crouchHeight = 1.4f;

    [Header("Radius")]
    public float normalRadius = .5f;
    public float crouchRadius = .5f;

    [Header("Jump")]
    public float jumpHeight = 1f;
    /// <summary>
    /// Its sign cancels the negative gravity: jumpHeight 1 gives 1 × -9.81 × -1 = 9.81, whose
    /// square root, about 3.13, becomes the jump speed.
    /// </summary>
    public float gravityJumpMultiplier = -1f;

    [Header("Gravity")]
    public float gravity = -9.81f;

    public float GetSensetivity()
    {
        // A saved sensitivity preference takes priority over the asset value.
        if (PlayerPrefs.HasKey("sensitivity"))
            return PlayerPrefs.GetFloat("sensitivity", 80f);

        return sensitivity;
    }

    public FootStepsData stepsData;

    public InputActionAsset inputAsset;
    public string GetActionKeyText(string actionMapName, string actionName)
    {
        // Both the map and the action must exist in inputAsset.
        var action = inputAsset.FindActionMap(actionMapName).FindAction(actionName);
        return action.GetBindingDisplayString();
    }
}
