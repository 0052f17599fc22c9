/*
 * An AcquireItem that can only be taken after the last day succeeded, and that removes itself once
 * it has been taken.
 */
using UnityEngine;

public class ExKalBur : AcquireItem
{
    protected override void Start()
    {
        base.Start();

        // The acquired flag lives on TrashManager, so a later Start of this item destroys it right
        // away.
        if (TrashManager.Instance.hasAcquiredExKalBul)
        {
            Destroy(gameObject);
        }
    }

    protected override void Update()
    {
        // Usability and the message are re-checked every frame, so the item unlocks as soon as the
        // last day counts as a success.
        if (!TrashManager.Instance.isLastDaySuccess())
        {
            canUse = false;
            message = "Только достойный сможет вытащить меч из камня";
            return;
        }

        message = "Прими наш дар, о Величайший!";
        canUse = true;
    }

    public override void OnUse(Player player)
    {
        base.OnUse(player);
        TrashManager.Instance.hasAcquiredExKalBul = true;
    }
}
