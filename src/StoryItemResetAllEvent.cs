/*
 * GameEvent subclass with no data; listeners react to its type alone.
 */
using UnityEngine;

public class StoryItemResetAllEvent : GameEvent
{

}
