/*
 * Reacts to this object's renderer entering camera view. The first sighting plays a ghost sound
 * and starts a three-second timer that hides the object, firing an opening jump scare if it is
 * still visible then. Separately, staying in view for TimeForJumpCare seconds fires the scare and
 * hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostFadeOnBeenSeen : MonoBehaviour {
    private bool _HasSeen;
    private bool _StillSeen;
    public float TimeForJumpCare = 2f;
    private void Start()
    {
        _HasSeen = false;
    }
    void OnBecameVisible(){
        if(!_StillSeen){
            _StillSeen = true;
            // Started by name so OnBecameInvisible can stop it with the same string.
            StartCoroutine("ReadyForJumpScare");
        }
        if(!_HasSeen){
            _HasSeen = true;
            SoundManager.PlaySoundEffect("badend_ghost_1");
            StartCoroutine(WaitAndStartFade());
        }
        
    }
    void OnBecameInvisible(){
        _StillSeen = false;
        StopCoroutine("ReadyForJumpScare");
    }

    IEnumerator WaitAndStartFade(){
        yield return new WaitForSeconds(3f);
        if(_StillSeen){
            EventManager.Instance.TriggerEvent(new JumpScareEvent(JumpScare.Type.Opening));
        }
        gameObject.SetActive(false);
    }

    IEnumerator ReadyForJumpScare(){
        yield return new WaitForSeconds(TimeForJumpCare);
        EventManager.Instance.TriggerEvent(new JumpScareEvent(JumpScare.Type.Opening));
        gameObject.SetActive(false);
    }
}
