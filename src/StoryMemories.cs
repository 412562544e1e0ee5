/*
 * When a MemoryEvent names an index, shows the matching memory sprite over a background with a
 * glitch camera effect. MemoryCoroutine plays two audio clips, shows the sprite, and then runs the
 * glitch in three phases. First comes a full glitch for _Duration, then the effect is off for
 * twice that, then a full glitch again for _Duration. Finally it hides everything and stops the
 * audio. With the default 0.5 seconds, a memory lasts 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoryMemories : MonoBehaviour
{
	[SerializeField]
	protected CC_Glitch _GlitchEffect;
	[SerializeField]
	protected SpriteRenderer _Background;
	[SerializeField]
	protected SpriteRenderer[] _Memories;
	[SerializeField]
	protected float _Duration = 0.5f;

	// Use this for initialization
	void Start()
	{
		// The CC_Glitch found on this object or a parent replaces any value set in the inspector.
		_GlitchEffect = GetComponentInParent<CC_Glitch>();
		EventManager.Instance.AddListener<MemoryEvent>(OnMemoryEvent);
	}

	private IEnumerator TestMemory()
	{
		int i = 0;
		// Cycles through memories 0 to 3, waiting 2 seconds before and after starting each one.
		while (i < 4)
		{
			yield return new WaitForSeconds(2f);
			StartMemory(i);
			yield return new WaitForSeconds(2f);
			i += 1;
		}
	}

	private void OnDestroy()
	{
		if (EventManager.Instance)
		{
			EventManager.Instance.RemoveListener<MemoryEvent>(OnMemoryEvent);
		}
	}

	private void OnMemoryEvent(MemoryEvent ev)
	{
		StartMemory(ev.Memory);
	}

	public void StartMemory(int index)
	{
		// Out-of-range indices, including negative ones from an event, are ignored.
		if (index < 0 || index >= _Memories.Length)
			return;

		StartCoroutine(MemoryCoroutine(index));
	}

	private void BeginMemoryGlitch()
	{
		_GlitchEffect.mode = CC_Glitch.Mode.Complete;
		_GlitchEffect.interferencesSettings.speed = 10;
		_GlitchEffect.interferencesSettings.density = 10;
		_GlitchEffect.interferencesSettings.maxDisplacement = 3;
		_GlitchEffect.tearingSettings.speed = 1.5f;
		_GlitchEffect.enabled = true;
	}

	private void EndMemoryGlitch()
	{
		// Leaves the component disabled but set to lighter interference values; tearing speed
		// keeps the value set in BeginMemoryGlitch.
		_GlitchEffect.enabled = false;
		_GlitchEffect.mode = CC_Glitch.Mode.Interferences;
		_GlitchEffect.interferencesSettings.speed = 10;
		_GlitchEffect.interferencesSettings.density = 8;
		_GlitchEffect.interferencesSettings.maxDisplacement = 1;
	}

	private IEnumerator MemoryCoroutine(int index)
	{
		AudioManager.Instance.Play("Ghost Glitch");
		AudioManager.Instance.Play("Ghost Story");
		_Background.enabled = true;
		_Memories[index].enabled = true;
		BeginMemoryGlitch();
		yield return new WaitForSeconds(_Duration);
		EndMemoryGlitch();
		yield return new WaitForSeconds(_Duration * 2);
		BeginMemoryGlitch();
		yield return new WaitForSeconds(_Duration);
		_Background.enabled = false;
		_Memories[index].enabled = false;
		EndMemoryGlitch();
		AudioManager.Instance.Stop("Ghost Story");
		AudioManager.Instance.Stop("Ghost Glitch");
	}
}
