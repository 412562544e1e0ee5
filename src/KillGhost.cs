/*
 * Game event carrying the id of a ghost to kill, set once in the constructor.
 */
using UnityEngine;

public class KillGhost : GameEvent
{
    public int GhostID;
	public KillGhost (int _ghostID) 
	{
        GhostID = _ghostID;
	}
}
