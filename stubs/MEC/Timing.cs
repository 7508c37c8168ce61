// Stand-in for More Effective Coroutines (MEC): IEnumerator<float> coroutines run each frame by a hidden [MEC] Timing object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    /// <summary>
    /// Unlike MEC, which also offers a SlowUpdate segment among others, this stub's Segment has
    /// only Update, FixedUpdate and LateUpdate.
    /// </summary>
    public enum Segment
    {
        Invalid = -1,
        Update,
        FixedUpdate,
        LateUpdate
    }

    public struct CoroutineHandle : IEquatable<CoroutineHandle>
    {
        readonly int m_Id;

        internal CoroutineHandle(int id)
        {
            m_Id = id;
        }

        internal int Id { get { return m_Id; } }

        public bool IsValid { get { return m_Id != 0; } }

        public bool IsRunning { get { return Timing.IsRunning(this); } }

        public bool Equals(CoroutineHandle other) { return m_Id == other.m_Id; }
        public override bool Equals(object obj) { return obj is CoroutineHandle && Equals((CoroutineHandle)obj); }
        public override int GetHashCode() { return m_Id; }
        public static bool operator ==(CoroutineHandle a, CoroutineHandle b) { return a.m_Id == b.m_Id; }
        public static bool operator !=(CoroutineHandle a, CoroutineHandle b) { return a.m_Id != b.m_Id; }
    }

    public class Timing : MonoBehaviour
    {
        // Yielded to wait for exactly one frame.
        public const float WaitForOneFrame = float.NegativeInfinity;

        sealed class Routine
        {
            public CoroutineHandle handle;
            public IEnumerator<float> enumerator;
            public Segment segment;
            public string tag;
            public float resumeAt;
            public Func<bool> waitUntil;
            public bool paused;
            public bool done;
        }

        static Timing s_Instance;
        static int s_NextId;
        static readonly List<Routine> s_Routines = new List<Routine>();
        [ThreadStatic] static Func<bool> s_PendingWait;

        public static float LocalTime { get; private set; }
        public static float DeltaTime { get; private set; }

        public static Timing Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    GameObject go = new GameObject("[MEC] Timing");
                    go.hideFlags = HideFlags.HideInHierarchy;
                    DontDestroyOnLoad(go);
                    s_Instance = go.AddComponent<Timing>();
                }
                return s_Instance;
            }
        }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine)
        {
            return RunCoroutine(coroutine, Segment.Update, null);
        }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, Segment segment)
        {
            return RunCoroutine(coroutine, segment, null);
        }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, string tag)
        {
            return RunCoroutine(coroutine, Segment.Update, tag);
        }

        // Starts the coroutine: it runs at once up to its first yield, then once per frame of its segment.
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, Segment segment, string tag)
        {
            if (coroutine == null)
                return new CoroutineHandle();
            Timing unused = Instance;
            Routine r = new Routine();
            r.handle = new CoroutineHandle(++s_NextId);
            r.enumerator = coroutine;
            r.segment = segment == Segment.Invalid ? Segment.Update : segment;
            r.tag = tag;
            s_Routines.Add(r);
            Step(r);
            return r.handle;
        }

        public static bool IsRunning(CoroutineHandle handle)
        {
            Routine r = Find(handle);
            return r != null && !r.done;
        }

        public static int KillCoroutines()
        {
            int n = 0;
            foreach (Routine r in s_Routines.ToArray())
            {
                if (!r.done) { Finish(r); n++; }
            }
            return n;
        }

        public static int KillCoroutines(CoroutineHandle handle)
        {
            Routine r = Find(handle);
            if (r == null || r.done)
                return 0;
            Finish(r);
            return 1;
        }

        public static int KillCoroutines(string tag)
        {
            int n = 0;
            foreach (Routine r in s_Routines.ToArray())
            {
                if (!r.done && r.tag == tag) { Finish(r); n++; }
            }
            return n;
        }

        public static int PauseCoroutines(CoroutineHandle handle)
        {
            Routine r = Find(handle);
            if (r == null || r.done || r.paused) return 0;
            r.paused = true;
            return 1;
        }

        public static int ResumeCoroutines(CoroutineHandle handle)
        {
            Routine r = Find(handle);
            if (r == null || r.done || !r.paused) return 0;
            r.paused = false;
            return 1;
        }

        // Yield the result to wait this many seconds.
        public static float WaitForSeconds(float waitTime)
        {
            if (float.IsNaN(waitTime))
                waitTime = 0f;
            return LocalTime + waitTime;
        }

        public static float WaitUntilDone(AsyncOperation operation)
        {
            if (operation == null || operation.isDone)
                return 0f;
            return Hold(() => operation.isDone);
        }

        public static float WaitUntilDone(CoroutineHandle otherCoroutine)
        {
            if (!IsRunning(otherCoroutine))
                return 0f;
            return Hold(() => !IsRunning(otherCoroutine));
        }

        public static float WaitUntilDone(IEnumerator<float> newCoroutine)
        {
            return WaitUntilDone(RunCoroutine(newCoroutine));
        }

        public static float WaitUntilTrue(Func<bool> evaluatorFunc)
        {
            if (evaluatorFunc == null || evaluatorFunc())
                return 0f;
            return Hold(evaluatorFunc);
        }

        public static float WaitUntilFalse(Func<bool> evaluatorFunc)
        {
            if (evaluatorFunc == null || !evaluatorFunc())
                return 0f;
            return Hold(() => !evaluatorFunc());
        }

        // The coroutine that yields NaN is held until the condition set here is true.
        static float Hold(Func<bool> condition)
        {
            s_PendingWait = condition;
            return float.NaN;
        }

        static Routine Find(CoroutineHandle handle)
        {
            if (!handle.IsValid)
                return null;
            foreach (Routine r in s_Routines)
            {
                if (r.handle == handle)
                    return r;
            }
            return null;
        }

        static void Finish(Routine r)
        {
            r.done = true;
            IDisposable d = r.enumerator as IDisposable;
            if (d != null)
            {
                try { d.Dispose(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // Moves the coroutine to its next yield and records what it waits for.
        static void Step(Routine r)
        {
            bool more;
            s_PendingWait = null;
            try
            {
                more = r.enumerator.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                r.done = true;
                s_PendingWait = null;
                return;
            }
            float value = r.enumerator.Current;
            if (float.IsNaN(value))
            {
                r.waitUntil = s_PendingWait;
                r.resumeAt = float.NegativeInfinity;
            }
            else
            {
                r.waitUntil = null;
                r.resumeAt = value;
            }
            s_PendingWait = null;
        }

        static void RunSegment(Segment segment)
        {
            foreach (Routine r in s_Routines.ToArray())
            {
                if (r.done || r.paused || r.segment != segment)
                    continue;
                if (r.waitUntil != null)
                {
                    bool ready;
                    try { ready = r.waitUntil(); }
                    catch (Exception e) { Debug.LogException(e); ready = true; }
                    if (!ready)
                        continue;
                    r.waitUntil = null;
                }
                else if (r.resumeAt > LocalTime)
                {
                    continue;
                }
                Step(r);
            }
            s_Routines.RemoveAll(r => r.done);
        }

        void Update()
        {
            DeltaTime = Time.deltaTime;
            LocalTime += DeltaTime;
            RunSegment(Segment.Update);
        }

        void FixedUpdate()
        {
            RunSegment(Segment.FixedUpdate);
        }

        void LateUpdate()
        {
            RunSegment(Segment.LateUpdate);
        }

        void OnDestroy()
        {
            if (s_Instance == this)
            {
                s_Instance = null;
                foreach (Routine r in s_Routines.ToArray())
                    r.done = true;
                s_Routines.Clear();
            }
        }
    }
}
