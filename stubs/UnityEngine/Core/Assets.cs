// Stand-in for the Unity engine: TextAsset, ScriptableObject, Resources and their requests.
// Resources.Load(path) reads under Application.dataPath + "/Resources/": a file named path or path.<any extension>.
// A file in the stand-in bundle format (see AssetBundle.cs) gives its assets; any other file is a TextAsset with its bytes
// (or, when another type is asked for, a blank placeholder of that type named after the file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] m_Bytes = new byte[0];

        public TextAsset()
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
        }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes ?? new byte[0];
        }

        public string text
        {
            get
            {
                byte[] b = m_Bytes;
                if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF)
                    return Encoding.UTF8.GetString(b, 3, b.Length - 3);
                return Encoding.UTF8.GetString(b);
            }
        }

        public byte[] bytes
        {
            get { return (byte[])m_Bytes.Clone(); }
        }

        public long dataSize
        {
            get { return m_Bytes.Length; }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }

        public static ScriptableObject CreateInstance(string className)
        {
            Type t = AssetTypes.Find(className);
            return t == null ? null : CreateInstance(t);
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
                return null;
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            MonoBehaviourLike.SendCreated(so);
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public void SetDirty()
        {
        }
    }

    // ScriptableObjects get Awake and OnEnable when created, as in Unity.
    internal static class MonoBehaviourLike
    {
        internal static void SendCreated(ScriptableObject so)
        {
            foreach (string m in new[] { "Awake", "OnEnable" })
            {
                for (Type t = so.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    System.Reflection.MethodInfo mi = t.GetMethod(m, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (mi == null)
                        continue;
                    try
                    {
                        mi.Invoke(so, null);
                    }
                    catch (System.Reflection.TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException ?? e, so);
                    }
                    break;
                }
            }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;

        public Object asset
        {
            get { return m_Asset; }
        }
    }

    public static class Resources
    {
        static string Root
        {
            get { return Path.Combine(Application.dataPath, "Resources"); }
        }

        static IEnumerable<string> Candidates(string path)
        {
            if (string.IsNullOrEmpty(path))
                yield break;
            string full = Path.Combine(Root, path.Replace('\\', '/').TrimStart('/'));
            if (File.Exists(full))
                yield return full;
            string dir = Path.GetDirectoryName(full);
            string file = Path.GetFileName(full);
            if (!Directory.Exists(dir))
                yield break;
            foreach (string f in Directory.GetFiles(dir, file + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(f) == file && !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                    yield return f;
            }
        }

        static IEnumerable<Object> LoadFile(string file, Type type)
        {
            AssetBundle bundle = AssetBundle.LoadFromFile(file, 0, 0, true);
            if (bundle != null)
            {
                foreach (Object o in bundle.LoadAllAssets(type))
                    yield return o;
                yield break;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            if (type.IsAssignableFrom(typeof(TextAsset)))
                yield return AssetRegistry.Track(new TextAsset(name, File.ReadAllBytes(file)));
            else
            {
                Object o = AssetTypes.CreatePlaceholder(type, name, File.ReadAllBytes(file));
                if (o != null)
                    yield return o;
            }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == null)
                systemTypeInstance = typeof(Object);
            foreach (string f in Candidates(path))
            {
                foreach (Object o in LoadFile(f, systemTypeInstance))
                    return o;
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return LoadAsync(path, typeof(Object));
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest r = new ResourceRequest();
            // In Unity a ResourceRequest finishes over later frames. Here the load runs at once
            // inside this call, so the request is returned already marked done and holds either
            // the asset or null.
            r.m_Asset = Load(path, type);
            r.SetDone();
            return r;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return LoadAsync(path, typeof(T));
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll(path, typeof(Object));
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> list = new List<Object>();
            string dir = Path.Combine(Root, (path ?? string.Empty).Replace('\\', '/').TrimStart('/'));
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    if (!f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                        list.AddRange(LoadFile(f, systemTypeInstance ?? typeof(Object)));
                }
            }
            else
            {
                foreach (string f in Candidates(path))
                    list.AddRange(LoadFile(f, systemTypeInstance ?? typeof(Object)));
            }
            return list.ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in LoadAll(path, typeof(T)))
                list.Add((T)o);
            return list.ToArray();
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> list = new List<Object>(SceneRegistry.EnumerateObjects(type, true));
            foreach (Object o in AssetRegistry.Live())
            {
                if (type.IsInstanceOfType(o) && !list.Contains(o))
                    list.Add(o);
            }
            if (!typeof(Object).IsAssignableFrom(type))
                return list.ToArray();
            // as Unity: an array of the type asked for, so that (Texture[])FindObjectsOfTypeAll(typeof(Texture)) holds
            Object[] typed = (Object[])Array.CreateInstance(type, list.Count);
            list.CopyTo(typed);
            return typed;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in FindObjectsOfTypeAll(typeof(T)))
                list.Add((T)o);
            return list.ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload is GameObject || assetToUnload is Component)
            {
                Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components or AssetBundles");
                return;
            }
            AssetRegistry.Forget(assetToUnload);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // In Unity the unload runs in the background and the returned operation finishes
            // later. Here the stub drops dead or destroyed entries from the registry, forces a
            // garbage collection right away and returns AsyncOperation.Completed() within the same
            // call.
            AssetRegistry.Prune();
            GC.Collect();
            return AsyncOperation.Completed();
        }

        public static Object GetBuiltinResource(Type type, string path)
        {
            // Unity returns its own built-in asset stored at that path. This stub instead gives a
            // blank placeholder named after the file, and null for components, GameObject,
            // abstract types or types it cannot construct.
            return AssetTypes.CreatePlaceholder(type, Path.GetFileNameWithoutExtension(path), null);
        }

        public static T GetBuiltinResource<T>(string path) where T : Object
        {
            return (T)GetBuiltinResource(typeof(T), path);
        }
    }

    // Loaded assets, for Resources.FindObjectsOfTypeAll (weakly held: unused assets go away with the GC).
    internal static class AssetRegistry
    {
        static readonly List<WeakReference> s_Assets = new List<WeakReference>();

        internal static T Track<T>(T o) where T : Object
        {
            lock (s_Assets)
                s_Assets.Add(new WeakReference(o));
            return o;
        }

        internal static void Forget(Object o)
        {
            lock (s_Assets)
                s_Assets.RemoveAll(w => ReferenceEquals(w.Target, o));
        }

        internal static void Prune()
        {
            lock (s_Assets)
                s_Assets.RemoveAll(w => !w.IsAlive || ((Object)w.Target).m_Destroyed);
        }

        internal static List<Object> Live()
        {
            List<Object> list = new List<Object>();
            lock (s_Assets)
            {
                foreach (WeakReference w in s_Assets)
                {
                    Object o = w.Target as Object;
                    if (!ReferenceEquals(o, null) && !o.m_Destroyed)
                        list.Add(o);
                }
            }
            return list;
        }
    }

    // Finds types by name over the loaded assemblies and makes the blank placeholders of assets.
    internal static class AssetTypes
    {
        static readonly Dictionary<string, Type> s_Cache = new Dictionary<string, Type>();

        internal static Type Find(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            lock (s_Cache)
            {
                Type found;
                if (s_Cache.TryGetValue(name, out found))
                    return found;
                System.Reflection.Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                foreach (string candidate in new[] { name, "UnityEngine." + name, "UnityEngine.UI." + name })
                {
                    foreach (System.Reflection.Assembly a in assemblies)
                    {
                        found = a.GetType(candidate, false);
                        if (found != null)
                            break;
                    }
                    if (found != null)
                        break;
                }
                if (found == null)
                {
                    foreach (System.Reflection.Assembly a in assemblies)
                    {
                        Type[] types;
                        try
                        {
                            types = a.GetTypes();
                        }
                        catch (System.Reflection.ReflectionTypeLoadException e)
                        {
                            types = e.Types;
                        }
                        foreach (Type t in types)
                        {
                            if (t != null && t.Name == name && typeof(Object).IsAssignableFrom(t))
                            {
                                found = t;
                                break;
                            }
                        }
                        if (found != null)
                            break;
                    }
                }
                s_Cache[name] = found;
                return found;
            }
        }

        // A blank object of the type: its parameterless constructor, else the shortest one with blank arguments.
        internal static Object CreatePlaceholder(Type type, string name, byte[] bytes)
        {
            if (type == null || type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
                return null;
            if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
                return null;
            Object o = null;
            try
            {
                if (typeof(ScriptableObject).IsAssignableFrom(type))
                    o = ScriptableObject.CreateInstance(type);
                else if (type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    o = (Object)Activator.CreateInstance(type, true);
                else
                {
                    System.Reflection.ConstructorInfo best = null;
                    foreach (System.Reflection.ConstructorInfo c in type.GetConstructors(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                    {
                        if (best == null || c.GetParameters().Length < best.GetParameters().Length)
                            best = c;
                    }
                    if (best == null)
                        return null;
                    System.Reflection.ParameterInfo[] ps = best.GetParameters();
                    object[] args = new object[ps.Length];
                    for (int i = 0; i < ps.Length; i++)
                    {
                        Type pt = ps[i].ParameterType;
                        if (pt == typeof(int))
                            args[i] = 1;
                        else if (pt == typeof(string))
                            args[i] = name;
                        else if (pt.IsValueType)
                            args[i] = Activator.CreateInstance(pt);
                    }
                    o = (Object)best.Invoke(args);
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("Cannot create a placeholder " + type.FullName + " '" + name + "': " + (e.InnerException ?? e).Message);
                return null;
            }
            o.name = name;
            if (bytes != null && bytes.Length > 0)
            {
                if (o is Audio.AudioMixer)
                    ((Audio.AudioMixer)o).LoadStandInData(bytes);
                System.Reflection.MethodInfo load = type.GetMethod("LoadImage", new[] { typeof(byte[]) });
                if (load != null)
                {
                    try
                    {
                        load.Invoke(o, new object[] { bytes });
                    }
                    catch (Exception)
                    {
                    }
                }
                RuntimeAnimatorController controller = o as RuntimeAnimatorController;
                if (controller != null)
                    controller.ReadClips(bytes);
            }
            return AssetRegistry.Track(o);
        }
    }
}
