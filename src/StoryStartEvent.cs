/*
 * GameEvent with no data, raised whenever a StoryDialogue is enabled.
 */
using UnityEngine;

public class StoryStartEvent : GameEvent
{

}
