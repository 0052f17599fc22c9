/*
 * Picks up the grabbable object under the look ray and holds it through this object's Joint until
 * the player drops or throws it. Input callbacks set flags or drop at once, the raycast hooks act
 * on the flags, and Grab and Drop clear both flags so one press acts once.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent(typeof(Joint))]
public class UseGrab : UseBehaviour
{
    private bool inputGrab;
    private bool inputDrop;
    private Joint joint;
    private IGrabbable currentGrabbable;

    // Action Info
    private const string actionMapName = "Movement";
    private const string grabActionName = "Grab";

    public override void Start()
    {
        base.Start();
        joint = GetComponent<Joint>();
    }

    // -------------- Inputs -------------- //

    public void OnGrab(InputAction.CallbackContext context)
    {
        // While holding, a grab press drops at once; later phases of the same press find nothing
        // held and do nothing.
        if (context.started) inputGrab = true;
        if (inputGrab && currentGrabbable != null)
            Drop(DropPowerMode.Default);
    }

    public void OnDrop(InputAction.CallbackContext context)
    {
        if (context.started) inputDrop = true;
        if (inputDrop && currentGrabbable != null)
            Drop(DropPowerMode.Power);
    }

    // -------------- Raycast UseableBehaviour -------------- //
    protected override void OnRaycastHit(RaycastHit hit)
    {
        // hit.transform is the collider's rigidbody transform when it has one, so the IGrabbable
        // is looked up on the body.
        if (hit.transform.TryGetComponent<IGrabbable>(out IGrabbable grabbableObject))
        {
            // While holding, the prompt stays hidden and no second grab starts.
            if (currentGrabbable != null) return;
            string message = GetFormattedMessage(grabbableObject.GetMessage(), grabbableObject.CanUse(), actionMapName, grabActionName);

            // IsHidden only hides the prompt; a hidden object can still be grabbed.
            if (!grabbableObject.IsHidden())
                useableHUD.Show(message);

            if (inputGrab) Grab(grabbableObject);
        }
        else
            useableHUD.Hide();
    }

    protected override void OnRaycastMiss()
    {
        inputDrop = false;
        inputGrab = false;
        useableHUD.Hide();
    }


    private void Grab(IGrabbable grabbableObject)
    {
        if (!grabbableObject.CanUse()) return;

        currentGrabbable = grabbableObject;
        currentGrabbable.Grab(player);
        // The held body is tied to this object through the joint until Drop clears it.
        joint.connectedBody = grabbableObject.GetBody();
        useableHUD.Hide();

        inputDrop = false;
        inputGrab = false;
    }

    private void Drop(DropPowerMode mode)
    {
        currentGrabbable.Drop(player, mode);
        currentGrabbable = null;
        joint.connectedBody = null;

        inputDrop = false;
        inputGrab = false;
    }
}
