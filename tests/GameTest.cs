using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine and fresh game statics at the main menu, plays through the example's
/// scenes with the player's commands, and fails if the game threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        foreach (var type in typeof(TrashManager).Assembly.GetTypes())
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsLiteral || f.IsInitOnly) continue;
                if (f.GetValue(null) is UnityEventBase e) e.RemoveAllListeners();
                else f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        Host.Boot();
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.Live); }
    protected static string Text(string name) { return Find(name)?.GetComponent<TMP_Text>().text; }
    protected static TrashManager Trash { get { return TrashManager.Instance; } }
    protected static List<string> Played(string name) { return Find(name).GetComponent<AudioSource>().played; }

    protected static void Until(Func<bool> done, float seconds = 100)
    {
        for (int i = 0; !done() && i < seconds / Host.Frame; i++) Host.Wait(Host.Frame);
        Assert.True(done());
    }

    /// <summary>
    /// Turns the body in one frame at the default sensitivity.
    /// </summary>
    protected static void Turn(float degrees)
    {
        Do($"look {degrees * 25} 0", "wait 0.02", "look 0 0");
    }

    protected static void GoTo(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Wait(0.1f);
    }

    /// <summary>
    /// From the menu or the bed to the dump, past the day's lines, until the timer runs.
    /// </summary>
    protected static void StartDay()
    {
        if (Scene == "MainMenu") Do("click Start");
        Host.Wait(0.1f);
        Until(() => Timer.Instance.isRunning);
    }

    /// <summary>
    /// A day at the dump: takes the first items ahead, then R and home.
    /// </summary>
    protected static void Collect(int items)
    {
        StartDay();
        for (int i = 0; i < items; i++) Do("press Interact", "wait 0.04");
        Do("press EndPhase");
        Home();
    }

    protected static void Home()
    {
        Until(() => Scene == "HATA");
        Host.Wait(0.1f);
    }

    protected static void RecordAndSleep()
    {
        Do("press EndPhase");
        Until(() => HataManager.BedEnabled);
        Turn(-90);
        Do("press Interact");
        Until(() => Scene != "HATA");
    }
}
