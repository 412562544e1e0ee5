using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sounds by name from Resources/Sounds, each through its own AudioSource kept per name.
/// The scene's AudioManager is the Instance while its scene lives; a scene without one gets one
/// made on first use.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager _Instance;
    private Dictionary<string, AudioSource> _Sources = new Dictionary<string, AudioSource>();
    private Dictionary<string, IEnumerator> _Fades = new Dictionary<string, IEnumerator>();

    /// <summary>
    /// Sounds that loop when started with Play(name), such as the car's ambience.
    /// </summary>
    public string[] LoopingSounds = { "Ambience" };

    public static AudioManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<AudioManager>();
            }

            if (_Instance == null)
            {
                _Instance = new GameObject("AudioManager").AddComponent<AudioManager>();
            }

            return _Instance;
        }
    }

    void Awake()
    {
        // The newest manager takes over, so a scene's own manager wins over one kept from before.
        _Instance = this;
    }

    /// <summary>
    /// Plays the sound from the start at full volume; it loops only if LoopingSounds names it.
    /// </summary>
    public void Play(string name)
    {
        Play(name, Array.IndexOf(LoopingSounds, name) >= 0);
    }

    public void Play(string name, bool loop)
    {
        AudioSource source = GetSource(name);
        if (source == null) return;
        StopFade(name);
        source.loop = loop;
        source.volume = 1f;
        source.Play();
    }

    public void Stop(string name)
    {
        AudioSource source = GetSource(name);
        if (source == null) return;
        StopFade(name);
        source.Stop();
    }

    public bool IsPlaying(string name)
    {
        AudioSource source;
        return _Sources.TryGetValue(name, out source) && source.isPlaying;
    }

    /// <summary>
    /// Sets the sound looping at volume 0 (starting it if silent) and raises it to 1 over seconds.
    /// </summary>
    public void FadeIn(string name, float seconds)
    {
        AudioSource source = GetSource(name);
        if (source == null) return;
        source.loop = true;
        source.volume = 0f;
        if (!source.isPlaying) source.Play();
        StartFade(name, FadeRoutine(source, 1f, seconds));
    }

    /// <summary>
    /// Lowers the sound to 0 over seconds, then stops it.
    /// </summary>
    public void FadeOut(string name, float seconds)
    {
        AudioSource source = GetSource(name);
        if (source == null) return;
        StartFade(name, FadeRoutine(source, 0f, seconds));
    }

    /// <summary>
    /// The clip is loaded once per name; an unknown name warns each time and gives null.
    /// </summary>
    private AudioSource GetSource(string name)
    {
        AudioSource source;
        if (!_Sources.TryGetValue(name, out source))
        {
            AudioClip clip = Resources.Load<AudioClip>("Sounds/" + name);
            if (clip == null)
            {
                Debug.LogWarning("AudioManager: no sound named " + name);
                return null;
            }
            source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            _Sources[name] = source;
        }
        return source;
    }

    // A new fade, Play or Stop ends the running fade of that sound, so two never fight.
    private void StartFade(string name, IEnumerator fade)
    {
        StopFade(name);
        _Fades[name] = fade;
        StartCoroutine(fade);
    }

    private void StopFade(string name)
    {
        IEnumerator fade;
        if (_Fades.TryGetValue(name, out fade))
        {
            StopCoroutine(fade);
            _Fades.Remove(name);
        }
    }

    private IEnumerator FadeRoutine(AudioSource source, float target, float seconds)
    {
        float start = source.volume;
        for (float time = 0f; time < seconds; time += Time.deltaTime)
        {
            source.volume = Mathf.Lerp(start, target, time / seconds);
            yield return null;
        }
        source.volume = target;
        if (target == 0f) source.Stop();
    }
}
