/*
 * Moves a CharacterController from stored input: the input callbacks only record state, and each
 * Update makes one horizontal move at the chosen speed and then one vertical move from accumulated
 * gravity. Start reads the tuning asset from the sibling Player, so it must run before the first
 * Update.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(Player))]
public class PlayerMovement : MonoBehaviour
{
    private PlayerData data;
    private CharacterController controller;
    private Vector3 velocity;

    private Vector2 moveInput;
    private bool runInput;
    private bool crouchInput;

    private void Start()
    {
        data = GetComponent<Player>().GetPlayerData();
        controller = GetComponent<CharacterController>();
    }

    private void Update()
    {
        Movement();
        Gravity();
    }

    // -------------- Inputs -------------- //

    public void OnMove(InputAction.CallbackContext context)
    {
        moveInput = context.ReadValue<Vector2>();
    }

    public void OnRun(InputAction.CallbackContext context)
    {
        // True from the started phase until canceled, so run stays on while the button is held.
        runInput = !context.canceled;
    }

    public void OnCrouch(InputAction.CallbackContext context)
    {
        crouchInput = !context.canceled;
    }

    public void OnJump(InputAction.CallbackContext context)
    {
        if (!IsGrounded()) return;

        // With the default data this gives an upward speed of about 3.13 units per second.
        velocity.y = Mathf.Sqrt(data.jumpHeight * data.gravity * data.gravityJumpMultiplier);
    }

    // -------------- Movements -------------- //

    private void Movement()
    {
        Vector3 move = transform.right * moveInput.x + transform.forward * moveInput.y;
        // Normalizing keeps diagonals from being faster and makes any nonzero stick tilt move at
        // full speed.
        move.Normalize();

        controller.Move(CalculateSpeed() * Time.deltaTime * move);
    }

    private void Gravity()
    {
        // A grounded fall starts afresh, so stepping off a ledge does not carry the time spent
        // standing; a jump's upward speed is kept.
        if (IsGrounded() && velocity.y < 0) velocity.y = 0;
        // At 60 frames per second the default gravity adds about -0.16 units per second each
        // frame.
        velocity.y += data.gravity * Time.deltaTime;
        controller.Move(velocity * Time.deltaTime);
    }

    // -------------- Calculators -------------- //

    public bool IsGrounded()
    {
        // This reports contact during the last Move, which in each Update is the vertical one from
        // Gravity.
        return controller.isGrounded;
    }

    public Vector3 GetVelocity()
    {
        return controller.velocity;
    }

    private float CalculateSpeed()
    {
        // Run wins when run and crouch are both held.
        if (runInput) return data.runSpeed;
        if (crouchInput) return data.crouchSpeed;
        return data.walkSpeed;
    }
}
