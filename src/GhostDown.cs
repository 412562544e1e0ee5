/*
 * Ghost that rises along local y. On every enable it resets to SpawnPosition, subscribes to
 * GhostRepelEvent and arms a LifeTime timer that calls Die. Each frame Update moves it upward and
 * clamps it at MaxYMove. A repel event for its own location ends it early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostDown : Ghost
{
    private Transform _Transform;
    private Vector3 _Position;
    public float MaxYMove = -16.3f;
    public float SpeedMove = 50f;
    public float LifeTime = 10f;
    public bool IsStillAlive = true;

    private void OnEnable()
    {
        // Clearing coroutines first keeps only one SetToDie timer alive when both Start and
        // OnEnable run.
        StopAllCoroutines();
        Initialize();
        EventManager.Instance.AddListener<GhostRepelEvent>(UnSpawn);
        transform.localPosition = SpawnPosition;
        _Transform = transform;
        _Position = _Transform.localPosition;
        IsStillAlive = true;
        StartCoroutine(SetToDie());
    }

    void Start()
    {
        StopAllCoroutines();
        Initialize();
        EventManager.Instance.AddListener<GhostRepelEvent>(UnSpawn);
        transform.localPosition = SpawnPosition;
        _Transform = transform;
        _Position = _Transform.localPosition;
        IsStillAlive = true;
        StartCoroutine(SetToDie());
    }

    IEnumerator SetToDie()
    {
        yield return new WaitForSeconds(LifeTime);
        // IsStillAlive is false once a repel has already called Die, so the timer does not call it
        // a second time.
        if(IsStillAlive)
            Die();
    }

    void Update()
    {
        _Position = _Transform.localPosition;
        float multiplier = 0.8f;
        float distance = multiplier * SpeedMove * Time.deltaTime;
        // Example: SpeedMove 50 at 60 fps moves 0.8 × 50 / 60 ≈ 0.67 units per frame. A ghost
        // spawned already above MaxYMove snaps straight to MaxYMove.
        if (_Position.y + distance <= MaxYMove)
            _Position.y += distance;
        else
            _Position.y = MaxYMove;
        _Transform.localPosition = _Position;
    }

    public void UnSpawn(GhostRepelEvent _event)
    {
        // Repel events aimed at other locations are ignored.
        if(_event.Location == _GhostLocation)
        {
            IsStillAlive = false;
            Debug.Log("Gone");
            Die();
        }
    }
}
