/*
 * Checks player rules through events and component state: Health regeneration with its panic and
 * calm events, StoryProgression reacting to ItemEvents, and the order of checkpoints in the full
 * circle quick event. Story builds a StoryProgression with two story items, a final item needing
 * two uses and one flag item, then switches each given flag on before returning it. Results are
 * read from component fields, PlayerPrefs and the heard list that listeners fill.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules under fear, story progression and gestures: Health, StoryProgression and the full
/// circle's checkpoints.
/// </summary>
public class PlayerRuleTests
{
    readonly List<string> heard = new List<string>();

    [Fact]
    public void HealthClampsRegeneratesAndReportsZeroOnce()
    {
        EngineHost.Reset();
        Health health = new GameObject("Player").AddComponent<Health>();
        EngineHost.Step(0f);
        health.ChangeMaximumValue(10);
        health.RegenerateAutomatically = true;
        health.RegenerationRate = 3;
        EventManager.Instance.AddListener<StartPanicEffectEvent>(e => heard.Add("panic"));
        EventManager.Instance.AddListener<StopPanicEffectEvent>(e => heard.Add("calm"));
        int zero = 0;
        health.OnZero += go => zero++;

        // From 10 down to 5; at 3 per second, 1.05 s (63 frames) regains 3 to reach 8, and three
        // more seconds stop at the maximum of 10, with one panic and one calm event.
        health.Decrease(5);
        Play.Frames(1.05f);
        Assert.Equal(8, health.Value);
        Play.Frames(3f);
        Assert.Equal(10, health.Value);
        Assert.Equal(new[] { "panic", "calm" }, heard);

        // Taking 25 from 10 stops at 0; with regeneration still on, the value stays 0 for two
        // seconds and OnZero fires only once.
        health.Decrease(25);
        Play.Frames(2f);
        Assert.Equal(0, health.Value);
        Assert.Equal(1, zero);
    }

    StoryProgression Story(params string[] flags)
    {
        EngineHost.Reset();
        new GameObject("Items").AddComponent<ItemManager>();
        StoryProgression story = new GameObject("Story").AddComponent<StoryProgression>();
        story.StoryItems = new[] { new StoryProgression.StoryItem { Item = "Lamp" }, new StoryProgression.StoryItem { Item = "Radio" } };
        story.FinalItem = new StoryProgression.StoryItem { Item = "Key" };
        story.NeedFinal = 2;
        story.FlagItems = new[] { new StoryProgression.StoryItem { Item = "Note" } };
        EngineHost.Step(0f);
        foreach (string flag in flags)
            Item(flag, true);
        return story;
    }

    static void Item(string name, bool on)
    {
        EventManager.Instance.TriggerEvent(new ItemEvent(name, on, null));
    }

    [Fact]
    public void AllStoryItemsOnSwitchesTheLastBackOffAndTheFinalItemWaitsForAllOff()
    {
        StoryProgression story = Story();
        EventManager.Instance.AddListener<ItemResetEvent>(e => heard.Add("reset but " + e.Exception));
        Item("Lamp", true);
        Assert.Equal(1, story.ActiveNum);
        // Switching on the last story item raises a reset naming Radio as its exception, yet Radio
        // is the item left off while Lamp stays on.
        Item("Radio", true);
        Assert.Equal(new[] { "reset but Radio" }, heard);
        Assert.True(story.StoryItems[0].Activated);
        Assert.False(story.StoryItems[1].Activated);

        // The final item does not count while a story item is on; after Lamp goes off the same use
        // raises CurrentFinal to 1.
        Item("Key", true);
        Assert.Equal(0, story.CurrentFinal);
        Item("Lamp", false);
        Item("Key", true);
        Assert.Equal(1, story.CurrentFinal);
    }

    [Theory]
    [InlineData("TRUE_ENDING", "Note")]
    [InlineData("BAD_ENDING")]
    public void TheLastUseOfTheFinalItemSavesTheEndingByTheFlags(string ending, params string[] flags)
    {
        Story(flags);
        EventManager.Instance.AddListener<MemoryEvent>(e => heard.Add("memory " + e.Memory));
        Item("Key", true);
        Assert.Equal(string.Empty, PlayerPrefs.GetString("Ending"));
        // NeedFinal is 2: the first use only raises memory 0, and the second raises memory 1 and
        // saves the ending, chosen by whether the Note flag is on.
        Item("Key", true);
        Assert.Equal(new[] { "memory 0", "memory 1" }, heard);
        Assert.Equal(ending, PlayerPrefs.GetString("Ending"));
    }

    [Fact]
    public void TheFullCircleMovesByNeighbouringCheckpointsAndFailsOnASkip()
    {
        EngineHost.Reset();
        Camera camera = new GameObject("QuickEventCamera").AddComponent<Camera>();
        camera.tag = "QuickEventCamera";
        FullCircleController circle = (FullCircleController)QuickEventsManager.CreateFullCircle(Vector2.zero);
        circle.OnSuccess += () => heard.Add("success");
        EngineHost.Step(0f);
        FullCircleDraggedObject marker = circle.StartGameObject.GetComponent<FullCircleDraggedObject>();
        marker.MousePressed = true;
        List<GameObject> points = circle.CheckPoints;

        circle.UpdateNextPoint(points[0]);
        circle.UpdateNextPoint(points[1]);
        // Checkpoints 0, 1 and back to 0 leave Check at 0; jumping to 3 skips its neighbours,
        // keeps Check at 0 and releases the marker.
        circle.UpdateNextPoint(points[0]);
        Assert.Equal(0, circle.Check);
        circle.UpdateNextPoint(points[3]);
        Assert.Equal(0, circle.Check);
        Assert.False(marker.MousePressed);

        // After the shake the marker is back at the top, where the last checkpoint shows once the
        // one before it is reached; the marker entering it succeeds once.
        Play.Frames(1.1f);
        marker.MousePressed = true;
        // Check is set back by hand so the loop can walk checkpoints 1 to Count - 2 in order.
        circle.Check = 0;
        for (int i = 1; i < points.Count - 1; i++)
            circle.UpdateNextPoint(points[i]);
        Assert.True(points[points.Count - 1].activeSelf);
        Play.Frames(0.6f);
        Assert.Equal(new[] { "success" }, heard);
    }
}
