/*
 * Wraps one clip on its own AudioSource, and the constructor starts playback. Update, when called
 * each frame, copies the loop flag onto the source. When a non-looping sound's progress reaches 1,
 * Update calls Finish to destroy the source.
 */
using UnityEngine;

/// <summary>
/// 需要播放的游戏音效
/// </summary>
public class Sound
{
    public AudioClip clip;
    public AudioSource source;
    public bool loop;
    private bool isFinishing = false;
    public float progress
    {
        get
        {
            if (source == null || clip == null)
                return 0;
            // Gives the fraction of samples played, so 22050 of 44100 gives 0.5. It reads 0 once
            // Finish has cleared the source.
            return (float)source.timeSamples / (float)clip.samples;
        }
    }

    public bool finished
    {
        get
        {
            if (loop)
                return false;
            else
                return progress >= 1;
        }
    }

    public bool playing
    {
        get
        {
            return source != null && source.isPlaying;
        }
        set
        {
            if (value)
            {
                if (!source.isPlaying) {
                    source.UnPause();
                }
            }
            else
            {
                if (source.isPlaying)
                {
                    source.Pause();
                }
            }
        }
    }

    public Sound(AudioClip clip, AudioSource source)
    {
        this.clip = clip;
        this.source = source;
        this.source.clip = clip;
        this.source.Play();
    }

    public void Update()
    {
        if (source != null)
        {
            source.loop = loop;
        }
        if (finished && !isFinishing)
        {
            Finish();
        }
    }

    public void Finish()
    {
        // Destroys only the AudioSource component, not the GameObject that holds it.
        GameObject.Destroy(source);
        source = null;
        isFinishing = true;
    }
}
