/*
 * Item asset: the prefab to spawn, a value counted as likes, and a weight checked against bag
 * capacity.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Item Data", menuName = "Game/Item", order = 1)]
public class ItemData : ScriptableObject
{
	[Header("General")]
	public GameObject prefab;
	public string id;
	public int value;
	public int weight;
}
