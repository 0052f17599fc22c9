/*
 * Makes a rigidbody grabbable: Grab and Drop hand the body to the sibling GrabPhysics and raise
 * OnGrab or OnDrop, and collisions spawn particles and sounds from this object's own copy of the
 * effects asset. Start must run before any of these, since it fetches the components and
 * initializes that copy.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;

[DisallowMultipleComponent]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(GrabPhysics))]
public class GrabbableObject : MonoBehaviour, IGrabbable
{
    [Header("General")]
    [SerializeField] protected bool canUse = true;
    [SerializeField] protected bool isHidden = false;

    [Header("UI")]
    [SerializeField] private string message = "";

    [Header("Effects")]
    [SerializeField] private bool useSFX = false;
    [SerializeField] private bool useVFX = true;
    [SerializeField] private GrabbableEffectsData effectsData;

    [Space] public UnityEvent OnGrab = new UnityEvent();
    [Space] public UnityEvent OnDrop = new UnityEvent();

    private Rigidbody rigidbody;
    private GrabPhysics grabPhysics;

    private void Start()
    {
        rigidbody = GetComponent<Rigidbody>();
        grabPhysics = GetComponent<GrabPhysics>();

        // Takes its own copy of the shared effects asset, so the audio source it initializes under
        // this object plays this object's sounds.
        effectsData = Instantiate(effectsData);
        effectsData.Initialize(transform);
    }

    public void Grab(Player player)
    {
        // Only grabbing checks canUse; Drop still runs after canUse turns false.
        if (!canUse) return;

        grabPhysics.Grab(rigidbody);
        OnGrab.Invoke();
    }

    public void Drop(Player player, DropPowerMode mode)
    {
        // The throw direction comes from the forward axis of the player camera's look transform.
        Transform t = player.Camera.GetMouseLook();
        grabPhysics.Drop(t, mode, rigidbody);
        OnDrop.Invoke();
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Both effects use this body's own speed, not the relative speed of the collision.
        if (useVFX) effectsData.SpawnContactParticle(collision, rigidbody.velocity.magnitude);
        if (useSFX) effectsData.PlayContactSFX(rigidbody.velocity.magnitude);
    }

    public Rigidbody GetBody() { return rigidbody; }

    public bool CanUse() { return canUse; }
    public string GetMessage()
    {
        // An empty message falls back to the shared grab text from the game data.
        if (message.Length == 0) return GameManager.GetGameData().grabMessage;
        return message;
    }
    public bool IsHidden() { return isHidden; }

    public void SetEffectsData(GrabbableEffectsData effectsData)
    {
        // Set before Start, this asset is the one Start copies and initializes.
        this.effectsData = effectsData;
    }
}
