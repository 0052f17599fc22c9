/*
 * Base for objects the player can use: Use checks canUse and then calls the overridable OnUse, and
 * PlaySFX plays through a per-instance copy of the effects asset made in Start. Subclasses may
 * override Awake, Start, OnUse and GetMessage.
 */
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(Collider))]
public class UseableBehaviour : MonoBehaviour, IUseable
{
    [Header("General")]
    [SerializeField] protected bool canUse = true;
    [SerializeField] protected bool isHidden = false;

    [Header("UI")]
    [SerializeField] protected string message = "";

    [Header("Effects")]
    [SerializeField] protected bool useSFX = true;
    [SerializeField] protected UseableEffectsData effectsData;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
        // Throws if effectsData is not assigned; each instance takes its own copy of the asset, so
        // its sounds play from its own audio source.
        effectsData = Instantiate(effectsData);
        effectsData.Initialize(transform);
    }

    public void Use(Player player)
    {
        if (!canUse) return;

        OnUse(player);
    }

    public virtual void OnUse(Player player)
    {
    }

    public virtual string GetMessage() { return message; }

    public bool CanUse() { return canUse; }
    public bool IsHidden() { return isHidden; }

    public void PlaySFX(AudioClip clip = null)
    {
        if (!useSFX) return;

        // Without a clip the asset's default interact clip plays.
        if (clip == null) effectsData.PlaySFX();
        else effectsData.PlaySFX(clip);
    }

    /// <summary>
    /// GetMessage here returns it as is; overrides may use shared text when it is empty.
    /// </summary>
    public void SetMessage(string message) { this.message = message;}

    public void SetEffectsData(UseableEffectsData effectsData)
    {
        // Set before Start, this asset is the one Start copies and initializes.
        this.effectsData = effectsData;
    }
}
