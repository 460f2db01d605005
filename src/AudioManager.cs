/*
 * Keeps one background track and any number of named sounds, each a Sound wrapping its own
 * AudioSource on a single AudioManager object that persists across scene loads. Every play call
 * first stops whatever held the same slot, and Update ticks the background track and each named
 * sound once per frame.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏音频管理：一个背景音乐和任意个按名字区分的音效，切换场景时不销毁
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;

    //背景音乐
    private Sound bgm;
    //音效，同名音效会替换之前的
    private Dictionary<string, Sound> musics = new Dictionary<string, Sound>();

    /// <summary>
    /// The first access creates the object and marks it DontDestroyOnLoad; only an instance made
    /// here is stored in the static field.
    /// </summary>
    public static AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("AudioManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AudioManager>();
            }
            return instance;
        }
    }

    void Update()
    {
        if (bgm != null)
        {
            bgm.Update();
        }
        foreach (Sound sound in musics.Values)
        {
            sound.Update();
        }
    }

    public void PlayBGM(AudioClip clip, bool loop)
    {
        StopBGM();
        bgm = new Sound(clip, gameObject.AddComponent<AudioSource>());
        bgm.loop = loop;
    }

    public void PauseBGM()
    {
        if (bgm != null)
        {
            bgm.playing = false;
        }
    }

    public void StopBGM()
    {
        if (bgm != null)
        {
            bgm.source.Stop();
            bgm.Finish();
            bgm = null;
        }
    }

    public void PlayMusic(string name, AudioClip clip, bool loop)
    {
        StopMusic(name);
        Sound sound = new Sound(clip, gameObject.AddComponent<AudioSource>());
        sound.loop = loop;
        // Reusing a name replaces its sound, whose source StopMusic has already stopped.
        musics[name] = sound;
    }

    public void StopMusic(string name)
    {
        Sound sound;
        if (musics.TryGetValue(name, out sound))
        {
            // A sound that played to its end has already finished and let go of its source.
            if (sound.source != null)
                sound.source.Stop();
            sound.Finish();
            musics.Remove(name);
        }
    }

    //退出Play界面时清除所有音频
    public void clearAll()
    {
        StopBGM();
        // Keys are copied first because StopMusic removes entries, and changing the dictionary
        // while enumerating its Keys would throw InvalidOperationException.
        foreach (string name in new List<string>(musics.Keys))
        {
            StopMusic(name);
        }
    }
}
