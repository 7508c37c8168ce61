// Stand-in for the Unity engine: coroutines and yield instructions, resumed by the player loop as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool m_Done;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_WaitUntil = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0f)
                    m_WaitUntil = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < m_WaitUntil)
                    return true;
                m_WaitUntil = -1f;
                return false;
            }
        }

        public override void Reset()
        {
            m_WaitUntil = -1f;
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !m_Predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return m_Predicate(); }
        }
    }

    // The coroutine scheduler: each coroutine is a stack of enumerators (a yielded IEnumerator runs nested).
    internal static class Coroutines
    {
        internal enum Phase
        {
            Normal,
            Fixed,
            EndOfFrame
        }

        sealed class State
        {
            public MonoBehaviour Owner;
            public IEnumerator Root;
            public string MethodName;
            public readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public object Wait;
            public float WaitUntilTime;
            public long YieldStamp;
            public Coroutine Handle;
            public bool Done;
        }

        sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public float Repeat;
        }

        static readonly List<State> s_Running = new List<State>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static long s_Stamp;
        static long s_UpdateStamp;
        static long s_FixedStamp;

        internal static void Clear()
        {
            foreach (State s in s_Running.ToArray())
                Finish(s);
            s_Running.Clear();
            s_Invokes.Clear();
        }

        internal static void BeginFrame()
        {
            s_Stamp++;
        }

        internal static void MarkUpdate()
        {
            s_UpdateStamp = ++s_Stamp;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            State s = new State();
            s.Owner = owner;
            s.Root = routine;
            s.MethodName = methodName;
            s.Handle = new Coroutine();
            s.Stack.Push(routine);
            s_Running.Add(s);
            Advance(s);
            return s.Handle;
        }

        static void Finish(State s)
        {
            s.Done = true;
            s.Handle.m_Done = true;
            s.Stack.Clear();
            s_Running.Remove(s);
        }

        static void Advance(State s)
        {
            while (!s.Done)
            {
                if (s.Owner.m_Destroyed)
                {
                    Finish(s);
                    return;
                }
                IEnumerator top = s.Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, s.Owner);
                    Finish(s);
                    return;
                }
                if (s.Done)
                    return;
                if (!moved)
                {
                    s.Stack.Pop();
                    if (s.Stack.Count == 0)
                    {
                        Finish(s);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator && !(current is CustomYieldInstruction))
                {
                    s.Stack.Push((IEnumerator)current);
                    continue;
                }
                Coroutine co = current as Coroutine;
                if (co != null && co.m_Done)
                    continue;
                s.Wait = current;
                s.YieldStamp = s_Stamp;
                WaitForSeconds wfs = current as WaitForSeconds;
                if (wfs != null)
                    s.WaitUntilTime = Time.time + wfs.m_Seconds;
                return;
            }
        }

        static bool IsReady(State s, Phase phase)
        {
            object w = s.Wait;
            if (w is WaitForEndOfFrame)
                return phase == Phase.EndOfFrame;
            if (w is WaitForFixedUpdate)
                return phase == Phase.Fixed && s.YieldStamp < s_FixedStamp;
            if (phase != Phase.Normal || s.YieldStamp >= s_UpdateStamp)
                return false;
            if (w == null)
                return true;
            if (w is WaitForSeconds)
                return Time.time >= s.WaitUntilTime;
            CustomYieldInstruction cyi = w as CustomYieldInstruction;
            if (cyi != null)
                return !cyi.keepWaiting;
            AsyncOperation op = w as AsyncOperation;
            if (op != null)
                return op.isDone;
            Coroutine co = w as Coroutine;
            if (co != null)
                return co.m_Done;
            return true;
        }

        internal static void Resume(Phase phase)
        {
            if (phase == Phase.Fixed)
                s_FixedStamp = ++s_Stamp;
            foreach (State s in s_Running.ToArray())
            {
                if (s.Done)
                    continue;
                if (s.Owner.m_Destroyed)
                {
                    Finish(s);
                    continue;
                }
                bool ready;
                try
                {
                    ready = IsReady(s, phase);
                }
                catch (Exception e)
                {
                    Debug.LogException(e, s.Owner);
                    Finish(s);
                    continue;
                }
                if (!ready)
                    continue;
                s.Wait = null;
                Advance(s);
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (State s in s_Running.ToArray())
            {
                if (s.Owner == owner && (s.Root == routine || s.Stack.Contains(routine)))
                    Finish(s);
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            foreach (State s in s_Running.ToArray())
            {
                if (s.Handle == routine)
                    Finish(s);
            }
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (State s in s_Running.ToArray())
            {
                if (s.Owner == owner && s.MethodName == methodName)
                    Finish(s);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (State s in s_Running.ToArray())
            {
                if (ReferenceEquals(s.Owner, owner))
                    Finish(s);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            InvokeEntry e = new InvokeEntry();
            e.Owner = owner;
            e.Method = method;
            e.Due = Time.time + Math.Max(0f, time);
            e.Repeat = repeat;
            s_Invokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(e => ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method));
        }

        internal static void RunInvokes()
        {
            if (s_Invokes.Count == 0)
                return;
            float now = Time.time;
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Owner.m_Destroyed)
                {
                    s_Invokes.Remove(e);
                    continue;
                }
                if (e.Due > now || !s_Invokes.Contains(e))
                    continue;
                if (e.Repeat > 0f)
                    e.Due += e.Repeat;
                else
                    s_Invokes.Remove(e);
                object result;
                if (!Messages.TryCall(e.Owner, e.Method, null, out result))
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
            }
        }
    }
}
