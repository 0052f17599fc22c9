/*
 * Raises OnInteraction and plays the default sound on each use, optionally stopping after
 * maxInteractions uses.
 */
using UnityEngine;
using UnityEngine.Events;

public class InteractableObject : UseableBehaviour
{
    [Space] public UnityEvent OnInteraction;

    [Header("Limited interactions")]
    [SerializeField] private bool limitedInteractions = false;
    [SerializeField] private int maxInteractions = 1;
    [Space] public UnityEvent OnReachedMaxInteractions;

    private int interactions = 0;

    public override void OnUse(Player player)
    {
        if (limitedInteractions && interactions >= maxInteractions) return;
        if (limitedInteractions)
            interactions++;

        OnInteraction.Invoke();

        // With limits on and maxInteractions 2, the second use raises OnInteraction, then turns
        // off use, hides the prompt and raises OnReachedMaxInteractions; with limits off the
        // counter stays 0, so this never runs while maxInteractions is above 0.
        if (interactions == maxInteractions)
        {
            canUse = false;
            isHidden = true;
            OnReachedMaxInteractions.Invoke();
        }

        PlaySFX();
    }

    public override string GetMessage()
    {
        if (message.Length == 0) return GameManager.GetGameData().interactMessage;
        return message;
    }
}
