using UnityEngine;

/// <summary>
/// Asks StoryMemories to play the memory with index Memory.
/// </summary>
public class MemoryEvent : GameEvent
{
    public int Memory;

    public MemoryEvent(int memory)
    {
        Memory = memory;
    }
}
