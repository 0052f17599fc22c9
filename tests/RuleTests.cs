/*
 * Checks the game's rules at their edges through the GameTest helpers: tests collect, record days
 * and run scripted input commands, then assert on the static Trash state, scene objects or the
 * current scene name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, at their edges.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Adds one new item whose value is the given number to the inventory before RecordAndSleep, so
    /// a test sets the value recorded for that day.
    /// </summary>
    static void Record(int likes)
    {
        var item = ScriptableObject.CreateInstance<ItemData>();
        item.value = likes;
        Trash.currentInventory.Add(item);
        RecordAndSleep();
    }

    [Fact]
    public void AnItemThatFillsTheBagExactlyIsTaken()
    {
        Collect(0);
        RecordAndSleep();
        StartDay();
        Do("press Interact", "press Interact", "press Interact", "press Interact");
        Assert.Equal(new[] { "chair", "tv", "lamp", "boots" }, Trash.currentInventory.Select(i => i.id));
        Assert.Equal(0, Find("WeightBar").GetComponent<UnityEngine.UI.Slider>().value);
    }

    [Fact]
    public void TheQuotaCountsTheDayAloneFrom200()
    {
        Collect(0);
        Record(200);
        Collect(0);
        Record(199);
        // Day one, at 200, succeeds and day two, at 199, fails, while likes keeps the sum: 200 +
        // 199 = 399.
        Assert.Equal(new[] { true, false }, Trash.isDaySuccess);
        Assert.Equal(399, Trash.likes);
    }

    [Fact]
    public void UnderSixHundredLikesTheEndingIsBad()
    {
        Collect(0);
        Trash.currentDay = 3;
        // 599 is one below the 600 threshold in the test's name.
        Record(599);
        Assert.Equal("HATA_Bad", Scene);
    }

    [Fact]
    public void PilesFollowTheFailedDaysInTheirOrder()
    {
        Collect(0);
        Record(200);
        Collect(0);
        Record(0);
        Collect(0);
        // Only day two failed, so only the first pile appears.
        Assert.NotNull(Find("TrashPile1"));
        Assert.Null(Find("TrashPile2"));
    }

    [Fact]
    public void FootstepsFollowTheSpeedBands()
    {
        Collect(0);
        var steps = Find("Player").GetComponent<AudioSource>().played;
        // Counts footsteps played during two seconds of the given commands, then stops movement
        // and releases Run and Crouch so the next call starts from standing.
        int Count(params string[] commands)
        {
            steps.Clear();
            Do(commands);
            Do("wait 2");
            int count = steps.Count;
            Do("move 0 0", "release Run", "release Crouch", "wait 1");
            return count;
        }
        // Standing still plays none; crouching, walking backward and running forward give 3, 4 and
        // 7 steps.
        Assert.Equal(0, Count());
        Assert.Equal(3, Count("press Crouch", "move 0 1"));
        Assert.Equal(4, Count("move 0 -1"));
        Assert.Equal(7, Count("press Run", "move 0 1"));
    }
}
