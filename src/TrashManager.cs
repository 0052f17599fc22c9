/*
 * Keeps game progress across scenes: the collected inventory, current day, total likes and per-day
 * success. When a scene fades in, it starts that scene's dialogue. In POMOYKA the round timer
 * starts once the dialogue completes. In the ending scenes the dialogue's end triggers the
 * end-phase animation, and EndGame then returns to MainMenu. The first instance persists with
 * DontDestroyOnLoad; later ones destroy themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

[DefaultExecutionOrder(0)]
public class TrashManager : MonoBehaviour
{
	public static TrashManager Instance;

	public List<ItemData> currentInventory;
	public List<bool> isDaySuccess = new List<bool>();

	public int currentDay;
	public int likes;
    public int dayLikesQuota = 200;

	public void AddItem(ItemData data)
	{
		currentInventory.Add(data);
	}

	public void CalculateDayResult(int likes)
    {
		// The parameter shadows the field: for example, a total of 450 and a day of 250 make 700,
		// and since 250 >= 200 a success is recorded.
		this.likes += likes;
		isDaySuccess.Add(likes >= dayLikesQuota);
	}

	private string[] startBasaLines =
	{
		"День 1",
		"Мусоровоз только уехал, скоро налетят бомжи. У меня 90 секунд на сбор предметов",
		"Мне нужно найти лучшие предметы, мой пакет выдержит 40кг",
		"Я могу завершить сбор досрочно, нажав клавишу R",
	};
	private string[] startHataLines =
	{
		"Я могу расставить предметы по квартире",
		"Нужно нажать R когда буду готов записать и выложить видео",
		"Каждый день мне нужно набирать 200 лайков, что бы попасть в тренды",
		"После видео я могу пойти спать",
	};
	private string[] goodLines =
	{
		"Я впустил мусор в свою жизнь, и он обогатил меня",
		"Я вознёсся над простыми смертыми и стал императором помойки",
		"Теперь все будут прославлять помойку, прославлять меня...",
	};
	private string[] badLines =
	{
		"Помойка поглотила мою душу, услушав однажды её зов, я навеки стал её рабом",
		"Пусть же эта история послужит предостережением всем, кто впускает мусор в свою жизнь",
		"Ибо помойка это лишь метафора на чистилище...",
	};

	private bool seenFirstBasaMessage = false;
	private bool seenFirstHataMessage = false;
    public bool hasAcquiredExKalBul = false;

    private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		
			// Keeps the inventory and day count alive while the scene managers load and unload
			// with their scenes.
			DontDestroyOnLoad(this);

			PlayerStats.FadeInComplete.AddListener(OnFadeIn);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private void OnDestroy()
	{
		PlayerStats.FadeInComplete.RemoveListener(OnFadeIn);
		PlayerStats.EndPhaseEvent.RemoveListener(EndGame);
	}

	public void OnFadeIn()
	{
		Debug.LogWarning(SceneManager.GetActiveScene().name);
		if (SceneManager.GetActiveScene().name == "POMOYKA")
		{
			// The long intro lines show only on the first POMOYKA visit; later visits show just
			// the day label.
			if (!seenFirstBasaMessage)
			{
				seenFirstBasaMessage = true;
				PlayerStats.OnStartDialogue.Invoke(startBasaLines);
				TypingEffect.OnCompleteDialogue.AddListener(StartTimer);
			}
			else
			{
				PlayerStats.OnStartDialogue.Invoke(new string[]{"День " + currentDay});
				TypingEffect.OnCompleteDialogue.AddListener(StartTimer);
			}
		}
		else if (SceneManager.GetActiveScene().name == "HATA")
		{
			if(seenFirstHataMessage)
				PlayerStats.OnStartDialogue.Invoke(new string[0]);
			else
			{
				seenFirstHataMessage = true;
				PlayerStats.OnStartDialogue.Invoke(startHataLines);
			}
		}
		else if (SceneManager.GetActiveScene().name == "HATA_Good")
		{
			PlayerStats.OnStartDialogue.Invoke(goodLines);
			// Only the ending scenes add this listener, so finishing their dialogue starts the
			// end-phase animation, whose end event then runs EndGame.
			TypingEffect.OnCompleteDialogue.AddListener(PlayerStats.EndPhaseAnimationEvent.Invoke);
			PlayerStats.EndPhaseEvent.AddListener(EndGame);
		}
		else if (SceneManager.GetActiveScene().name == "HATA_Bad")
		{
			PlayerStats.OnStartDialogue.Invoke(badLines);
			TypingEffect.OnCompleteDialogue.AddListener(PlayerStats.EndPhaseAnimationEvent.Invoke);
			PlayerStats.EndPhaseEvent.AddListener(EndGame);
		}
	}

	public void StartTimer()
	{
		// Unsubscribes itself so the timer is requested once per dialogue; a running timer is left
		// alone rather than restarted.
		TypingEffect.OnCompleteDialogue.RemoveListener(StartTimer);
		if (!Timer.Instance.isRunning)
		{
			Timer.Instance.StartTimer(Timer.Instance.duration);
		}
	}

	public bool isLastDaySuccess()
	{
		// With no recorded days this reports failure.
		if (isDaySuccess.Count == 0)
			return false;

		return isDaySuccess[isDaySuccess.Count - 1];
	}

    public void EndGame()
    {
		// The ending's dialogue listener would end the next run's first dialogue too.
		TypingEffect.OnCompleteDialogue.RemoveListener(PlayerStats.EndPhaseAnimationEvent.Invoke);
		// Clearing Instance lets the next run's TrashManager become the singleton; its kept
		// GameObject goes with it.
		Destroy(Instance.gameObject);
        Instance = null;
		SceneManager.LoadScene("MainMenu");
	}
}
