/*
 * GameEvent carrying the name of the story whose routine has just finished.
 */
using UnityEngine;

public class StoryCompletedEvent : GameEvent
{
    public string Story;
    public StoryCompletedEvent(string storyName)
    {
        Story = storyName;
    }
}
