/*
 * Types dialogue lines one character at a time with a sound per character, and waits two seconds
 * after each line. It then hides itself and fires OnCompleteDialogue.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class TypingEffect : MonoBehaviour
{
    public TextMeshProUGUI textComponent;
    public AudioClip wordSound;
    public float textSpeed = 1f;
    private string[] lines;

    public static UnityEvent OnCompleteDialogue = new();

    public void StartDialogue(string[] lines)
    {
        // Activated first because Unity cannot start a coroutine on an inactive object.
        gameObject.SetActive(true);
        this.lines = lines;
        StartCoroutine(TypeLine());
    }

    IEnumerator TypeLine()
    {
        foreach (string line in lines)
        {
            textComponent.text = "";
            foreach (char letter in line.ToCharArray())
            {
                textComponent.text += letter.ToString();

                AudioManager.Instance.Play(AudioSourceType.UI, wordSound, 1f, Vector3.zero);

                // textSpeed is seconds per character: a 20-character line at 0.05 takes 1 s, plus
                // the 2 s pause.
                yield return new WaitForSeconds(textSpeed);
            }
            yield return new WaitForSeconds(2f);
        }
        TypingComplete();
    }

    void TypingComplete() {
        gameObject.SetActive(false);
        OnCompleteDialogue.Invoke();
    }
}
