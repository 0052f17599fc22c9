/*
 * Plays the game from the main menu that GameTest boots, driving it only through Host command
 * lines such as click, press, move, look, set, hover and wait. The checks then read the live
 * state: the active scene, TMP text, slider and colour values, transforms, the clip names each
 * AudioSource has played, and statics such as TrashManager and HataManager. Time advances only
 * through these waits, so each asserted number follows from the seconds waited. A few tests write
 * values directly (the day and likes, a button's interactable flag, a Toggle call) to reach a
 * state without playing up to it.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job the game offers, played from the main menu as a player would.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void MainMenuOpensModalsFreesTheCursorAndStartsTheDump()
    {
        Assert.True(Cursor.visible);
        Assert.Null(Find("AboutModal"));
        Do("click About");
        Assert.NotNull(Find("AboutModal"));
        // Back has to close the About modal before Options opens, so Find gives null for it
        // afterwards.
        Do("click Back", "click Options");
        Assert.Null(Find("AboutModal"));
        Assert.NotNull(Find("OptionsModal"));
        Assert.Contains("menu_click", Played("MainMenu"));
        Do("click Back", "click Start");
        Assert.Equal("POMOYKA", Scene);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        // The test expects Host.Run to report false for the command that quits.
        Assert.False(Host.Run("click Quit"));
    }

    [Fact]
    public void OptionsSetTheMixerAndSaveTheSensitivityThatTheLookUses()
    {
        // Closing and reopening Options before the checks makes sure the values outlive the modal.
        // The mixer names Music and SFX differ from the lowercase PlayerPrefs keys.
        Do("click Options", "set Music -20", "set Sound -35", "set Mouse 50", "click Back", "click Options");
        var mixer = AudioManager.Instance.audioMixer;
        bool Saved() { return mixer.GetFloat("Music", out var music) && mixer.GetFloat("SFX", out var sfx) && music == -20 && sfx == -35; }
        Assert.True(Saved());
        Assert.Equal(-20, PlayerPrefs.GetFloat("music"));
        Assert.Equal(-35, PlayerPrefs.GetFloat("sfx"));
        Assert.Equal(50, PlayerPrefs.GetFloat("sensitivity"));
        Do("click Back");
        GoTo("MainMenu");
        Assert.True(Saved());
        StartDay();
        // The expected yaw of 50 degrees matches 10 × 50 × 0.1, that is, the look input times the
        // saved sensitivity times the seconds waited.
        Do("look 10 0", "wait 0.1", "look 0 0");
        Assert.Equal(50, Find("Player").transform.eulerAngles.y, 2);
    }

    [Fact]
    public void ButtonsTintOnHoverAndSoundThroughTheUISource()
    {
        Do("hover Start");
        Assert.Equal(0.5f, Find("StartLabel").GetComponent<TMP_Text>().alpha);
        Do("hover Quit");
        Assert.Equal(1f, Find("StartLabel").GetComponent<TMP_Text>().alpha);
        GoTo("HATA");
        var ui = Played("UISource");
        // The list is cleared so only this click's sounds are compared, and entries named type are
        // left out of both comparisons.
        ui.Clear();
        Do("click Submit");
        Assert.Equal(new[] { "highlight", "click" }, ui.Where(c => c != "type"));
        ui.Clear();
        Find("Submit").GetComponent<Button>().interactable = false;
        Do("click Submit");
        Assert.DoesNotContain(ui, c => c != "type");
    }

    [Fact]
    public void EachSceneStartsItsTheme()
    {
        var music = AudioManager.Instance.musicSource;
        Assert.Equal("menu_theme", music.clip.name);
        Do("click Start", "wait 0.1");
        music = AudioManager.Instance.musicSource;
        Assert.True(music.isPlaying);
        Assert.Equal("dump_theme", music.clip.name);
    }

    [Fact]
    public void ADayFadesInTypesItsLinesThenStartsTheTimer()
    {
        Do("click Start", "wait 0.5");
        Assert.InRange(Find("SleepFade").GetComponent<Image>().color.a, 0.3f, 0.7f);
        // Sixty single frames are stepped, recording the dialogue text each time, so partial
        // strings from the typing show up in the list. The ?. operator gives null once
        // DialogueText is gone.
        var typed = Enumerable.Range(0, 60).Select(i => { Host.Wait(Host.Frame); return Find("DialogueText")?.GetComponent<TMP_Text>().text; }).ToList();
        Assert.Equal(0, Find("SleepFade").GetComponent<Image>().color.a);
        Assert.Contains("Д", typed);
        Assert.Contains("Де", typed);
        Assert.Contains("День 1", typed);
        Assert.False(Timer.Instance.isRunning);
        Until(() => Timer.Instance.isRunning);
        Assert.Null(Find("Dialogue"));
        Do("wait 1");
        // Rounded to whole units, the bar reads 89 one second after the timer starts, which fits a
        // countdown from 90 in seconds.
        Assert.Equal(89, Find("TimerBar").GetComponent<Slider>().value, 0);
    }

    [Fact]
    public void TheTimerCountsDownBlinksBelowAQuarterAndEndsThePhase()
    {
        StartDay();
        Do("press Interact", "wait 67");
        var fill = Find("TimerFill").GetComponent<Image>();
        // If the bar counts from 90, then 67 seconds leave about 23, just above a quarter of 90
        // (22.5), so the fill is white and no clock has sounded. After 1.1 seconds more it is near
        // 21.9, below the quarter.
        Assert.InRange(Find("TimerBar").GetComponent<Slider>().value, 22.5f, 23.5f);
        Assert.Equal(Color.white, fill.color);
        Assert.DoesNotContain("clock", Played("UISource"));
        Do("wait 1.1");
        Assert.Contains("clock", Played("UISource"));
        Assert.True(fill.color.g < 1);
        Do("wait 3");
        Assert.Equal(Color.white, fill.color);
        // The tv taken at the start of the day is then found at home.
        Home();
        Assert.NotNull(Find("tv"));
    }

    [Fact]
    public void ThePlayerWalksRunsCrouchesJumpsAndPushesLightBodies()
    {
        Collect(1);
        var player = Find("Player").transform;
        var tv = Find("tv").transform;
        float z = player.position.z;
        Do("move 0 1", "wait 1");
        Assert.Equal(5, player.position.z - z, 1);
        Assert.True(tv.position.z > 5);
        Assert.Contains(Played("Player"), c => c.StartsWith("step_wood"));
        Do("press Run");
        z = player.position.z;
        // Running forward for one second covers 8 units, and crouching backwards for the next
        // second covers 2. Both are checked at zero decimals.
        Do("wait 1", "release Run", "press Crouch", "move 0 -1");
        Assert.Equal(8, player.position.z - z, 0);
        z = player.position.z;
        Do("wait 1", "release Crouch", "move 0 0");
        Assert.Equal(-2, player.position.z - z, 0);
        Do("press Jump", "wait 0.1");
        Assert.True(player.position.y > 1.2f);
        Do("wait 1");
        Assert.Equal(1, player.position.y, 3);
        Do("press Run", "move 0 1");
        Until(() => player.position.y < 1);
        Do("wait 0.2");
        Assert.True(player.position.y > 0.5f);
    }

    [Fact]
    public void TakingAnItemChargesTheBagAndATooHeavyOneStays()
    {
        StartDay();
        Assert.Equal("<color=#00FF00>[E]</color> Вес 15кг", Text("InteractText"));
        Do("press Interact");
        Assert.Equal(new[] { "tv" }, Trash.currentInventory.Select(i => i.id));
        Assert.Null(Find("tv"));
        Assert.Equal(25, Find("WeightBar").GetComponent<Slider>().value);
        Assert.Contains("pickup", Played("SFXSource"));
        // After two more presses and a short wait the prompt turns red for a 20 kg item. One more
        // press leaves the tire in place and the bag at 35.
        Do("press Interact", "press Interact", "wait 0.04");
        Assert.Equal("<color=#FF0000>[E]</color> Вес 20кг (недостаточно места)", Text("InteractText"));
        Do("press Interact", "wait 0.04");
        Assert.NotNull(Find("tire"));
        Assert.Equal(35, BasaManager.Instance.currentWeight);
        Turn(180);
        Do("wait 0.04");
        Assert.Null(Find("InteractText"));
    }

    [Fact]
    public void REndsTheCollectionEarly()
    {
        StartDay();
        Do("press EndPhase", "wait 0.5");
        Assert.InRange(Find("SleepFade").GetComponent<Image>().color.a, 0.3f, 0.7f);
        Assert.Equal("POMOYKA", Scene);
        Do("wait 0.6");
        Assert.Equal("HATA", Scene);
    }

    [Fact]
    public void AtHomeItemsAreCarriedDroppedAndThrown()
    {
        Collect(1);
        var tv = Find("tv").transform;
        // Vector3 equality allows a distance of about 1e-5, so small float error in the tv's
        // position still passes.
        Assert.Equal(new Vector3(0, 1.6f, 1.5f), tv.position);
        Do("press Grab", "wait 0.1");
        Assert.Equal(Find("Hand").transform.position, tv.position);
        Do("press Grab", "wait 1");
        Assert.Equal(new Vector3(0, 0.2f, 1), tv.position);
        Assert.NotNull(Find("ContactParticle"));
        // Looking 1300 down for one frame brings the floored tv into reach for Grab, and the same
        // amount up restores the view.
        Do("look 0 -1300", "wait 0.02", "look 0 0", "press Grab", "look 0 1300", "wait 0.02", "look 0 0", "wait 0.1");
        Assert.Equal(Find("Hand").transform.position, tv.position);
        Do("press Drop", "wait 2");
        Assert.True(tv.position.z > 8);
        Assert.Equal(0.2f, tv.position.y, 3);
    }

    [Fact]
    public void RecordingSumsTheLikesAndCountsTheHeartUpBeforeTheBed()
    {
        Collect(3);
        Do("press EndPhase");
        Assert.Equal(230, Trash.likes);
        Assert.Equal(new[] { true }, Trash.isDaySuccess);
        Assert.Empty(Trash.currentInventory);
        Do("wait 1");
        Assert.Equal("+230", Text("ScorePlus"));
        // One second in, the score is still counting between 1 and 229, and the bed stays off
        // until the count reaches 230.
        Assert.InRange(int.Parse(Text("Score")), 1, 229);
        Assert.False(HataManager.BedEnabled);
        Do("wait 2");
        Assert.Equal("230", Text("Score"));
        Assert.True(HataManager.BedEnabled);
        Do("press EndPhase", "wait 0.1");
        // A second EndPhase must not record the day again.
        Assert.Single(Trash.isDaySuccess);
        Assert.Equal("HATA", Scene);
    }

    [Fact]
    public void TheBedEndsTheDayAndAfterTheThirdTheEndingFollowsTheLikes()
    {
        Collect(3);
        RecordAndSleep();
        Assert.Equal("POMOYKA", Scene);
        Do("wait 1.3");
        Assert.Equal("День 2", Text("DialogueText"));
        // Writing day 3 and 370 likes straight into TrashManager skips two days of play, and those
        // likes lead to HATA_Good.
        Trash.currentDay = 3;
        Trash.likes = 370;
        Collect(3);
        RecordAndSleep();
        Assert.Equal("HATA_Good", Scene);
    }

    [Fact]
    public void AFailedDayLeavesItsTrashPileAtHome()
    {
        // A day with nothing collected fails, and its pile shows only on the next visit home, not
        // the same evening.
        Collect(0);
        Assert.Null(Find("TrashPile1"));
        RecordAndSleep();
        Collect(1);
        Assert.NotNull(Find("TrashPile1"));
        Assert.Null(Find("TrashPile2"));
    }

    [Fact]
    public void TheEndingTypesItsLinesAndReturnsToAFreshGame()
    {
        GoTo("HATA_Bad");
        // Until waits up to its default 100 seconds for the full ending line, then up to 20 for
        // the return to MainMenu.
        Until(() => Text("DialogueText") == "Помойка поглотила мою душу, услушав однажды её зов, я навеки стал её рабом");
        Until(() => Scene == "MainMenu", 20);
        Assert.True(Cursor.visible);
        StartDay();
        Do("wait 1.5");
        Assert.Equal("POMOYKA", Scene);
        Assert.Equal(1, Trash.currentDay);
        Assert.Equal(0, Trash.likes);
    }

    [Fact]
    public void TheSwordComesOnlyToTheWorthyAndOnce()
    {
        StartDay();
        Turn(90);
        Do("wait 0.04");
        Assert.Equal("<color=#FF0000>[E]</color> Только достойный сможет вытащить меч из камня", Text("InteractText"));
        Do("press Interact", "wait 0.04");
        Assert.NotNull(Find("ExKalBur"));
        Turn(-90);
        // After a successful day, the next visit to the stone gives a green prompt, and the sword
        // becomes the only item taken.
        Collect(3);
        RecordAndSleep();
        StartDay();
        Turn(90);
        Do("wait 0.04");
        Assert.Equal("<color=#00FF00>[E]</color> Прими наш дар, о Величайший!", Text("InteractText"));
        Do("press Interact");
        Assert.Equal("sword", Trash.currentInventory.Single().id);
        Do("press EndPhase");
        Home();
        RecordAndSleep();
        Do("wait 0.1");
        Assert.Null(Find("ExKalBur"));
    }

    [Fact]
    public void OpenablesOpenOnLoadCloseByThemselvesAndNameTheirAction()
    {
        GoTo("HATA");
        var fridge = Find("FridgeDoor").transform;
        Do("wait 2.5");
        Assert.Equal(0, fridge.localEulerAngles.y);
        Do("wait 1.5");
        Assert.Equal(90, fridge.localEulerAngles.y, 2);
        Turn(90);
        Do("wait 0.04");
        Assert.EndsWith("Закрыть", Text("InteractText"));
        Do("press Interact", "wait 1.1");
        Assert.Equal(0, fridge.localEulerAngles.y, 2);
        Assert.EndsWith("Открыть", Text("InteractText"));
        Turn(90);
        var drawer = Find("Drawer").transform;
        Do("press Interact", "wait 1.1");
        // The drawer opens to z = -1.1 and slides back to -1.5 by itself within two seconds.
        Assert.Equal(-1.1f, drawer.position.z, 3);
        Do("wait 2");
        Assert.Equal(-1.5f, drawer.position.z, 3);
    }

    [Fact]
    public void TheLightSwitchTogglesTheLampUntilItsLimitThenHides()
    {
        GoTo("HATA");
        var lamp = Find("Lamp").GetComponent<Light>();
        var chandelier = Find("Chandelier").transform;
        Turn(135);
        Do("press Interact");
        Assert.False(lamp.enabled);
        Do("press Interact", "press Interact");
        Assert.False(lamp.enabled);
        Assert.Equal(3, Engine.components.OfType<AudioSource>().Sum(s => s.played.Count(c => c == "interact")));
        Assert.True(Find("LightSwitch").GetComponent<InteractableObject>().IsHidden());
        Do("wait 0.5");
        // Assert.Contains walks the lazy sequence only until the chandelier leaves (0, 2.8, 0), so
        // it steps at most three frames.
        Assert.Contains(Enumerable.Range(0, 3), i => { Host.Wait(Host.Frame); return chandelier.position != new Vector3(0, 2.8f, 0); });
        Assert.NotEqual(0, Find("Fan").transform.localEulerAngles.y);
        // A press on the hidden switch changes nothing and adds no interact sound.
        Do("press Interact");
        Assert.False(lamp.enabled);
        Assert.Equal(3, Engine.components.OfType<AudioSource>().Sum(s => s.played.Count(c => c == "interact")));
        Do("wait 5");
        Assert.Equal(new Vector3(0, 2.8f, 0), chandelier.position);
    }

    [Fact]
    public void TheEffectsRunAsTheirCodeSays()
    {
        GoTo("HATA");
        Assert.Null(Find("LoadingOverlay"));
        Assert.Null(Find("Poster1"));
        Do("wait 1");
        Assert.NotNull(Find("Poster1"));
        Assert.Null(Find("Poster2"));
        var tv = Find("TV").GetComponent<MeshRenderer>();
        // The second material slot starts on a tv_noise material and shows tv_screen two seconds
        // later.
        Assert.StartsWith("tv_noise", tv.materials[1].name);
        Do("wait 2");
        Assert.Equal("tv_screen", tv.materials[1].name);
        Do("move 0 -1", "wait 1", "move 0 0", "wait 1.2");
        Assert.Equal(90, Find("Door").transform.localEulerAngles.y, 2);
        Do("move 0 -1", "wait 0.5", "move 0 0", "wait 1.2");
        Assert.Equal(0, Find("Door").transform.localEulerAngles.y, 2);
        var toggler = Find("LampToggler").GetComponent<ComponentToggler>();
        // Both delayed Toggle calls have run by 0.3 seconds, and the lamp ends disabled.
        toggler.Toggle(false, 0.1f);
        toggler.Toggle(false, 0.2f);
        Do("wait 0.3");
        Assert.False(Find("Lamp").GetComponent<Light>().enabled);

        GoTo("POMOYKA");
        var lamp = Find("StreetLamp").GetComponent<Light>();
        // The seen query is lazy, so Count and All each step ten fresh frames. The intensity must
        // take more than five distinct values, all within 0.2 to 1.
        var seen = Enumerable.Range(0, 10).Select(i => { Host.Wait(Host.Frame); return lamp.intensity; }).Distinct();
        Assert.True(seen.Count() > 5 && seen.All(v => v >= 0.2f && v <= 1));
        lamp.GetComponent<FlickeringLight>().enabled = false;
        Assert.Equal(1, lamp.intensity);
        Do("wait 5");
        Assert.Single(Engine.objects, o => o.name == "TrashBag" && o.Live);
    }

    [Fact]
    public void SubmitShowsBothDropdownsOrAsksForASelection()
    {
        GoTo("HATA");
        Do("click Submit");
        Assert.Equal("Error: Please make a selection", Text("DropdownResult"));
        Do("set DropdownB 2", "click Submit");
        // Choosing 2 in DropdownB alone is enough: the result lists both dropdowns, the other
        // still at 0.
        Assert.Equal("Selected values:\n0 - 2", Text("DropdownResult"));
    }
}
