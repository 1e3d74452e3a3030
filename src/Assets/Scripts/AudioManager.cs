/*
 * Plays sound effects and background music through one lazily created, persistent object that
 * holds two AudioSources: sounds play one-shot on the first, music on the second. Both check the
 * player's settings before playing, and music is not restarted when the same clip is already
 * playing.
 */
using UnityEngine;

/// <summary>
/// 声音编号
/// </summary>
public class AUDIO
{
    public const int UI_UPGRADE_BTN_CLICK = 0;
    public const int UI_PLAY_BTN_CLICK = 5;
}

/// <summary>
/// 音效和背景音乐
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager _current;
    private AudioSource soundSource;
    private AudioSource musicSource;

    public static AudioManager Current
    {
        get
        {
            // The first access builds the object, and DontDestroyOnLoad keeps it and its sources
            // across scene loads.
            if (_current == null)
            {
                GameObject audioGO = new GameObject("AudioManager");
                _current = audioGO.AddComponent<AudioManager>();
                _current.soundSource = audioGO.AddComponent<AudioSource>();
                _current.musicSource = audioGO.AddComponent<AudioSource>();
                DontDestroyOnLoad(audioGO);
            }
            return _current;
        }
    }

    public void PlaySound(int index)
    {
        if (Config.Settings.SoundOpen)
        {
            // The index is appended to Config.AudiosPath, so AUDIO.UI_PLAY_BTN_CLICK loads the
            // clip at that path followed by 5.
            soundSource.PlayOneShot(Resources.Load<AudioClip>(Config.AudiosPath + index));
        }
    }

    /// <summary>
    /// 播放背景音乐,已经在播放时不重新开始
    /// </summary>
    public void PlayMusic(string path, bool loop)
    {
        // Turning music off in the settings does not stop music that is already playing; it only
        // keeps new music from starting.
        if (!Config.Settings.MusicOpen || (musicSource.isPlaying && musicSource.clip.name == path))
        {
            return;
        }
        musicSource.clip = Resources.Load<AudioClip>(path);
        musicSource.loop = loop;
        musicSource.Play();
    }

    public void StopMusic(string path)
    {
        if (musicSource.isPlaying && musicSource.clip.name == path)
        {
            musicSource.Stop();
        }
    }
}
