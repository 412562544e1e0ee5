using UnityEngine;

/// <summary>
/// Background music and sound effects by name, handed on to AudioManager. The music has its own
/// AudioManager kept across scene loads, so it goes on from the menu to the credits and back.
/// </summary>
public static class SoundManager
{
    private static AudioManager _Music;
    private static string _MusicName;

    public static void PlayBackgroundMusic(string name, bool loop)
    {
        if (_Music == null)
        {
            _Music = new GameObject("BackgroundMusic").AddComponent<AudioManager>();
            Object.DontDestroyOnLoad(_Music.gameObject);
        }
        // Another track stops, so only one music plays at a time.
        if (_MusicName != null && _MusicName != name) _Music.Stop(_MusicName);
        _MusicName = name;
        _Music.Play(name, loop);
    }

    public static bool IsBackgroundMusicPlaying()
    {
        return _Music != null && _Music.IsPlaying(_MusicName);
    }

    public static void FadeBackgroundMusicOut(float seconds)
    {
        if (_Music != null) _Music.FadeOut(_MusicName, seconds);
    }

    public static void PlaySoundEffect(string name)
    {
        AudioManager.Instance.Play(name);
    }

    public static void StopSoundEffect(string name)
    {
        AudioManager.Instance.Stop(name);
    }

    public static void PlaySoundEffectOneShot(string name)
    {
        AudioManager.Instance.Play(name, false);
    }
}
