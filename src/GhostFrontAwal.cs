/*
 * First scripted ghost. Start fades the Spine skeleton to Alpha over 0.2 s and arms a TimeAlive
 * timer. When the timer fires, IsSetToDie turns on, the skeleton fades to 0 over 0.5 s and Update
 * pushes the ghost back along local z toward MaxZPlace. It then raises OnDie and calls Die. Keys A
 * and B start fades by hand while the ghost is not dying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostFrontAwal : Ghost
{
    public float Alpha;
    public float MaxZPlace;

    public float MaxDistance;
    public bool IsScreaming;
    private Transform _Transform;
    private Vector3 _Position;

    public float TimeAlive = 4f;
    public float SpeedMoveZ = 5f;
    public float SpeedMove = 5f;
    public float YMultiplier = 0.1f;
    public float TimeWaitToWalk = 1.2f;
    public float TimeWaitToStay = 0.5f;
    public bool IsWalking = true;

    private float time;
    public bool IsSetToDie;

    public delegate void GhostAction();
    public event GhostAction OnDie;

    /// <summary>
    /// Re-enabling resets position and flags but does not restart the fade-in or the TimeAlive
    /// timer, which only Start begins.
    /// </summary>
    private void OnEnable()
    {
        Initialize();
        transform.localPosition = SpawnPosition;
        IsWalking = true;
        IsScreaming = false;
        IsSetToDie = false;
        _Transform = transform;
        _Position = _Transform.localPosition;
    }

    void Start()
    {
        Initialize();
        transform.localPosition = SpawnPosition;
        IsWalking = true;
        IsScreaming = false;
        _Transform = transform;
        _Position = _Transform.localPosition;
        // FadeTo starts from CurrentAlpha, so the first fade begins at that field's value.
        FadeTo(0.2f, Alpha);
        StartCoroutine(SetToDie());
    }

    IEnumerator SetToDie()
    {
        yield return new WaitForSeconds(TimeAlive);
        IsSetToDie = true;
        // If another fade is still running, FadeSpine drops this one and the skeleton keeps its
        // alpha.
        FadeTo(0.5f, 0f);
        // The wait matches the fade length, so OnDie fires once the skeleton has faded out.
        yield return new WaitForSeconds(0.5f);
        // An event with no subscribers is null, so it is checked before raising.
        if (OnDie != null) OnDie();
        Die();
    }

    void Update()
    {
        if(IsSetToDie)
        {
            _Position = _Transform.localPosition;
            float distance = SpeedMoveZ * Time.deltaTime;
            // Example: SpeedMoveZ 5 at 60 fps moves about 0.083 per frame. From z 10 with
            // MaxZPlace 8, the ghost reaches 8 after 24 frames and then stays there.
            if (_Position.z - distance >= MaxZPlace)
                _Position.z -= distance;
            else
                _Position.z = MaxZPlace;
            _Transform.localPosition = _Position;
            // Returning here ignores the test keys while the ghost is dying.
            return;
        }
        if (Input.GetKeyDown(KeyCode.A))
            FadeTo(0.2f, 0.4f);
        if (Input.GetKeyDown(KeyCode.B))
            FadeOutSpine(0.5f);
    }

    IEnumerator Gone()
    {
        yield return new WaitForSeconds(3f);
        SetLoopAnimation("Flash-defeat");
        Die();
    }
}
