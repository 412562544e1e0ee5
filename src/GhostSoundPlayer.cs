/*
 * Plays one ghost sound for the parent GhostSpawner. SetToSpawn places the player, starts the clip
 * and either arms a timer or, when moving, lets Update slide it along local x toward
 * targetPosition. Either way Die disables the AudioSource and calls FinishSpawning, which restarts
 * the spawner's countdown. Start must have run first, since SetToSpawn and Die use the cached
 * AudioSource and spawner.
 */
using UnityEngine;
using System.Collections;

public class GhostSoundPlayer : MonoBehaviour
{
    private AudioSource _audioSource;
    
    public float SpeedMoving = 20f;
    private GhostSpawner _ghostSpawner;
    public GameObject CurrentGhostSoundPosition;
    
    public bool IsMoving;
    public Vector3 targetPosition;
    
    private bool IsSpawning;

    private Transform _Transform;
    private Vector3 _Position;

    void Start()
    {
        _Transform = transform;
        _Position = _Transform.localPosition;
        _audioSource = GetComponent<AudioSource>();
        _ghostSpawner = GetComponentInParent<GhostSpawner>();
    }
    
    public void SetToSpawn(GameObject objSoundPosition, Vector3 position, AudioClip _audioClip, float _time, bool isLoop, bool _isMoving, Vector3 _targetPosition)
    {
        CurrentGhostSoundPosition = objSoundPosition;
        _audioSource.clip = _audioClip;
        transform.localPosition = position;
        _audioSource.loop = isLoop;
        _audioSource.enabled = true;
        _audioSource.Play();
        targetPosition = _targetPosition;
        IsMoving = _isMoving;
        IsSpawning = true;
        // A moving sound ignores the time argument and ends only when it reaches its target.
        if(!IsMoving)
            StartCoroutine(SetToFinish(_time));
    }

    IEnumerator SetToFinish(float time)
    {
        yield return new WaitForSeconds(time);
        Die();
    }

    public void Die()
    {
        IsMoving = false;
        IsSpawning = false;
        _ghostSpawner.FinishSpawning();
        _audioSource.enabled = false;
    }
    
    void Update()
    {
        // After Die both flags are false, so movement stops until the next SetToSpawn.
        if(IsSpawning && IsMoving)
        {
            _Position = _Transform.localPosition;
            // Only x is compared and moved. The y and z of targetPosition are ignored.
            if(_Position.x != targetPosition.x)
            {
                float distance = SpeedMoving * Time.deltaTime;
                if(_Position.x < targetPosition.x)
                {
                    // Example: from x 0 toward 10 at SpeedMoving 20 and 60 fps, each step is about
                    // 0.33. Die runs when the next step would reach or pass 10, so the sound stops
                    // up to one step short and is not snapped to the target.
                    if (_Position.x + distance < targetPosition.x)
                        _Position.x += distance;
                    else 
                        Die();
                }
                else if(_Position.x - distance > targetPosition.x)
                {
                    _Position.x -= distance;
                }
                else
                {
                    Die();
                }
            }
            // The position is written back every frame, even on the frame Die runs.
            _Transform.localPosition = _Position;
        }
    }
    
}
