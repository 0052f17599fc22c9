/*
 * Asset holding shared UI colours, prompt texts and UI sound clips, reachable through
 * GameManager.GetGameData.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Game Data", menuName = "Game/Game Data", order = 1)]
public class GameData : ScriptableObject
{
	[Header("UI")]
	public Color goodUseColor = Color.green;
	public Color badUseColor = Color.red;

	public string GetKeyColor(bool canUse)
	{
		// Returns hex without a leading '#'; for example, the default green gives 00FF00.
		return ColorUtility.ToHtmlStringRGB(canUse ? goodUseColor : badUseColor);
	}

	[Header("UI Messages")]
	public string interactMessage = "Взаимодействие";
	public string grabMessage = "Захватить";
	[Space]
	public string openMessage = "Открыть";
	public string closeMessage = "Закрыть";

	[Header("UI SFX")]
	public AudioClip clickAudioClip;
	public AudioClip highlitedAudioClip;
	public AudioClip notInteractableAudioClip;
}
