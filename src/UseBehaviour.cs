/*
 * Base for the player's look-based use components: each Update casts a ray forward from the
 * camera's look transform and calls OnRaycastHit or OnRaycastMiss, which subclasses override.
 * Start caches that transform and the HUD first, so subclasses overriding Start must call the base
 * version.
 */
using UnityEngine;

public class UseBehaviour : MonoBehaviour
{
    [Header("Player")]
    public Player player;

    [Header("General")]
    public LayerMask layerMask;
    public float rayDistance = 3;
    /// <summary>
    /// Collide lets the ray stop on trigger colliders as well.
    /// </summary>
    public QueryTriggerInteraction triggerInteraction = QueryTriggerInteraction.Collide;

    [Header("UI")]
    public UseHUDBehaviour ui;
    public IUseableHUD useableHUD;

    private Transform lookOrigin;
    private Vector3 originPosition;
    private Vector3 direction;

    public virtual void Start()
    {
        useableHUD = ui.GetComponent<IUseableHUD>();
        lookOrigin = player.Camera.GetMouseLook();
    }

    void Update()
    {
        originPosition = lookOrigin.position;
        direction = lookOrigin.TransformDirection(Vector3.forward);

        if (Physics.Raycast(originPosition, direction, out RaycastHit hit, rayDistance, layerMask, triggerInteraction))
        {
            OnRaycastHit(hit);
        }
        else
            OnRaycastMiss();
    }

    protected virtual void OnRaycastHit(RaycastHit hit) { }
    protected virtual void OnRaycastMiss() { }

    public Transform GetLookOrigin() { return lookOrigin; }

    public string GetFormattedMessage(string message, bool canUse, string actionMapName, string actionName)
    {
        string bindingName = player.GetPlayerData().GetActionKeyText(actionMapName, actionName);
        string keyColor = GameManager.GetGameData().GetKeyColor(canUse);

        // Builds rich text such as <color=#FFFFFF>[E]</color> Open, with the key color picked from
        // the game data by canUse.
        return "<color=#" + keyColor + ">[" + bindingName + "]</color> " + message;
    }
}
