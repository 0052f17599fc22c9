/*
 * Hands the assigned clip, if set, to the music bus at start.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour
{
	public AudioClip ost;

	void Start()
	{
		if (ost != null)
			AudioManager.Instance.Play(AudioSourceType.Music, ost, 1f,Vector3.zero);
	}
}
