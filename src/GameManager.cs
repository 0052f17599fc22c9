/*
 * Scene bootstrap: hides and locks the cursor, spawns the player prefab at the spawn point, and
 * exposes the GameData asset through the static Instance.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    [SerializeField]
    private GameObject playerPrefab;

    [SerializeField]
    private GameData gameData;
    [SerializeField]
    private Transform spawn;

	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			Destroy(gameObject);
		}

		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
	}

	private void Start()
	{
		Instantiate(playerPrefab, spawn.position, spawn.localRotation);
	}

	public static GameData GetGameData()
	{
		// Throws if called before any GameManager's Awake has set Instance.
		return Instance.gameData;
	}
}
