/*
 * Runs the decoration scene: Start places each collected item in a slot as a grabbable object; the
 * end-phase input records the day's likes and, after the heart animation completes, enables the
 * bed; the phase-end event then picks the next scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[DefaultExecutionOrder(0)]
public class HataManager : MonoBehaviour
{
	public static HataManager Instance;

	public List<GameObject> itemSlots;

	[SerializeField]
	protected GrabbableEffectsData effectsData;

	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;

			EndPhaseInput.EndPhaseInputEvent.AddListener(RecordResult);
			PlayerStats.EndPhaseEvent.AddListener(EndDecorationPhase);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private void OnDestroy()
	{
		EndPhaseInput.EndPhaseInputEvent.RemoveListener(RecordResult);
		PlayerStats.EndPhaseEvent.RemoveListener(EndDecorationPhase);
		HeartStat.CompleteAnimationEvent.RemoveListener(SetBedEnabled);
	}

	public static bool BedEnabled = false;
	private void Start()
	{
		var inventory = TrashManager.Instance.currentInventory;

		// itemSlots needs at least as many entries as the inventory, or itemSlots[i] throws.
		for (int i = 0; i < inventory.Count; i++)
		{
			var itemData = inventory[i];
			var itemSlot = itemSlots[i];

			var go = Instantiate(itemData.prefab, itemSlot.transform.position, Quaternion.identity);

			var grabbable = go.AddComponent<GrabbableObject>();
			grabbable.SetEffectsData(effectsData);
		}
	}

	public void RecordResult()
	{
		// Likes are the sum of item values; for example, values 100 and 150 give 250, which meets
		// the default quota of 200.
		int likes = TrashManager.Instance.currentInventory.Sum(x => x.value);

		TrashManager.Instance.CalculateDayResult(likes);

		// TrashManager.likes already includes today's likes here, since CalculateDayResult ran
		// first.
		HeartStat.StartAnimationEvent.Invoke(TrashManager.Instance.likes, likes);
		HeartStat.CompleteAnimationEvent.AddListener(SetBedEnabled);

		// Clearing after the sum keeps these items from counting again on later days.
		TrashManager.Instance.currentInventory.Clear();
	}

	private void SetBedEnabled()
    {
		BedEnabled = true;
    }

	public static void FinishGame()
	{
		if (Instance)
		{
			Destroy(Instance);
			Instance = null;
		}
	}

	public void EndDecorationPhase()
    {
		BedEnabled = false;

		if (TrashManager.Instance.currentDay >= 3)
		{
			if (TrashManager.Instance.likes < 600)
			{
				SceneManager.LoadScene("HATA_Bad");
			}
			else
			{
				SceneManager.LoadScene("HATA_Good");
			}
			return;
		}

		SceneManager.LoadScene("POMOYKA");
	}
}
