/*
 * Bed usable while HataManager.BedEnabled is true; using it starts the end-of-phase animation.
 */
using UnityEngine;

[DefaultExecutionOrder(0)]
public class GoToBed : UseableBehaviour
{
	private void Update()
	{
		canUse = HataManager.BedEnabled;
	}

	public override void OnUse(Player player)
	{
		PlayerStats.EndPhaseAnimationEvent.Invoke();
	}
}
