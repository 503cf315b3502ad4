// Stand-in for UnityEngine.Time (Unity can't be had here): simulated time that the stand-in
// engine advances by a fixed step each frame, never the wall clock, so runs repeat.
namespace UnityEngine
{
    public static class Time
    {
        private static float scale = 1f;

        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float unscaledTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float realtimeSinceStartup
        {
            get { return unscaledTime; }
        }

        public static float timeSinceLevelLoad { get; internal set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static float fixedTime { get; set; }

        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = timeSinceLevelLoad = fixedTime = 0f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
            scale = 1f;
        }
    }
}
