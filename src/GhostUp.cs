/*
 * A ghost placed at SpawnPosition that dies after LifeTime seconds, or earlier when a repel event
 * names its location. Setup in OnEnable and Start resets its position and liveness and restarts
 * the countdown, and OnDestroy unsubscribes from repel events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostUp : Ghost {
    public float LifeTime = 5;
    public bool IsStillAlive = true;
    private void OnEnable(){
        StopAllCoroutines();
        Initialize();
        EventManager.Instance.AddListener<GhostRepelEvent>(UnSpawn);
        transform.localPosition = SpawnPosition;
        IsStillAlive = true;
        StartCoroutine(SetToDie());
    }
    // Use this for initialization
    void Start () {
        StopAllCoroutines();
        Initialize();
        EventManager.Instance.AddListener<GhostRepelEvent>(UnSpawn);
        transform.localPosition = SpawnPosition;
        IsStillAlive = true;
        StartCoroutine(SetToDie());
    }
    void OnDestroy(){
        if (EventManager.Instance)
            EventManager.Instance.RemoveListener<GhostRepelEvent>(UnSpawn);
    }
    IEnumerator SetToDie(){
        yield return new WaitForSeconds(LifeTime);
        if(gameObject.activeInHierarchy && IsStillAlive){
            StopAllCoroutines();
            Die();
        }
    }
    // Update is called once per frame
    void Update () {
        
    }
    public void UnSpawn(GhostRepelEvent _event){
        if(_event.Location == _GhostLocation){
            // Clearing IsStillAlive stops a SetToDie that is still running from calling Die a
            // second time when its timer ends.
            IsStillAlive = false;
            Die();
        }
    }
}
