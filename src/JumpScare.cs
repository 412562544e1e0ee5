/*
 * Plays a Spine jump-scare animation when a JumpScareEvent arrives, choosing the opening or
 * closing animation by the event's type. It raises the start panic effect event before the
 * animation and the stop event after it. The skeleton stays hidden except while the animation
 * plays.
 */
using Spine;
using Spine.Unity;
using UnityEngine;


public class JumpScare : MonoBehaviour
{
    public enum Type{
        Opening,Closing
    }
    public SkeletonAnimation jumpScare;
    public string OpeningAnimationName;
    public string ClosingAnimationName;
    public float ShakeDuration;
    void Start()
    {
        EventManager.Instance.AddListener<JumpScareEvent>(StartJumpScare);
        jumpScare.gameObject.SetActive(false);
    }
    private void StartJumpScare(JumpScareEvent e){
        
        EventManager.Instance.TriggerEvent(new StartPanicEffectEvent());
        jumpScare.gameObject.SetActive(true);
		if (e.Type == Type.Opening)
		{
			jumpScare.state.SetAnimation(0, OpeningAnimationName, false);
            SoundManager.PlaySoundEffectOneShot("jumpscare_1");
		}
		else if (e.Type == Type.Closing)
		{
			jumpScare.state.SetAnimation(0, ClosingAnimationName, false);
            SoundManager.PlaySoundEffectOneShot("jumpscare_1");
		}
		// Removed again in FinishAnimation so that handlers do not pile up across scares.
		jumpScare.state.End += FinishAnimation;
    }

    private void FinishAnimation(Spine.AnimationState state, int trackIndex){
        EventManager.Instance.TriggerEvent(new StopPanicEffectEvent());
        jumpScare.state.End -= FinishAnimation;
        jumpScare.gameObject.SetActive(false);
    }
}
