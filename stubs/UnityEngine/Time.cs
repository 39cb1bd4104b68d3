// Stand-in for UnityEngine.Time: the loop's clock, advanced by a fixed step (0.02 s) each frame.
namespace UnityEngine
{
    public static class Time
    {
        public const float FrameStep = 0.02f;

        internal static double s_Time;          // scaled
        internal static double s_UnscaledTime;
        internal static double s_RealTime;
        internal static double s_FixedTime;
        internal static bool s_InFixedUpdate;
        static float s_DeltaTime;
        static float s_UnscaledDeltaTime;
        static int s_FrameCount;
        static float s_TimeScale = 1f;

        public static float time => (float)(s_InFixedUpdate ? s_FixedTime : s_Time);
        public static float unscaledTime => (float)s_UnscaledTime;
        public static float realtimeSinceStartup => (float)s_RealTime;
        public static float deltaTime => s_InFixedUpdate ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledDeltaTime => s_UnscaledDeltaTime;
        public static float fixedDeltaTime { get; set; } = FrameStep;
        public static int frameCount => s_FrameCount;
        public static float timeScale
        {
            get => s_TimeScale;
            set => s_TimeScale = value < 0f ? 0f : value;
        }

        internal static void BeginFrame()
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = FrameStep;
            s_DeltaTime = FrameStep * s_TimeScale;
            s_Time += s_DeltaTime;
            s_UnscaledTime += FrameStep;
            // realtimeSinceStartup moves forward by the fixed step each frame here, unlike Unity,
            // where it follows the wall clock.
            s_RealTime += FrameStep;
        }

        internal static void Reset()
        {
            s_Time = s_UnscaledTime = s_RealTime = s_FixedTime = 0;
            s_InFixedUpdate = false;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_FrameCount = 0;
            s_TimeScale = 1f;
            fixedDeltaTime = FrameStep;
        }
    }
}
