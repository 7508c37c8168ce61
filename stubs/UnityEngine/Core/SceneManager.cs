// Stand-in for the Unity engine: scenes (UnityEngine.SceneManagement). Engine scenes are not written: a loaded scene is empty.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal int m_Handle;

        internal Scene(int handle)
        {
            m_Handle = handle;
        }

        public int handle { get { return m_Handle; } }
        public string name { get { return SceneManager.NameOf(m_Handle); } }
        public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
        public int buildIndex { get { return SceneManager.BuildIndexOf(m_Handle); } }
        public bool isLoaded { get { return SceneManager.IsLoaded(m_Handle); } }
        public bool isDirty { get { return false; } }
        public bool IsValid() { return m_Handle != 0; }

        public int rootCount
        {
            get { return GetRootGameObjects().Length; }
        }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            // Here only the active scene lists roots, because every object sits in one registry.
            // Unity returns the roots of whichever loaded scene this is.
            if (m_Handle == SceneManager.s_ActiveHandle)
            {
                foreach (Transform t in SceneRegistry.Roots.ToArray())
                {
                    if (t.m_GameObject != null && !t.m_GameObject.m_Destroyed)
                        list.Add(t.m_GameObject);
                }
            }
            return list.ToArray();
        }

        public static bool operator ==(Scene lhs, Scene rhs) { return lhs.m_Handle == rhs.m_Handle; }
        public static bool operator !=(Scene lhs, Scene rhs) { return lhs.m_Handle != rhs.m_Handle; }
        public override bool Equals(object other) { return other is Scene && ((Scene)other).m_Handle == m_Handle; }
        public override int GetHashCode() { return m_Handle; }
    }

    public static class SceneManager
    {
        sealed class PendingLoad
        {
            public string Name;
            public int BuildIndex;
            public LoadSceneMode Mode;
            public AsyncOperation Operation;
        }

        static readonly List<string> s_Names = new List<string> { null, "Main" };
        static readonly List<int> s_BuildIndices = new List<int> { -1, 0 };
        static readonly List<int> s_Loaded = new List<int> { 1 };
        static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();
        internal static int s_ActiveHandle = 1;
        internal static float s_LevelLoadTime;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount { get { return s_Loaded.Count; } }
        /// <summary>
        /// Fixed at 1 in this stub; Unity returns the number of scenes in the build settings.
        /// </summary>
        public static int sceneCountInBuildSettings { get { return 1; } }

        internal static string NameOf(int handle)
        {
            return handle > 0 && handle < s_Names.Count ? s_Names[handle] : null;
        }

        internal static int BuildIndexOf(int handle)
        {
            return handle > 0 && handle < s_BuildIndices.Count ? s_BuildIndices[handle] : -1;
        }

        internal static bool IsLoaded(int handle)
        {
            return s_Loaded.Contains(handle);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(s_ActiveHandle);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
                return false;
            Scene old = GetActiveScene();
            s_ActiveHandle = scene.handle;
            if (activeSceneChanged != null && old != scene)
                activeSceneChanged(old, scene);
            return true;
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene(s_Loaded[index]);
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (int h in s_Loaded)
            {
                if (s_Names[h] == name)
                    return new Scene(h);
            }
            return new Scene(0);
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (int h in s_Loaded)
            {
                if (s_BuildIndices[h] == buildIndex)
                    return new Scene(h);
            }
            return new Scene(0);
        }

        /// <summary>
        /// Does nothing in this stub. Unity moves the root object into the given scene.
        /// </summary>
        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Queue(sceneName, -1, mode);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            Queue(null, sceneBuildIndex, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Queue(sceneName, -1, mode).Operation;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            return Queue(null, sceneBuildIndex, mode).Operation;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return UnloadSceneAsync(GetSceneByName(sceneName));
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            // Completes at once and destroys no objects here. Unity destroys the scene's objects
            // as part of unloading it.
            AsyncOperation op = new AsyncOperation();
            if (s_Loaded.Remove(scene.handle) && sceneUnloaded != null)
                sceneUnloaded(scene);
            op.SetDone();
            return op;
        }

        static PendingLoad Queue(string name, int buildIndex, LoadSceneMode mode)
        {
            PendingLoad p = new PendingLoad();
            // Any name or index is queued here, while Unity refuses a scene that is not in the
            // build settings. A load by index takes the name Scene plus the index, for example
            // Scene3.
            p.Name = name ?? ("Scene" + buildIndex);
            p.BuildIndex = buildIndex;
            p.Mode = mode;
            p.Operation = new AsyncOperation();
            p.Operation.SetProgress(0.9f);
            s_Pending.Add(p);
            return p;
        }

        // Called by the player loop at the end of a frame: a single load destroys every object not kept by DontDestroyOnLoad.
        internal static void ProcessPendingLoad()
        {
            if (s_Pending.Count == 0)
                return;
            foreach (PendingLoad p in s_Pending.ToArray())
            {
                if (!p.Operation.allowSceneActivation)
                    continue;
                s_Pending.Remove(p);
                Scene old = GetActiveScene();
                if (p.Mode == LoadSceneMode.Single)
                {
                    foreach (Transform root in SceneRegistry.Roots.ToArray())
                    {
                        GameObject go = root.m_GameObject;
                        if (go != null && !go.m_Destroyed && !go.m_DontDestroyOnLoad)
                            Object.DestroyImmediate(go);
                    }
                    foreach (int h in s_Loaded.ToArray())
                    {
                        if (sceneUnloaded != null)
                            sceneUnloaded(new Scene(h));
                    }
                    s_Loaded.Clear();
                }
                s_Names.Add(p.Name);
                s_BuildIndices.Add(p.BuildIndex);
                int handle = s_Names.Count - 1;
                s_Loaded.Add(handle);
                if (p.Mode == LoadSceneMode.Single)
                {
                    s_ActiveHandle = handle;
                    s_LevelLoadTime = Time.time;
                }
                Scene scene = new Scene(handle);
                p.Operation.SetDone();
                if (sceneLoaded != null)
                    sceneLoaded(scene, p.Mode);
                if (p.Mode == LoadSceneMode.Single && activeSceneChanged != null)
                    activeSceneChanged(old, scene);
            }
        }

        internal static void Reset()
        {
            s_Pending.Clear();
            s_Names.RemoveRange(2, s_Names.Count - 2);
            s_BuildIndices.RemoveRange(2, s_BuildIndices.Count - 2);
            s_Loaded.Clear();
            s_Loaded.Add(1);
            s_ActiveHandle = 1;
            s_LevelLoadTime = 0f;
        }
    }
}
