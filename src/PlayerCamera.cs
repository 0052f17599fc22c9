/*
 * First-person mouse look: OnLook stores the latest input, and LateUpdate turns it into body yaw
 * and clamped head pitch, scaled by a sensitivity read once from PlayerData in Start.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent(typeof(Player))]
public class PlayerCamera : MonoBehaviour
{
    [SerializeField]
    private Transform headTransform;
    [SerializeField]
    private Transform bodyTransform;

    private PlayerData data;

    private Vector2 lookInput;

    private float xRotation;
    private float sensetivity;

    private void Start()
    {
        data = GetComponent<Player>().GetPlayerData();
        sensetivity = data.GetSensetivity();
    }

    private void LateUpdate()
    {
        Look();
    }

    private void Look()
    {
        float mouseX = lookInput.x * sensetivity * Time.deltaTime;
        float mouseY = lookInput.y * sensetivity * Time.deltaTime;

        bodyTransform.Rotate(Vector3.up * mouseX);

        // Subtracting makes upward input tilt the head up; for example, verticalLimit 80 keeps
        // pitch within -80 to 80 degrees.
        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -data.verticalLimit, data.verticalLimit);
        headTransform.localRotation = Quaternion.Euler(xRotation, 0, 0);
    }

    public void OnLook(InputAction.CallbackContext context)
    {
        lookInput = context.ReadValue<Vector2>();
    }

    public Transform GetMouseLook()
    {
        return headTransform;
    }
}
