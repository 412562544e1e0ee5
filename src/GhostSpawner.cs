/*
 * Drives random ghost scares. Once IsShowingFirstGhost is cleared, and while IsChecking is true,
 * Update counts _TimeWait down from (1 − story progression) × 30 s. At zero it rebuilds
 * ActiveGhostLocs, picks a sound, running ghost or ghost according to which band SpawnCounter
 * falls in, and stops checking. The spawned sound player or ghost later calls FinishSpawning,
 * which re-arms the countdown and increments SpawnCounter, so one scare runs at a time. Where each
 * scare appears depends on the player's current camera facing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records which kind of action the spawner started last.
/// </summary>
public enum ActionType
{
    NONE,
    SHOWING_SOUND,
    SHOWING_GHOST,
    SHOWING_RUNNING_GHOST
}

[System.Serializable]
public class SpawnRange
{
    public int min;
    public int max;
}

public class GhostSpawner : MonoBehaviour
{
    private PlayerCameraLookDetection _PlayerCameraLook;
    public bool IsChecking = true;
    public bool IsShowingFirstGhost = true;
    /// <summary>
    /// Counts finished actions. Its value selects the band used by CalculateToSpawn.
    /// </summary>
    public int SpawnCounter;

    public ActionType GhostActionType;

    public SpawnRange rangeAwal;
    public SpawnRange rangeMedium;
    public SpawnRange rangeAkhir;

    public AudioSource GhostSoundAudio;
    public AudioSource GhostSoundAudioForFinish;

    public GameObject FirstGhost;
    public Ghost[] RunningGhost;
    public AudioClip[] GhostSounds;
    public GameObject[] GhostSoundPositions;
    public Ghost[] Ghosts;
    public float TimeToWaitSpawnGhost;
    public StoryProgression _storyProgression;
    /// <summary>
    /// Rebuilt on every spawn attempt and used by ShowingGhost to pick a location.
    /// </summary>
    public List<GhostLocation> ActiveGhostLocs = new List<GhostLocation>();

    public float LimitProgressionToSpawn;
    public AudioClip[] finishSpawningClimaxClips;

    /// <summary>
    /// Seconds left before the next spawn attempt.
    /// </summary>
    public float _TimeWait = 10f;

    private void Start()
    {
        _PlayerCameraLook = GetComponentInChildren<PlayerCameraLookDetection>();
        IsChecking = true;
        // Example: Progression 0.25 gives 0.75 × 30 = 22.5 s. Progression 1 gives 0, so a spawn
        // happens on the first checked frame.
        float progression = 1f - _storyProgression.Progression;
        _TimeWait = progression * 30f;
    }

    private void Update()
    {
        if (IsShowingFirstGhost)
            return;
        if (!IsChecking)
            return;
        CalculateToSpawn();
    }

    private void CalculateToSpawn()
    {
        // Time is only consumed while Update lets this run, that is, after the first ghost and
        // while checking.
        _TimeWait -= Time.deltaTime;
        if(_TimeWait <= 0)
        {
            ActiveGhostLocs.Clear();
            for (int i = 0; i < Ghosts.Length; i++)
            {
                bool sama = false;
                // A ghost's location is listed only if it matches none of the story's
                // ActiveLocations. Two ghosts sharing a location add it twice.
                for (int j = 0; j < _storyProgression.ActiveLocations.Length; j++)
                {
                    if (Ghosts[i]._GhostLocation == _storyProgression.ActiveLocations[j])
                        sama = true;
                }
                if (!sama)
                    ActiveGhostLocs.Add(Ghosts[i]._GhostLocation);
            }

            // The bands are tested in order and the first match wins, so overlapping ranges favour
            // the earlier band. A counter in no band spawns nothing.
            if (SpawnCounter >= rangeAwal.min && SpawnCounter <= rangeAwal.max) {
                ShowingGhostSound();
            }

            else if (SpawnCounter >= rangeMedium.min && SpawnCounter <= rangeMedium.max) {
                // Three of five entries are 0, giving a 60% chance of a sound and 40% of a running
                // ghost.
                int[] choice = { 0,1, 0,1, 0 };
                // Unity's integer Random.Range excludes the maximum, so every entry can be drawn.
                int index = Random.Range(0, choice.Length);
                if (choice[index] == 0)
                    ShowingGhostSound();
                else
                    ShowingRunningGhost();
            }

            else if (SpawnCounter >= rangeAkhir.min)
            {
                // Five of the fifteen entries are 0 (a sound, one third) and ten are 2 (a ghost,
                // two thirds).
                int[] choice = { 0,2,2,2,0,2,0,2,0,2,2,2,0,2,2 };
                int index = Random.Range(0, choice.Length);
                if (choice[index] == 0)
                    ShowingGhostSound();
                else if (choice[index] == 1)
                    ShowingRunningGhost();
                else { ShowingGhost(); Debug.Log("Spawning Ghost"); }
            }

            // Checking stays off until FinishSpawning turns it back on.
            IsChecking = false;
        }
        
    }

    private void ShowingGhostSound()
    {
        GhostActionType = ActionType.SHOWING_SOUND;
        // The draw yields 0 to 4, so GhostSounds needs at least five clips.
        int SoundIndex = Random.Range(0, 5);
        // A random position is kept only for facings not listed below. Each listed facing replaces
        // it with one of a fixed set of indices.
        int SoundPositionIndex = Random.Range(0, GhostSoundPositions.Length);
        bool IsMoving = false;
        Vector3 TargetPosition = Vector3.zero;
        if (_PlayerCameraLook._CameraLook == CameraLookPosition.FRONT || _PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_DOWN || _PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_DOWN_LEFT || _PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_DOWN_RIGHT)
        {
            int[] idxPossibleSoundInFront = { 1, 3, 2 };
            SoundPositionIndex = idxPossibleSoundInFront[Random.Range(0, idxPossibleSoundInFront.Length)];
        }
        else if (_PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_LEFT)
        {
            int[] idxPossibleSoundInFront = { 1, 0, 2 };
            SoundPositionIndex = idxPossibleSoundInFront[Random.Range(0, idxPossibleSoundInFront.Length)];
        }
        else if (_PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_RIGHT)
        {
            int[] idxPossibleSoundInFront = { 1, 0, 3 };
            SoundPositionIndex = idxPossibleSoundInFront[Random.Range(0, idxPossibleSoundInFront.Length)];
        }
        else if (_PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_UP)
        {
            int[] idxPossibleSoundInFront = { 1, 0, 3, 2 };
            SoundPositionIndex = idxPossibleSoundInFront[Random.Range(0, idxPossibleSoundInFront.Length)];
        }
        else if (_PlayerCameraLook._CameraLook == CameraLookPosition.BACK || _PlayerCameraLook._CameraLook == CameraLookPosition.BACK_LEFT_DOWN)
        {
            int[] idxPossibleSoundInFront = { 0, 2 };
            SoundPositionIndex = idxPossibleSoundInFront[Random.Range(0, idxPossibleSoundInFront.Length)];
        }
        else if (_PlayerCameraLook._CameraLook == CameraLookPosition.BACK_RIGHT || _PlayerCameraLook._CameraLook == CameraLookPosition.BACK_RIGHT_DOWN)
        {
            int[] idxPossibleSoundInFront = { 0, 3 };
            SoundPositionIndex = idxPossibleSoundInFront[Random.Range(0, idxPossibleSoundInFront.Length)];
        }

        // Positions 2 and 3 are each other's targets. From either one, a coin flip decides whether
        // the sound travels to the other.
        if (SoundPositionIndex == 2 || SoundPositionIndex == 3)
        {
            int choice = Random.Range(0, 2);
            if (choice == 1)
                IsMoving = true;
            if(SoundPositionIndex == 2)
            {
                TargetPosition = GhostSoundPositions[3].transform.localPosition;
            }
            else if (SoundPositionIndex == 3)
            {
                TargetPosition = GhostSoundPositions[2].transform.localPosition;
            }
        }

        // The sound loops and lasts 3 s when it stays put. A moving sound ignores that time and
        // ends on arrival.
        GhostSoundAudio.GetComponent<GhostSoundPlayer>().SetToSpawn(GhostSoundPositions[SoundPositionIndex], GhostSoundPositions[SoundPositionIndex].transform.localPosition, GhostSounds[SoundIndex], 3f, true, IsMoving, TargetPosition);
    }

    private void ShowingRunningGhost()
    {
        GhostActionType = ActionType.SHOWING_RUNNING_GHOST;
        // A random index survives only for facings not listed. FRONT_DOWN_RIGHT matches the first
        // test, so it gets index 1.
        int RunningGhostIndex = Random.Range(0, RunningGhost.Length);
        if (_PlayerCameraLook._CameraLook == CameraLookPosition.FRONT || _PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_DOWN || _PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_DOWN_RIGHT || _PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_UP)
        {
            int[] idxPossibleGhostInFront = { 1 };
            RunningGhostIndex = idxPossibleGhostInFront[Random.Range(0, idxPossibleGhostInFront.Length)];
        }
        else if (_PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_LEFT || _PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_DOWN_LEFT || _PlayerCameraLook._CameraLook == CameraLookPosition.BACK || _PlayerCameraLook._CameraLook == CameraLookPosition.BACK_LEFT_DOWN)
        {
            int[] idxPossibleGhostInFront = { 2 };
            RunningGhostIndex = idxPossibleGhostInFront[Random.Range(0, idxPossibleGhostInFront.Length)];
        }
        else if (_PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_RIGHT || _PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_DOWN_RIGHT || _PlayerCameraLook._CameraLook == CameraLookPosition.BACK_RIGHT || _PlayerCameraLook._CameraLook == CameraLookPosition.BACK_RIGHT_DOWN)
        {
            int[] idxPossibleGhostInFront = { 0 };
            RunningGhostIndex = idxPossibleGhostInFront[Random.Range(0, idxPossibleGhostInFront.Length)];
        }
        RunningGhost[RunningGhostIndex].gameObject.SetActive(true);
        // Each RunningGhost entry needs a GhostRun component to start its run.
        RunningGhost[RunningGhostIndex].GetComponent<GhostRun>().SetActiveRunningGhost();
    }

    public void SpawnRunningGhost(GhostRunningPosition _ghostRunPos)
    {
        // The enum value is used directly as the RunningGhost index.
        int RunningGhostIndex = (int)_ghostRunPos;
        RunningGhost[RunningGhostIndex].gameObject.SetActive(true);
        RunningGhost[RunningGhostIndex].GetComponent<GhostRun>().SetActiveRunningGhost();
    }

    private void ShowingGhost()
    {
        GhostActionType = ActionType.SHOWING_GHOST;
        // A random location from ActiveGhostLocs, as its Ghosts index; every listed facing
        // replaces it with a fixed index.
        int GhostIndex = (int)ActiveGhostLocs[Random.Range(0, ActiveGhostLocs.Count)];
        if(_PlayerCameraLook._CameraLook == CameraLookPosition.FRONT)
        {
            int[] idxPossibleGhostInFront = { 0, 2, 1 };
            GhostIndex = idxPossibleGhostInFront[Random.Range(0, idxPossibleGhostInFront.Length)];
        }
        else if (_PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_UP)
        {
            int[] idxPossibleGhostInFront = { 0, 2, 1 };
            GhostIndex = idxPossibleGhostInFront[Random.Range(0, idxPossibleGhostInFront.Length)];
        }
        else if (_PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_DOWN)
        {
            int[] idxPossibleGhostInFront = { 0, 2, 1 };
            GhostIndex = idxPossibleGhostInFront[Random.Range(0, idxPossibleGhostInFront.Length)];
        }
        else if (_PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_LEFT || _PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_DOWN_LEFT)
        {
            int[] idxPossibleGhostInFront = { 2 };
            GhostIndex = idxPossibleGhostInFront[Random.Range(0, idxPossibleGhostInFront.Length)];
        }
        else if (_PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_RIGHT || _PlayerCameraLook._CameraLook == CameraLookPosition.FRONT_DOWN_RIGHT)
        {
            int[] idxPossibleGhostInFront = { 1 };
            GhostIndex = idxPossibleGhostInFront[Random.Range(0, idxPossibleGhostInFront.Length)];
        }
        else if (_PlayerCameraLook._CameraLook == CameraLookPosition.BACK || _PlayerCameraLook._CameraLook == CameraLookPosition.BACK_LEFT_DOWN)
        {
            int[] idxPossibleGhostInFront = { 4 };
            GhostIndex = idxPossibleGhostInFront[Random.Range(0, idxPossibleGhostInFront.Length)];
        }
        else if (_PlayerCameraLook._CameraLook == CameraLookPosition.BACK_RIGHT || _PlayerCameraLook._CameraLook == CameraLookPosition.BACK_RIGHT_DOWN)
        {
            int[] idxPossibleGhostInFront = { 3 };
            GhostIndex = idxPossibleGhostInFront[Random.Range(0, idxPossibleGhostInFront.Length)];
        }
        // SpawnEnemyIn indexes Ghosts by the location value again, so each ghost must sit at the
        // index equal to its own location.
        SpawnEnemyIn(Ghosts[GhostIndex]._GhostLocation);
    }

    private void SpawnEnemyIn(GhostLocation location)
    {
        Ghosts[(int)location].gameObject.SetActive(true);
        // Only NONE and FRONT get their own sounds. Every other location plays "Ghost Inside".
        if(location == GhostLocation.NONE)
        {
            AudioManager.Instance.Play("Ghost Sudden");
        }
        else if(location == GhostLocation.FRONT)
        {
            AudioManager.Instance.Play("Ghost Lari");
        }
        else if (location == GhostLocation.UP)
        {
            AudioManager.Instance.Play("Ghost Inside");
        }
        else if(location == GhostLocation.DOWN)
        {
            AudioManager.Instance.Play("Ghost Inside");
        }
        else
        {
            AudioManager.Instance.Play("Ghost Inside");
        }
    }

    private void CheckingCameraLook()
    {
        CameraLookPosition _cameraLook = _PlayerCameraLook._CameraLook;
        if (_cameraLook == CameraLookPosition.FRONT)
        {

        }
    }

    /// <summary>
    /// Called when a sound or ghost finishes. It uses the same formula as Start but re-reads
    /// progression, so story progress shortens later waits.
    /// </summary>
    public void FinishSpawning()
    {
        IsChecking = true;
        float progression = 1f - _storyProgression.Progression;
        _TimeWait = progression * 30f;
        if(GhostActionType == ActionType.SHOWING_GHOST)
        {
        }
        // Example: with rangeAwal 0 to 2, the first three finished actions keep the spawner in the
        // sound-only band.
        SpawnCounter++;
    }

    IEnumerator SetUnEnableSoundFinish()
    {
        yield return new WaitForSeconds(3f);
        // Switches the finish audio source off 3 s after this coroutine starts.
        GhostSoundAudioForFinish.enabled = false;
    }
}
