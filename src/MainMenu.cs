/*
 * Drives the main menu: on load it frees the cursor, closes both modals and applies saved volumes.
 * Its public actions play a click, then start the game scene, quit, or toggle the about and
 * options modals. The options sliders are loaded from PlayerPrefs when that modal opens, and each
 * slider change applies and saves its value at once.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	[Header("Modals")]
	[SerializeField]
	private GameObject aboutModal;
	[SerializeField]
	private GameObject optionModal;

	[Header("Settings")]
	[SerializeField]
	private Slider musicSlider;
	[SerializeField]
	private Slider soundSlider;
	[SerializeField]
	private Slider mouseSlider;

	[Header("Sound")]
	[SerializeField]
	private AudioSource clickSound;

	void Start()
	{
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;
		AboutState(false);
		OptionState(false);

		// Both buses take the saved "music" and "sfx" values, 0 when none was saved.
		AudioManager.Instance.ChangeVolume(AudioSourceType.SFX, PlayerPrefs.GetFloat("sfx"));
		AudioManager.Instance.ChangeVolume(AudioSourceType.Music, PlayerPrefs.GetFloat("music"));
	}
	public void StartGame() 
	{
		PlayClickSound();
		SceneManager.LoadScene("POMOYKA");
	}

	public void QuiteGame() 
	{
		PlayClickSound();
		Application.Quit();
	}
	
	private void PlayClickSound()
	{
		clickSound.Play();
	}

	private void OptionState(bool isShow)
	{
		optionModal.SetActive(isShow);
		if (isShow)
		{
			// Opening the modal reloads all three sliders from saved values, so closing it does
			// not need to store anything.
			mouseSlider.value = PlayerPrefs.GetFloat("sensitivity");
			// Setting slider values can fire their change callbacks, which write the same saved
			// values back.
			soundSlider.value = PlayerPrefs.GetFloat("sfx");
			musicSlider.value = PlayerPrefs.GetFloat("music");
		}

	}

	public void MusicChange()
	{
		AudioManager.Instance.ChangeVolume(AudioSourceType.Music,musicSlider.value);
		PlayerPrefs.SetFloat("music", musicSlider.value);
		PlayerPrefs.Save();
	}

	public void SoundChange() 
	{
		AudioManager.Instance.ChangeVolume(AudioSourceType.SFX, soundSlider.value);
		PlayerPrefs.SetFloat("sfx", soundSlider.value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Sensitivity is only saved here; nothing in this menu applies it.
	/// </summary>
	public void ChangeSens() 
	{
		PlayerPrefs.SetFloat("sensitivity", mouseSlider.value);
		PlayerPrefs.Save();
	}

	public void OptionsModalState(bool isShow) 
	{
		PlayClickSound();
		OptionState(isShow);
	}

	public void AboutModalPing(bool isShow) 
	{
		PlayClickSound();

		AboutState(isShow);
	}

	private void AboutState(bool isShow) 
	{
		aboutModal.SetActive(isShow);
	}
}
