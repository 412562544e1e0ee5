/*
 * A ghost that dies after LifeTime seconds unless IsStillAlive has been cleared, or earlier when a
 * repel event targets its location. OnEnable and Start both stop old coroutines, re-initialize,
 * subscribe to the see, unsee and repel events, and start a fresh countdown. OnDestroy
 * unsubscribes, but only while the event manager still exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostSide : Ghost {
    public float LifeTime = 5;
    public bool IsStillAlive = true;
    private Transform _Transform;
    private Vector3 _Position;
    private void OnEnable(){
        StopAllCoroutines();
        Initialize();
        EventManager.Instance.AddListener<SeeGhostEvent>(OnSeen);
        EventManager.Instance.AddListener<UnseeGhostEvent>(OnUnsee);
        EventManager.Instance.AddListener<GhostRepelEvent>(UnSpawn);
        IsStillAlive = true;
        StartCoroutine(SetToDie());
    }
    void Start () {
        // On first activation OnEnable has already subscribed and started a countdown. This stops
        // that countdown, starts another, and calls AddListener again for all three events.
        StopAllCoroutines();
        Initialize();
        EventManager.Instance.AddListener<SeeGhostEvent>(OnSeen);
        EventManager.Instance.AddListener<UnseeGhostEvent>(OnUnsee);
        EventManager.Instance.AddListener<GhostRepelEvent>(UnSpawn);
        IsStillAlive = true;
        StartCoroutine(SetToDie());
    }
    void OnDestroy(){
        if (EventManager.Instance){
            EventManager.Instance.RemoveListener<SeeGhostEvent>(OnSeen);
            EventManager.Instance.RemoveListener<UnseeGhostEvent>(OnUnsee);
            EventManager.Instance.RemoveListener<GhostRepelEvent>(UnSpawn);
        }
    }
    IEnumerator SetToDie(){
        yield return new WaitForSeconds(LifeTime);
        if(gameObject.activeInHierarchy && IsStillAlive){
            Die();
        }
    }
    private void OnUnsee(UnseeGhostEvent e){
    }
    private void OnSeen(SeeGhostEvent e){
    }
    // Update is called once per frame
    void Update () {
        
    }
    public void UnSpawn(GhostRepelEvent _event){
        if(_event.Location == _GhostLocation){
            Die();
        }
    }
}
