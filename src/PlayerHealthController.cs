/*
 * Holds only a public enumerator and a five-second die time.
 */
using System.Collections;
using UnityEngine;

public class PlayerHealthController : MonoBehaviour {
    public IEnumerator enumerator;
    public float _DieTime = 5f;
}
