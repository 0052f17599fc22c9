/*
 * Lets a world item be picked up while the bag has room, then adds it to the shared inventory and
 * bag weight and hides it.
 */
using UnityEngine;

[DefaultExecutionOrder(0)]
public class AcquireItem : UseableBehaviour
{
    public ItemData props;

	protected virtual void Update()
	{
		if (props)
		{
			message = "Вес " + props.weight.ToString() + "кг";
			canUse = BasaManager.Instance.CanTake(props.weight);
			if (!canUse)
			{
				message += " (недостаточно места)";
				return;
			}
		}
		else
		{
			canUse = false;
		}
	}

	public override void OnUse(Player player)
	{
		TrashManager.Instance.AddItem(props);
		BasaManager.Instance.AddWeight(props.weight);
		// Deactivated, not destroyed, so the spawned object stays in the scene.
		gameObject.SetActive(false);
	}
}
