// Stand-in for Unity's Time: clocks advanced by EngineLoop.Step (scaled time, real time, frame count).
namespace UnityEngine
{
    public static class Time
    {
        internal static double engTime;

        public static float time => (float)engTime;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }

        internal static void engReset()
        {
            engTime = 0;
            deltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
