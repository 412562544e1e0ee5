// Stand-in for Unity's UnityEngine audio (not the real engine): AudioSource keeps time and prints
// "[sound] CLIP" through EngineHost.Output on each Play; AudioClip is a name and a length. No sound
// is made.
using System.Collections.Generic;

namespace UnityEngine;

public class AudioClip : Object
{
    public const float DefaultLength = 2f;
    public float length { get; private set; }

    /// <summary>Placeholder clip of a name and a length in seconds (not Unity API).</summary>
    public AudioClip(string name, float length) { this.name = name; this.length = length; }
}

public class AudioSource : Behaviour
{
    static readonly List<AudioSource> sounding = new List<AudioSource>();

    public AudioClip clip;
    public bool loop;
    public float volume = 1f;

    bool playing;
    float position;
    int startFrame = -1;
    AudioClip startClip;

    public bool isPlaying => playing;

    /// <summary>Plays clip when the source becomes enabled (Unity's playOnAwake).</summary>
    internal override void EngineEnable() { if (clip != null) Play(); }
    internal override void EngineDisable() => Stop();

    public void Play()
    {
        if (clip == null) return;
        if (!enabledState) { Debug.LogWarning("Can not play a disabled audio source"); return; }
        // A second Play of the same clip in the same frame restarts it without a new "[sound]".
        bool restart = playing && startClip == clip && startFrame == EngineHost.frame;
        playing = true;
        position = 0f;
        startFrame = EngineHost.frame;
        startClip = clip;
        if (!sounding.Contains(this)) sounding.Add(this);
        if (!restart) EngineHost.Output("[sound] " + clip.name);
    }

    public void Stop() { playing = false; position = 0f; }

    internal static void Advance(float dt)
    {
        foreach (AudioSource s in sounding.ToArray())
        {
            if (s.destroyed) s.playing = false;
            if (s.playing && s.clip != null)
            {
                s.position += dt;
                if (s.position >= s.clip.length)
                {
                    if (s.loop && s.clip.length > 0f) s.position %= s.clip.length;
                    else { s.playing = false; s.position = 0f; }
                }
            }
            if (!s.playing) sounding.Remove(s);
        }
    }

    internal static void ResetState() { sounding.Clear(); }
}
