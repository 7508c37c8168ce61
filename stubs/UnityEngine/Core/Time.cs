// Stand-in for the Unity engine: Time, advanced by the player loop with real clock time.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_LastFrameReal = -1.0;
        static float s_Time;
        static float s_UnscaledTime;
        static float s_DeltaTime;
        static float s_UnscaledDeltaTime;
        static float s_FixedTime;
        static float s_FixedUnscaledTime;
        static float s_FrameStartTime;
        static int s_FrameCount;
        static int s_FixedSteps;
        static bool s_InFixedStep;
        static float s_TimeScale = 1f;
        static float s_SmoothDelta = 0.02f;

        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
        public static float timeSinceLevelLoad { get { return s_Time - SceneManagement.SceneManager.s_LevelLoadTime; } }
        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }
        public static float unscaledTime { get { return s_UnscaledTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float fixedTime { get { return s_FixedTime; } }
        public static float fixedUnscaledTime { get { return s_FixedUnscaledTime; } }
        public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static float maximumParticleDeltaTime { get; set; } = 0.03f;
        public static float smoothDeltaTime { get { return s_SmoothDelta; } }
        public static int frameCount { get { return s_FrameCount; } }
        /// <summary>
        /// Shares the frameCount counter in this stub, whereas Unity counts rendered frames
        /// separately from player-loop frames.
        /// </summary>
        public static int renderedFrameCount { get { return s_FrameCount; } }
        public static bool inFixedTimeStep { get { return s_InFixedStep; } }
        public static int captureFramerate { get; set; }
        public static float captureDeltaTime { get; set; }

        public static float realtimeSinceStartup
        {
            get { return (float)s_Clock.Elapsed.TotalSeconds; }
        }

        public static double realtimeSinceStartupAsDouble
        {
            get { return s_Clock.Elapsed.TotalSeconds; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        // Seconds to wait before the next frame: vSync (QualitySettings.vSyncCount, on a 60 Hz display) paces the frames,
        // else Application.targetFrameRate when set; with neither, or with a capture frame time, frames run as fast as they can.
        internal static float FrameWait()
        {
            if (captureDeltaTime > 0f || captureFramerate > 0)
                return 0f;
            int vsync = QualitySettings.vSyncCount;
            int fps = vsync > 0 ? Math.Max(1, 60 / vsync) : Application.targetFrameRate;
            if (fps <= 0 || s_LastFrameReal < 0.0)
                return 0f;
            double due = s_LastFrameReal + 1.0 / fps;
            return (float)Math.Max(0.0, due - s_Clock.Elapsed.TotalSeconds);
        }

        internal static void BeginFrame()
        {
            double now = s_Clock.Elapsed.TotalSeconds;
            float real = s_LastFrameReal < 0.0 ? fixedDeltaTime : (float)(now - s_LastFrameReal);
            if (captureDeltaTime > 0f)
                real = captureDeltaTime;
            else if (captureFramerate > 0)
                real = 1f / captureFramerate;
            s_LastFrameReal = now;
            s_UnscaledDeltaTime = real;
            s_UnscaledTime += real;
            float clamped = Math.Min(real, maximumDeltaTime);
            s_DeltaTime = clamped * s_TimeScale;
            s_Time += s_DeltaTime;
            s_SmoothDelta = s_SmoothDelta * 0.8f + s_DeltaTime * 0.2f;
            s_FrameStartTime = s_Time;
            s_FrameCount++;
            s_FixedSteps = 0;
        }

        internal static bool NextFixedStep()
        {
            float step = fixedDeltaTime;
            if (step <= 0f || s_TimeScale <= 0f)
                return false;
            if (s_FixedTime + step > s_Time || s_FixedSteps * step >= maximumDeltaTime)
            {
                if (s_FixedTime + step <= s_Time)
                    s_FixedTime = s_Time - step;
                return false;
            }
            s_FixedTime += step;
            s_FixedUnscaledTime += step / s_TimeScale;
            s_FixedSteps++;
            s_InFixedStep = true;
            return true;
        }

        internal static void EndFixedSteps()
        {
            s_InFixedStep = false;
        }

        internal static void Reset()
        {
            s_Clock = Stopwatch.StartNew();
            s_LastFrameReal = -1.0;
            s_Time = s_UnscaledTime = s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_FixedTime = s_FixedUnscaledTime = s_FrameStartTime = 0f;
            s_FrameCount = 0;
            s_InFixedStep = false;
            s_TimeScale = 1f;
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 1f / 3f;
            captureDeltaTime = 0f;
            captureFramerate = 0;
            s_SmoothDelta = 0.02f;
        }
    }
}
