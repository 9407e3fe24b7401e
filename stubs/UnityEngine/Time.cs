// Stand-in for UnityEngine.Time (Unity 4 API): frame times kept by PlayerLoop. `time` is the sum of
// the frames' deltaTime scaled by timeScale; realtimeSinceStartup is the wall clock.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        private static float s_TimeScale = 1f;

        public static float time { get; private set; }

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; private set; }

        public static int frameCount { get; private set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static float maximumDeltaTime { get; set; } = 1f / 3;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)s_Clock.Elapsed.TotalSeconds; }
        }

        internal static void BeginFrame(float delta)
        {
            frameCount++;
            unscaledDeltaTime = delta;
            deltaTime = delta * s_TimeScale;
            time += deltaTime;
        }

        /// <summary>
        /// Not in Unity's Time: sets the frame counters and scales back to their start values,
        /// while realtimeSinceStartup keeps running.
        /// </summary>
        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
            s_TimeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
