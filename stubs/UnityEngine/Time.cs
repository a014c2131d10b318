// Part of the stand-in for the Unity engine: Time. Every frame advances time by the same step.
namespace UnityEngine
{
    public static class Time
    {
        // The length of one frame in seconds (20 frames a second).
        internal const float Step = 0.05f;

        internal static double exactTime;       // scaled time, kept in double so that it does not drift
        private static double unscaledTime;

        public static float timeScale = 1f;

        public static float deltaTime { get { return Step * timeScale; } }

        public static float fixedDeltaTime { get { return Step * timeScale; } }

        public static float unscaledDeltaTime { get { return Step; } }

        public static float time { get { return (float)exactTime; } }

        // Frames are paced in real time by the host, so the unscaled frame time stands for it.
        public static float realtimeSinceStartup { get { return (float)unscaledTime; } }

        public static int frameCount { get; private set; }

        internal static void BeginFrame() { frameCount++; }

        internal static void Advance()
        {
            exactTime += Step * timeScale;
            unscaledTime += Step;
        }

        internal static void Reset()
        {
            exactTime = 0;
            unscaledTime = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
