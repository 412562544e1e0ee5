using UnityEngine;

/// <summary>
/// Base of triggers placed in the world, such as ObjectiveTrigger.
/// </summary>
public class WorldTrigger : MonoBehaviour
{
}
