// Stand-in for Unity's UnityEngine audio (not the real engine): AudioSource keeps time and prints
// "[sound] CLIP" through EngineHost.Output on each Play/PlayOneShot; AudioClip is a name and a
// length; AudioListener does nothing. No sound is made.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static partial class EngineHost
{
    /// <summary>Names of the clips playing now (sources and one-shots), not Unity API.</summary>
    public static IReadOnlyList<string> PlayingSounds => AudioSource.Playing();
}

public class AudioClip : Object
{
    public const float DefaultLength = 2f;
    public float length { get; private set; }

    /// <summary>Placeholder clip of a name and a length in seconds (not Unity API).</summary>
    public AudioClip(string name, float length = DefaultLength) { this.name = name; this.length = length; }

    /// <summary>Length of a RIFF/WAVE file in seconds, or null when the file is not one.</summary>
    internal static float? WavLength(string file)
    {
        try
        {
            byte[] b = File.ReadAllBytes(file);
            if (b.Length < 12 || BitConverter.ToUInt32(b, 0) != 0x46464952 || BitConverter.ToUInt32(b, 8) != 0x45564157) return null;
            int byteRate = 0, pos = 12;
            while (pos + 8 <= b.Length)
            {
                string id = System.Text.Encoding.ASCII.GetString(b, pos, 4);
                int size = BitConverter.ToInt32(b, pos + 4);
                if (id == "fmt " && pos + 16 <= b.Length) byteRate = BitConverter.ToInt32(b, pos + 16);
                if (id == "data") return byteRate > 0 ? size / (float)byteRate : (float?)null;
                pos += 8 + size + (size & 1);
            }
        }
        catch (IOException) { }
        return null;
    }
}

public class AudioListener : Behaviour
{
    public static float volume = 1f;
    public static bool pause;
}

public class AudioSource : Behaviour
{
    static readonly List<AudioSource> sounding = new List<AudioSource>();
    static readonly List<(AudioClip clip, float left)> atPoint = new List<(AudioClip, float)>();

    public AudioClip clip;
    public bool loop;
    public float volume = 1f;
    public float pitch = 1f;
    public bool playOnAwake = true;

    bool playing, paused;
    float position;
    int startFrame = -1;
    AudioClip startClip;
    readonly List<(AudioClip clip, float left)> shots = new List<(AudioClip, float)>();

    public bool isPlaying => (playing && !paused) || shots.Count > 0;
    public float time { get { return position; } set { position = Math.Max(0f, value); } }

    /// <summary>Plays clip when the source becomes enabled with playOnAwake set.</summary>
    internal override void EngineEnable() { if (playOnAwake && clip != null) Play(); }
    internal override void EngineDisable() => Stop();

    public void Play()
    {
        if (clip == null) return;
        if (!enabledState) { Debug.LogWarning("Can not play a disabled audio source"); return; }
        // A second Play of the same clip in the same frame restarts it without a new "[sound]".
        bool restart = playing && startClip == clip && startFrame == EngineHost.frame;
        playing = true;
        paused = false;
        position = 0f;
        startFrame = EngineHost.frame;
        startClip = clip;
        if (!sounding.Contains(this)) sounding.Add(this);
        if (!restart) EngineHost.Output("[sound] " + clip.name);
    }

    public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
    public void PlayOneShot(AudioClip clip, float volumeScale)
    {
        if (clip == null) return;
        if (!enabledState) { Debug.LogWarning("Can not play a disabled audio source"); return; }
        shots.Add((clip, clip.length));
        if (!sounding.Contains(this)) sounding.Add(this);
        EngineHost.Output("[sound] " + clip.name);
    }

    public void Stop() { playing = false; paused = false; position = 0f; shots.Clear(); }

    internal static void Advance(float dt)
    {
        foreach (AudioSource s in sounding.ToArray())
        {
            if (s.destroyed) { s.playing = false; s.shots.Clear(); }
            if (s.playing && !s.paused && s.clip != null)
            {
                s.position += dt * Math.Abs(s.pitch);
                if (s.position >= s.clip.length)
                {
                    if (s.loop && s.clip.length > 0f) s.position %= s.clip.length;
                    else { s.playing = false; s.position = 0f; }
                }
            }
            for (int i = s.shots.Count - 1; i >= 0; i--)
            {
                float left = s.shots[i].left - dt;
                if (left <= 0f) s.shots.RemoveAt(i);
                else s.shots[i] = (s.shots[i].clip, left);
            }
            if (!s.playing && s.shots.Count == 0) sounding.Remove(s);
        }
        for (int i = atPoint.Count - 1; i >= 0; i--)
        {
            float left = atPoint[i].left - dt;
            if (left <= 0f) atPoint.RemoveAt(i);
            else atPoint[i] = (atPoint[i].clip, left);
        }
    }

    internal static List<string> Playing()
    {
        var names = new List<string>();
        foreach (AudioSource s in sounding)
        {
            if (s.destroyed) continue;
            if (s.playing && !s.paused && s.clip != null) names.Add(s.clip.name);
            names.AddRange(s.shots.Select(x => x.clip.name));
        }
        names.AddRange(atPoint.Select(x => x.clip.name));
        return names;
    }

    internal static void ResetState() { sounding.Clear(); atPoint.Clear(); }
}
