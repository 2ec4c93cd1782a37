/*
 * Wraps this object's AudioSource. Pausemusic and Startmusic toggle pause through isPaused, and
 * VolumeDown applies downVolume.
 */
using UnityEngine;

/// <summary>
/// 关卡背景音乐：按住时播放，松开时暂停，结束时降低音量
/// </summary>
public class SetMusic : MonoBehaviour
{
    [Tooltip("结束时的音量")]
    public float downVolume = 0.3f;

    AudioSource music;
    bool isPaused;

    void Awake()
    {
        music = GetComponent<AudioSource>();
    }

    public void Startmusic()
    {
        // Resumes only after this script paused it, and only while PlayerSystem.PlaySound is true.
        if (isPaused && PlayerSystem.PlaySound)
        {
            music.UnPause();
            isPaused = false;
        }
    }

    public void Pausemusic()
    {
        if (!isPaused)
        {
            music.Pause();
            isPaused = true;
        }
    }

    public void VolumeDown()
    {
        music.volume = downVolume;
    }
}
