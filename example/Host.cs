// The host's part that Unity plays for a game: it loads the first scene, runs the frames, turns typed commands
// into the player's keyboard, mouse and pointer input, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const float Frame = 0.02f;
    static GameObject hovered;
    static Vector2 move, look;

    public static void Boot()
    {
        Engine.Reset();
        hovered = null;
        move = look = Vector2.zero;
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Wait(2 * Frame);
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Frame); i > 0 && !Engine.QuitRequested; i--) Engine.Step(Frame);
    }

    /// <summary>
    /// Runs one typed command; false once the program should end.
    /// </summary>
    public static bool Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        float F(int i) { return float.Parse(words[i], CultureInfo.InvariantCulture); }
        try
        {
            switch (words[0])
            {
                case "quit": return false;
                case "wait": Wait(F(1)); break;
                case "move": move = new Vector2(F(1), F(2)); Send("Move", InputActionPhase.Performed, move); break;
                case "look": look = new Vector2(F(1), F(2)); Send("Look", InputActionPhase.Performed, look); break;
                case "press":
                    Send(words[1], InputActionPhase.Started, null);
                    Send(words[1], InputActionPhase.Performed, null);
                    Engine.Step(Frame);
                    break;
                case "release": Send(words[1], InputActionPhase.Canceled, null); Engine.Step(Frame); break;
                case "hover": Hover(Find(words[1])); Engine.Step(Frame); break;
                case "click": Click(Find(words[1])); Engine.Step(Frame); break;
                case "set": SetValue(Find(words[1]), F(2)); Engine.Step(Frame); break;
                case "show": Console.Write(Show()); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine("error: " + e.Message);
        }
        return !Engine.QuitRequested;
    }

    /// <summary>
    /// What the player's PlayerInput would call for each action.
    /// </summary>
    static void Send(string action, InputActionPhase phase, object value)
    {
        var player = UnityEngine.Object.FindObjectOfType<Player>();
        if (player == null) return;
        var context = new InputAction.CallbackContext(phase, value);
        Action<InputAction.CallbackContext> handler = action switch
        {
            "Move" => player.Movement.OnMove,
            "Look" => player.Camera.OnLook,
            "Interact" => player.GetComponentInChildren<UseInteraction>().OnInteraction,
            "Grab" => player.GetComponentInChildren<UseGrab>().OnGrab,
            "Drop" => player.GetComponentInChildren<UseGrab>().OnDrop,
            "Jump" => player.Movement.OnJump,
            "Run" => player.Movement.OnRun,
            "Crouch" => player.Movement.OnCrouch,
            "EndPhase" => player.GetComponent<EndPhaseInput>().OnEndPhase,
            _ => throw new ArgumentException("unknown action " + action),
        };
        handler(context);
    }

    static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(o => o.name == name && o.Live) ?? throw new ArgumentException("nothing named " + name);
    }

    static void Hover(GameObject target)
    {
        if (hovered) foreach (var h in hovered.components.OfType<IPointerExitHandler>().ToList()) h.OnPointerExit(new PointerEventData());
        hovered = target;
        foreach (var h in target.components.OfType<IPointerEnterHandler>().ToList()) h.OnPointerEnter(new PointerEventData());
    }

    static void Click(GameObject target)
    {
        Hover(target);
        foreach (var h in target.components.OfType<ISelectHandler>().ToList()) h.OnSelect(new BaseEventData());
        foreach (var h in target.components.OfType<IPointerClickHandler>().ToList()) h.OnPointerClick(new PointerEventData());
        var button = target.GetComponent<Button>();
        if (button != null && button.interactable) button.onClick.Invoke();
    }

    static void SetValue(GameObject target, float value)
    {
        var slider = target.GetComponent<Slider>();
        if (slider != null) slider.value = value;
        else target.GetComponent<TMP_Dropdown>().value = (int)value;
    }

    /// <summary>
    /// The screen: each active object with what it shows, and the sounds played since the last look.
    /// </summary>
    public static string Show()
    {
        var s = new StringBuilder();
        s.AppendLine($"scene {SceneManager.GetActiveScene().name}, cursor {(Cursor.visible ? "free" : "locked")}, time {Time.time:0.00}");
        foreach (var go in Engine.objects.Where(o => o.Live))
        {
            var t = go.transform;
            s.Append("  " + go.name);
            if (t is RectTransform rect) s.Append(rect.anchoredPosition.y != 0 ? $" at {rect.anchoredPosition}" : "");
            else s.Append($" {t.position}" + (t.eulerAngles != Vector3.zero ? $" rot {t.eulerAngles}" : ""));
            foreach (var c in go.components)
            {
                switch (c)
                {
                    case TMP_Text text: s.Append($" text \"{text.text.Replace("\n", "\\n")}\" alpha {text.alpha:0.00}"); break;
                    case Graphic g: s.Append($" colour #{ColorUtility.ToHtmlStringRGB(g.color)} alpha {g.color.a:0.00}"); break;
                    case Slider slider: s.Append($" value {slider.value:0.00}"); break;
                    case TMP_Dropdown dropdown: s.Append($" value {dropdown.value}"); break;
                    case Button button when !button.interactable: s.Append(" not interactable"); break;
                    case Light light: s.Append($" light {(light.enabled ? "on" : "off")} {light.intensity:0.00}"); break;
                    case Renderer renderer: s.Append(" materials " + string.Join(",", renderer.materials.Select(m => m.name))); break;
                    case AudioSource source when source.played.Count > 0:
                        s.Append(" played " + Played(source.played));
                        source.played.Clear();
                        break;
                }
            }
            s.AppendLine();
        }
        if (AudioSource.playedAtPoint.Count > 0) s.AppendLine("  played at a point " + Played(AudioSource.playedAtPoint));
        AudioSource.playedAtPoint.Clear();
        var mixer = UnityEngine.Object.FindObjectOfType<AudioManager>()?.audioMixer;
        if (mixer) s.AppendLine("  mixer " + string.Join(" ", mixer.values.Select(v => $"{v.Key} {v.Value:0.00}")));
        return s.ToString();
    }

    static string Played(List<string> clips)
    {
        return string.Join(", ", clips.GroupBy(c => c).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key));
    }
}
