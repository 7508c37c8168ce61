// Stand-in for the Unity engine: the player loop (stand-in only API) that calls the MonoBehaviour messages as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroys = new List<KeyValuePair<Object, float>>();
        static int s_MainThreadId = -1;
        static bool s_Quitting;
        static bool s_QuitMessageSent;

        internal static bool IsMainThread
        {
            get { return s_MainThreadId < 0 || Thread.CurrentThread.ManagedThreadId == s_MainThreadId; }
        }

        // Runs frames until Application.Quit was called or maxFrames frames ran (maxFrames <= 0: no limit); returns the frames run.
        public static int Run(int maxFrames)
        {
            int frames = 0;
            s_Quitting = false;
            s_QuitMessageSent = false;
            while (maxFrames <= 0 || frames < maxFrames)
            {
                Step();
                frames++;
                if (Application.s_QuitRequested)
                {
                    Application.s_QuitRequested = false;
                    if (Application.ConfirmQuit() && SendApplicationQuit())
                        break;
                }
            }
            if (!s_Quitting && !s_QuitMessageSent)
                SendApplicationQuit();
            Shutdown();
            return frames;
        }

        // Sends OnApplicationQuit to every behaviour; false when one of them called Application.CancelQuit.
        static bool SendApplicationQuit()
        {
            Application.QuitCancelled = false;
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed)
                    Messages.Call(mb, Messages.OnApplicationQuit);
            }
            if (Application.QuitCancelled)
            {
                Application.QuitCancelled = false;
                return false;
            }
            s_QuitMessageSent = true;
            return true;
        }

        // Runs one frame.
        public static void Step()
        {
            s_MainThreadId = Thread.CurrentThread.ManagedThreadId;
            float wait = Time.FrameWait();
            if (wait > 0f)
                Thread.Sleep((int)(wait * 1000f));
            Time.BeginFrame();
            Debug.FlushQueued();
            Coroutines.BeginFrame();

            RunStarts();
            while (Time.NextFixedStep())
            {
                Call(s_Behaviours.ToArray(), Messages.FixedUpdate);
                Coroutines.Resume(Coroutines.Phase.Fixed);
            }
            Time.EndFixedSteps();

            RunStarts();
            Coroutines.MarkUpdate();
            Call(s_Behaviours.ToArray(), Messages.Update);
            Coroutines.RunInvokes();
            Coroutines.Resume(Coroutines.Phase.Normal);

            RunStarts();
            Call(s_Behaviours.ToArray(), Messages.LateUpdate);
            Coroutines.Resume(Coroutines.Phase.EndOfFrame);

            RunPendingDestroys(false);
            SceneManagement.SceneManager.ProcessPendingLoad();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        // Destroys everything and resets Time and the quit state (for tests).
        public static void Reset()
        {
            DestroyAll(false);
            Coroutines.Clear();
            s_PendingDestroys.Clear();
            s_Behaviours.Clear();
            SceneRegistry.Roots.Clear();
            Application.s_QuitRequested = false;
            s_Quitting = false;
            s_QuitMessageSent = false;
            Time.Reset();
            SceneManagement.SceneManager.Reset();
        }

        static void Shutdown()
        {
            if (s_Quitting)
                return;
            s_Quitting = true;
            Application.RaiseQuitting();
            DestroyAll(true);
            PlayerPrefs.Save();
            s_Behaviours.Clear();
            Coroutines.Clear();
            s_PendingDestroys.Clear();
        }

        static void DestroyAll(bool withMessages)
        {
            foreach (Transform root in SceneRegistry.Roots.ToArray())
            {
                GameObject go = root.m_GameObject;
                if (go == null || go.m_Destroyed)
                    continue;
                if (withMessages)
                    DestroyGameObject(go);
                else
                    MarkDestroyed(root);
            }
            SceneRegistry.Roots.Clear();
        }

        static void MarkDestroyed(Transform t)
        {
            foreach (Transform c in t.m_Children.ToArray())
                MarkDestroyed(c);
            foreach (Component c in t.m_GameObject.m_Components)
                c.m_Destroyed = true;
            t.m_GameObject.m_Destroyed = true;
        }

        // Sends OnApplicationPause/OnApplicationFocus to every behaviour.
        public static void SetApplicationPaused(bool paused)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed)
                    Messages.Call(mb, Messages.OnApplicationFocus, !paused);
            }
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed)
                    Messages.Call(mb, Messages.OnApplicationPause, paused);
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started || mb.m_Destroyed || !mb.m_EnableCalled)
                    continue;
                mb.m_Started = true;
                object r = Messages.Call(mb, Messages.Start);
                IEnumerator e = r as IEnumerator;
                if (e != null && !mb.m_Destroyed)
                    mb.StartCoroutine(e);
            }
        }

        static void Call(MonoBehaviour[] list, string message)
        {
            foreach (MonoBehaviour mb in list)
            {
                if (mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed)
                    Messages.Call(mb, message);
            }
        }

        // ---- lifecycle ----

        internal static void OnComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || !c.m_GameObject.activeInHierarchy)
                return;
            Awake(mb);
            if (mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
                Enable(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.m_Awoken)
                return;
            mb.m_Awoken = true;
            s_Behaviours.Add(mb);
            Messages.Call(mb, Messages.Awake);
        }

        static void Enable(MonoBehaviour mb)
        {
            if (mb.m_EnableCalled)
                return;
            mb.m_EnableCalled = true;
            Messages.Call(mb, Messages.OnEnable);
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_EnableCalled)
                return;
            mb.m_EnableCalled = false;
            Messages.Call(mb, Messages.OnDisable);
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy)
                return;
            if (!mb.m_Awoken)
                Awake(mb);
            if (mb.m_Enabled)
                Enable(mb);
            else
                Disable(mb);
        }

        internal static void OnHierarchyActiveChanged(Transform t, bool active)
        {
            ActiveChanged(t, active, true);
        }

        static void ActiveChanged(Transform t, bool active, bool isRoot)
        {
            GameObject go = t.m_GameObject;
            if (go == null || go.m_Destroyed || !isRoot && !go.m_ActiveSelf)
                return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                    continue;
                if (go.activeInHierarchy != active)
                    return;
                if (active)
                {
                    Awake(mb);
                    if (mb.m_Enabled && !mb.m_Destroyed && go.activeInHierarchy)
                        Enable(mb);
                }
                else
                {
                    Disable(mb);
                    Coroutines.StopAll(mb);
                }
            }
            foreach (Transform child in t.m_Children.ToArray())
                ActiveChanged(child, active, false);
        }

        // Sends a message to the awoken behaviours of a transform (SendTo) or of it and its children (SendToTree).
        internal static void SendTo(Transform t, string message)
        {
            if (t == null || t.m_GameObject == null || !t.m_GameObject.activeInHierarchy)
                return;
            foreach (Component c in t.m_GameObject.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.m_Awoken && !mb.m_Destroyed && Messages.Has(mb.GetType(), message))
                    Messages.Call(mb, message);
            }
        }

        internal static void SendToTree(Transform t, string message)
        {
            if (t == null || t.m_GameObject == null || !t.m_GameObject.activeInHierarchy)
                return;
            SendTo(t, message);
            foreach (Transform child in t.m_Children.ToArray())
                SendToTree(child, message);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        static void RunPendingDestroys(bool all)
        {
            if (s_PendingDestroys.Count == 0)
                return;
            float now = Time.time;
            KeyValuePair<Object, float>[] list = s_PendingDestroys.ToArray();
            s_PendingDestroys.Clear();
            foreach (KeyValuePair<Object, float> p in list)
            {
                if (all || p.Value <= now)
                {
                    if (!p.Key.m_Destroyed)
                        p.Key.DestroyNow();
                }
                else
                {
                    s_PendingDestroys.Add(p);
                }
            }
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed)
                return;
            Transform t = go.m_Transform;
            if (go.activeInHierarchy)
                DisableTree(t);
            DestroyTree(t);
            if (t.m_Parent != null)
                t.m_Parent.m_Children.Remove(t);
            else
                SceneRegistry.RemoveRoot(t);
        }

        static void DisableTree(Transform t)
        {
            GameObject go = t.m_GameObject;
            if (!go.m_ActiveSelf)
                return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed)
                    Disable(mb);
            }
            foreach (Transform child in t.m_Children.ToArray())
                DisableTree(child);
        }

        static void DestroyTree(Transform t)
        {
            GameObject go = t.m_GameObject;
            if (go.m_Destroyed)
                return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed && mb.m_Awoken)
                    Messages.Call(mb, Messages.OnDestroy);
                if (mb != null)
                {
                    Coroutines.StopAll(mb);
                    Coroutines.CancelInvoke(mb, null);
                }
            }
            foreach (Transform child in t.m_Children.ToArray())
                DestroyTree(child);
            foreach (Component c in go.m_Components)
                c.m_Destroyed = true;
            go.m_Destroyed = true;
        }

        internal static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Disable(mb);
                if (mb.m_Awoken && !mb.m_Destroyed)
                    Messages.Call(mb, Messages.OnDestroy);
                Coroutines.StopAll(mb);
                Coroutines.CancelInvoke(mb, null);
            }
            c.m_Destroyed = true;
            if (c.m_GameObject != null)
                c.m_GameObject.m_Components.Remove(c);
        }
    }

    // Finds the messages by reflection (private or public) and caches them per type.
    internal static class Messages
    {
        internal const string Awake = "Awake";
        internal const string OnEnable = "OnEnable";
        internal const string Start = "Start";
        internal const string FixedUpdate = "FixedUpdate";
        internal const string Update = "Update";
        internal const string LateUpdate = "LateUpdate";
        internal const string OnDisable = "OnDisable";
        internal const string OnDestroy = "OnDestroy";
        internal const string OnApplicationPause = "OnApplicationPause";
        internal const string OnApplicationFocus = "OnApplicationFocus";
        internal const string OnApplicationQuit = "OnApplicationQuit";

        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        static readonly object s_Lock = new object();

        static MethodInfo[] Find(Type type, string name)
        {
            lock (s_Lock)
            {
                Dictionary<string, MethodInfo[]> byName;
                if (!s_Cache.TryGetValue(type, out byName))
                {
                    byName = new Dictionary<string, MethodInfo[]>();
                    s_Cache[type] = byName;
                }
                MethodInfo[] found;
                if (byName.TryGetValue(name, out found))
                    return found;
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
                            continue;
                        bool hidden = false;
                        foreach (MethodInfo prev in list)
                        {
                            if (prev.GetParameters().Length == m.GetParameters().Length)
                                hidden = true;
                        }
                        if (!hidden)
                            list.Add(m);
                    }
                }
                found = list.ToArray();
                byName[name] = found;
                return found;
            }
        }

        internal static bool Has(Type type, string name)
        {
            return Find(type, name).Length > 0;
        }

        // Calls a message with no argument (or with the given one); returns what the method returned.
        internal static object Call(MonoBehaviour target, string name)
        {
            object result;
            TryCall(target, name, null, false, out result);
            return result;
        }

        internal static object Call(MonoBehaviour target, string name, object arg)
        {
            object result;
            TryCall(target, name, arg, true, out result);
            return result;
        }

        internal static bool TryCall(MonoBehaviour target, string name, object arg, out object result)
        {
            return TryCall(target, name, arg, arg != null, out result);
        }

        internal static bool SendWithValue(MonoBehaviour target, string name, object value)
        {
            object result;
            return TryCall(target, name, value, value != null, out result);
        }

        static bool TryCall(MonoBehaviour target, string name, object arg, bool hasArg, out object result)
        {
            result = null;
            MethodInfo[] methods = Find(target.GetType(), name);
            if (methods.Length == 0)
                return false;
            MethodInfo chosen = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (hasArg && ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg)))
                {
                    chosen = m;
                    break;
                }
            }
            if (chosen == null)
            {
                foreach (MethodInfo m in methods)
                {
                    if (m.GetParameters().Length == 0)
                    {
                        chosen = m;
                        break;
                    }
                }
            }
            if (chosen == null)
                return false;
            try
            {
                result = chosen.Invoke(target, chosen.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
            }
            return true;
        }
    }
}
