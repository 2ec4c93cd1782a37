// Stand-in for Unity's Animation/Animator: they hold which clip or trigger was last played, nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object { }

    // A clip's playback state; a blank clip has no frames, so length is 0.
    public class AnimationState
    {
        public AnimationClip clip;
        public float length;
        public float speed = 1f;
        public float time;
    }

    // Plays by name: a clip counts as playing in the frame it started and until its length has passed.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        float playTime;
        int playFrame = -1;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s))
                {
                    s = new AnimationState { clip = new AnimationClip { name = name } };
                    states[name] = s;
                }
                return s;
            }
        }

        public bool isPlaying
        {
            get { return playing != null && (Time.frameCount == playFrame || Time.time - playTime < this[playing].length); }
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            playing = animation;
            playTime = Time.time;
            playFrame = Time.frameCount;
            return true;
        }

        public void Stop() { playing = null; }
    }

    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }
        public void SetTrigger(string name) { lastTrigger = name; }
    }
}
