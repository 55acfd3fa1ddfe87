// Stands in for the Unity engine's Time: a clock that Player advances a fixed step
// (1 / Application.targetFrameRate) each frame, so it reads the same on every run.
namespace UnityEngine
{
    public static class Time
    {
        private static double s_Time, s_Unscaled, s_FixedTime;
        private static float s_TimeScale = 1f;
        internal static bool s_InFixedStep;

        /// <summary>Seconds of game time at the start of this frame (scaled by timeScale).</summary>
        public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }

        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : step * s_TimeScale; } }

        public static float unscaledDeltaTime { get { return step; } }

        /// <summary>
        /// Sums fixed frame steps rather than measuring wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }

        /// <summary>
        /// Equals time in this stub and never restarts when a scene loads, unlike Unity, which
        /// counts from the last level load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }

        public static float fixedTime { get { return (float)s_FixedTime; } }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static double exactTime { get { return s_Time; } }

        internal static float step
        {
            get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); }
        }

        internal static bool NextFixedStepDue()
        {
            return s_FixedTime + fixedDeltaTime <= s_Time + 1e-6;
        }

        internal static void BeginFixedStep()
        {
            s_FixedTime += fixedDeltaTime;
            s_InFixedStep = true;
        }

        internal static void Advance()
        {
            s_Time += (double)step * s_TimeScale;
            s_Unscaled += step;
            frameCount++;
        }

        internal static void Reset()
        {
            s_Time = s_Unscaled = s_FixedTime = 0;
            s_TimeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
            s_InFixedStep = false;
        }
    }
}
