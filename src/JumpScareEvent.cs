using UnityEngine;

/// <summary>
/// Asks JumpScare to play its opening or closing scare.
/// </summary>
public class JumpScareEvent : GameEvent
{
    public JumpScare.Type Type;

    public JumpScareEvent(JumpScare.Type type)
    {
        Type = type;
    }
}
