/*
 * Runs the collection scene: Start spawns the current day's item layout as pickable objects and
 * advances TrashManager's day, bag weight is tracked against maxWeight, and HATA loads when the
 * phase-end event fires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class ItemPlacement
{
	public Vector3 position;
	public ItemData item;
}

[System.Serializable]
public class DayData
{
	public List<ItemPlacement> items = new List<ItemPlacement>();
}

[DefaultExecutionOrder(0)]
public class BasaManager : MonoBehaviour
{
    public static BasaManager Instance;

    public List<DayData> items = new List<DayData>();

    public int maxWeight = 40;
    public int currentWeight;

	[SerializeField]
	protected UseableEffectsData effectsData;

	private void Awake()
	{
		if (Instance == null)
		{
            Instance = this;
			PlayerStats.EndPhaseEvent.AddListener(EndCollectionPhase);
		}
		else
		{
			Destroy(gameObject);
		}

		currentWeight = 0;
	}

	private void OnDestroy()
	{
		PlayerStats.EndPhaseEvent.RemoveListener(EndCollectionPhase);
	}

	private void Start()
	{
		int currentDay = TrashManager.Instance.currentDay;

		// With no layout for this day nothing spawns and currentDay is not advanced.
		if (items.Count <= currentDay)
		{
			return;
		}

		foreach (var itemData in items[currentDay].items)
		{
			var go = Instantiate(itemData.item.prefab, itemData.position, itemData.item.prefab.gameObject.transform.rotation);

			var acquire = go.AddComponent<AcquireItem>();
			acquire.props = itemData.item;
			acquire.SetEffectsData(effectsData);
		}

		// Example: currentDay 0 spawns items[0] and leaves currentDay at 1 for the next visit.
		TrashManager.Instance.currentDay++;
	}

	public bool CanTake(int weight)
    {
		// Example: maxWeight 40 and currentWeight 35: weight 5 fits (40), weight 6 does not.
		return currentWeight + weight <= maxWeight;
	}

	public void AddWeight(int weight)
	{
		currentWeight += weight;
		// Listeners receive the remaining capacity, not the load.
		WeightBar.OnWeightChange.Invoke(maxWeight - currentWeight);
	}

	public void EndCollectionPhase()
    {
		SceneManager.LoadScene("HATA");
	}
}
