/*
 * Switches a rigidbody between held and free physics: Grab turns off its gravity, stops its motion
 * and uses speculative continuous collision, and Drop restores gravity and discrete collision and
 * pushes it along the origin's forward axis.
 */
using UnityEngine;

public class GrabPhysics : MonoBehaviour
{
    [Header("Power")]
    public float throwPower = 10;
    public float putPower;
    public float upwardForce = 3;

    public void Grab(Rigidbody rigidbody)
    {
        rigidbody.useGravity = false;
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
    }

    public void Drop(Transform origin, DropPowerMode mode, Rigidbody rigidbody)
    {
        rigidbody.useGravity = true;
        rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;

        Vector3 direction = origin.forward;
        Vector3 force = CalculateForce(direction, mode);
        ForceMode forceMode = CalculateForceMode(mode);
        rigidbody.AddForce(force, forceMode);
    }

    private Vector3 CalculateForce(Vector3 direction, DropPowerMode mode)
    {
        Vector3 force = direction * putPower;
        // A power drop is an impulse of throwPower forward plus upwardForce up, so forward (0,0,1)
        // with the defaults gives (0,3,10); a plain drop is a one-step force of putPower forward,
        // which adds nothing while putPower is zero.
        if (mode == DropPowerMode.Power)
            force = direction * throwPower + Vector3.up * upwardForce;

        return force;
    }

    private ForceMode CalculateForceMode(DropPowerMode mode)
    {
        ForceMode forceMode = ForceMode.Force;
        if (mode == DropPowerMode.Power)
            forceMode = ForceMode.Impulse;

        return forceMode;
    }
}
