// Stand-in for the Unity engine: UnityEngine.Profiling.Profiler, answering from the GC and the process.
using System;
using System.Diagnostics;

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static bool supported { get { return true; } }
        public static bool enabled { get; set; }
        public static bool enableBinaryLog { get; set; }
        public static string logFile { get; set; }
        public static int maxNumberOfSamplesPerFrame { get; set; }

        static long Managed { get { return GC.GetTotalMemory(false); } }

        static long WorkingSet
        {
            get
            {
                try
                {
                    using (Process p = Process.GetCurrentProcess())
                        return p.WorkingSet64;
                }
                catch (Exception)
                {
                    return Managed;
                }
            }
        }

        static long Reserved
        {
            get
            {
                try
                {
                    using (Process p = Process.GetCurrentProcess())
                        return Math.Max(p.PrivateMemorySize64, WorkingSet);
                }
                catch (Exception)
                {
                    return Managed;
                }
            }
        }

        static uint U(long v)
        {
            return (uint)Math.Max(0L, Math.Min(uint.MaxValue, v));
        }

        public static uint usedHeapSize { get { return U(WorkingSet); } }
        public static long usedHeapSizeLong { get { return WorkingSet; } }
        public static uint GetMonoHeapSize() { return U(Managed); }
        public static long GetMonoHeapSizeLong() { return Managed; }
        public static uint GetMonoUsedSize() { return U(Managed); }
        public static long GetMonoUsedSizeLong() { return Managed; }
        public static uint GetTotalAllocatedMemory() { return U(WorkingSet); }
        public static long GetTotalAllocatedMemoryLong() { return WorkingSet; }
        public static uint GetTotalReservedMemory() { return U(Reserved); }
        public static long GetTotalReservedMemoryLong() { return Reserved; }
        public static uint GetTotalUnusedReservedMemory() { return U(Reserved - WorkingSet); }
        public static long GetTotalUnusedReservedMemoryLong() { return Math.Max(0L, Reserved - WorkingSet); }
        /// <summary>
        /// Always 0 in this stub; Unity reports the memory the graphics driver has allocated.
        /// </summary>
        public static long GetAllocatedMemoryForGraphicsDriver() { return 0L; }
        public static bool SetTempAllocatorRequestedSize(uint size) { return true; }

        public static int GetRuntimeMemorySize(Object o)
        {
            return (int)Math.Min(int.MaxValue, GetRuntimeMemorySizeLong(o));
        }

        // An estimate: the object's own size, or the bytes a TextAsset holds.
        public static long GetRuntimeMemorySizeLong(Object o)
        {
            if (o == null)
                return 0L;
            TextAsset ta = o as TextAsset;
            if (ta != null)
                return 64L + ta.m_Bytes.Length;
            // Unity reports the native memory the object uses. Here the figure is 64 bytes plus 8
            // per instance field the type reports, so a type with 3 such fields gives 88.
            return 64L + 8L * o.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Length;
        }

        /// <summary>
        /// The bodies are empty, so no sample is recorded even when ENABLE_PROFILER is defined.
        /// Unity records a named sample that EndSample closes.
        /// </summary>
        [Conditional("ENABLE_PROFILER")]
        public static void BeginSample(string name) { }

        [Conditional("ENABLE_PROFILER")]
        public static void BeginSample(string name, Object targetObject) { }

        [Conditional("ENABLE_PROFILER")]
        public static void EndSample() { }
    }
}
