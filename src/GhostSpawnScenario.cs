/*
 * Runs scripted ghost moments off objective events. Start turns the inspector mission and
 * objective values into names and subscribes two handlers to ObjectiveSuccessEvent. The starting
 * objective, once only, waits TimeToShowFirstGhost plus 3 s and then clears the spawner's
 * IsShowingFirstGhost, which lets random spawning begin. Each time the door objective succeeds, a
 * clip plays and both left and right running ghosts spawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostSpawnScenario : MonoBehaviour
{
    private GhostSpawner _ghostSpawner;
    public ItemPopup _ItemPopup;
    public AudioClip _ghostSpawnClip;
    public AudioSource _ghostAudioSource;
    public PB.MISSIONS StartingMission;
    public PB.OBJECTIVES ObjectiveMission;
    private string strMission;
    private string strObjective;
    public PB.MISSIONS GhostDoorMission;
    public PB.OBJECTIVES GhostDoorObjective;
    private string strGhostDoorMission;
    private string strGhostDoorObjective;
    public float TimeToShowFirstGhost = 2f;
    public int numberOfItemNeedActivated = 2;
    public bool IsSpawning = true;

    void Start()
    {
        // Events carry string ids, so enum values are compared by name. Enum.GetName returns null
        // for a value the enum does not define.
        strMission = System.Enum.GetName(typeof(PB.MISSIONS), StartingMission);
        strObjective = System.Enum.GetName(typeof(PB.OBJECTIVES), ObjectiveMission);

        strGhostDoorMission = System.Enum.GetName(typeof(PB.MISSIONS), GhostDoorMission);
        strGhostDoorObjective = System.Enum.GetName(typeof(PB.OBJECTIVES), GhostDoorObjective);
        _ghostSpawner = this.GetComponent<GhostSpawner>();
        EventManager.Instance.AddListener<ObjectiveSuccessEvent>(SpawnFirstGhost);
        EventManager.Instance.AddListener<ObjectiveSuccessEvent>(SpawnGhostOnDoorOpen);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
        }
    }

    public void SpawnFirstGhost(ObjectiveSuccessEvent _event)
    {
        if(_event.MissionId == strMission && _event.ObjectiveId == strObjective && IsSpawning)
        {            
            StartCoroutine(ShowFirstGhost());
            // Clearing IsSpawning stops later matching events from starting the sequence again.
            IsSpawning = false;
        }
    }

    public void SpawnGhostOnDoorOpen(ObjectiveSuccessEvent _event)
    {
        if (_event.MissionId == strGhostDoorMission && _event.ObjectiveId == strGhostDoorObjective)
        {
            Debug.Log("Ghost Door Spawn");
            _ghostAudioSource.clip = _ghostSpawnClip;
            _ghostAudioSource.Play();
            // SpawnRunningGhost uses the enum value as a RunningGhost index, so LEFT and RIGHT
            // must be valid indices.
            _ghostSpawner.SpawnRunningGhost(GhostRunningPosition.LEFT);
            _ghostSpawner.SpawnRunningGhost(GhostRunningPosition.RIGHT);
        }
    }

    IEnumerator ShowFirstGhost()
    {
        yield return new WaitForSeconds(TimeToShowFirstGhost);
        Debug.Log("FIRST GHOST");
        yield return new WaitForSeconds(3f);
        FinishFirstScenario();
    }

    public void FinishFirstScenario()
    {
        // Removing a handler that was never added has no effect. FirstGhost must carry a
        // GhostFrontAwal component.
        _ghostSpawner.FirstGhost.GetComponent<GhostFrontAwal>().OnDie -= new GhostFrontAwal.GhostAction(FinishFirstScenario);
        // Until this flag is cleared, GhostSpawner.Update returns before counting down.
        _ghostSpawner.IsShowingFirstGhost = false;
    }
}
