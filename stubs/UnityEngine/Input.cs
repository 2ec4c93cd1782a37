// Stand-in for Unity's Input: the touches the host sets with Input.SetTouches (kept until it sets others).
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];

        public static int touchCount => current.Length;
        public static Touch[] touches => (Touch[])current.Clone();
        public static Vector3 acceleration => Vector3.zero;

        /// <summary>Host entry (not Unity API): the touches every following frame sees; no argument clears them.</summary>
        public static void SetTouches(params Touch[] t) => current = t ?? new Touch[0];
    }
}
