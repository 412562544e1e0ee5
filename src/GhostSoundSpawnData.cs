/*
 * Inspector data for one ghost sound: start and end GhostSoundPosition, moving and looping flags,
 * a clip and a random-clip flag.
 */
using UnityEngine;

[System.Serializable]
public class GhostSoundSpawnData
{
    public GhostSoundPosition FirstPosition;
    public bool IsMoving;
    public GhostSoundPosition LastPosition;
    public bool IsRandomAudioClip;
    public bool IsLooping;
    public AudioClip _audioClip; 
}
