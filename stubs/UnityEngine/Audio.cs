// Stand-in for Unity's audio: an AudioSource holds its clip, volume, pitch and whether it plays; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    // Play() plays until Stop/Pause; a one-shot of a blank clip counts as playing only in the frame it started.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        bool playing, paused;
        int oneShotFrame = -1;

        public bool isPlaying { get { return playing || oneShotFrame == Time.frameCount; } }
        public void Play() { playing = true; paused = false; }
        public void Stop() { playing = false; paused = false; oneShotFrame = -1; }
        public void Pause() { paused = playing; playing = false; }
        public void UnPause() { if (paused) playing = true; paused = false; }
        public void PlayOneShot(AudioClip clip) { oneShotFrame = Time.frameCount; }
    }
}
