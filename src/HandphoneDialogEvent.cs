/*
 * GameEvent carrying one flag, IsStart, set from the constructor argument.
 */
using UnityEngine;

public class HandphoneDialogEvent : GameEvent
{
    public bool IsStart;
    public HandphoneDialogEvent(bool startDialogue)
    {
        IsStart = startDialogue;
    }
}
