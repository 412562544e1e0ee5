/*
 * Ghost shown in front of the player. On every enable it resets to SpawnPosition, clears its
 * walking and screaming flags, re-shows its sprite and subscribes to GhostRepelEvent. It also arms
 * a LifeTime timer (5 s by default) that calls Die. A repel event for its own location clears
 * IsStillAlive and calls Die at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostFront : Ghost
{
    public float MaxDistance;
    public bool IsScreaming;
    private Transform _Transform;
    private Vector3 _Position;
    public float SpeedMove = 5f;
    public float YMultiplier = 0.1f;
    public float TimeWaitToWalk = 1.2f;
    public float TimeWaitToStay = 0.5f;
    public bool IsWalking = true;
    public float LifeTime = 5f;
    private float time;
    public bool IsStillAlive = true;
    private SpriteRenderer _sprite;

    private void OnEnable()
    {
        StopAllCoroutines();
        Initialize();
        EventManager.Instance.AddListener<GhostRepelEvent>(UnSpawn);
        // The sprite can sit on this object or a child. It is re-enabled on each enable because
        // Gone turns it off.
        _sprite = GetComponentInChildren<SpriteRenderer>();
        transform.localPosition = SpawnPosition;
        IsWalking = true;
        IsScreaming = false;
        _Transform = transform;
        _Position = _Transform.localPosition;
        _sprite.enabled = true;
        IsStillAlive = true;
        StartCoroutine(SetToDie());
    }

    void Start()
    {
        StopAllCoroutines();
        Initialize();
        EventManager.Instance.AddListener<GhostRepelEvent>(UnSpawn);
        _sprite = GetComponentInChildren<SpriteRenderer>();
        transform.localPosition = SpawnPosition;
        IsWalking = true;
        IsScreaming = false;
        _Transform = transform;
        _Position = _Transform.localPosition;
        _sprite.enabled = true;
        IsStillAlive = true;
        StartCoroutine(SetToDie());
    }

    IEnumerator SetToDie()
    {
        yield return new WaitForSeconds(LifeTime);
        // Die can only start its delayed cleanup on an active object. IsStillAlive is false if a
        // repel already killed the ghost.
        if (this.gameObject.activeInHierarchy && IsStillAlive)
            Die();
    }

    void Update()
    {
        // A dead ghost skips any per-frame work.
        if (IsDead)
            return;
    }

    IEnumerator Gone()
    {
        yield return new WaitForSeconds(3f);
        // The sprite is hidden before Die, so the ghost vanishes at once while Die's one-second
        // delay runs.
        _sprite.enabled = false;
        Debug.Log("Gone");
        IsStillAlive = false;
        Die();

    }

    public void UnSpawn(GhostRepelEvent _event)
    {
        // Only a repel aimed at this ghost's location counts.
        if (_event.Location == _GhostLocation)
        {
            IsStillAlive = false;
            Die();
        }
    }
}
