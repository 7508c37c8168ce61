// Stand-in for the Unity engine: AssetBundle, its requests, AssetBundleManifest and Hash128, over the stand-in's own bundle format.
//
// Bundle format (UTF-8 text; the file may start after a byte offset, as LoadFromFile's offset argument says):
//   UnityStandInBundle                      first line
//   TypeName<TAB>assetName[<TAB>base64]     one asset a line; '#' lines and blank lines are skipped
// - TextAsset: the base64 bytes are its bytes.
// - GameObject: a template (not in the scene) with that name. The optional base64 bytes are UTF-8 lines
//   "path<TAB>Component1,Component2[<TAB>inactive[<TAB>material1,material2]]" that build its hierarchy: path "." is the root,
//   "a/b" a child of a child; components are type names (UnityEngine.Image, UnityEngine.UI.Text, a game class ...); the third
//   field is "inactive" or empty; the fourth gives the object's renderer its materials (Material assets of the bundle, by name).
//   Fields from the fifth on, "Component.field=value", set a public field of one of the line's components: a string, number
//   or boolean, or for a component field the component of that type on the object of the prefab at the path given ("." the
//   root), e.g. "UILib.TextureReference.rawImage=circleImg".
// - Material: the optional bytes are UTF-8 lines, its shader's name, then "property<TAB>value" (a float, or x,y,z,w for a color
//   or a vector).
// - An atlas (a ScriptableObject with a Texture2D field and a Sprite[] field, as UILib.UIAtlasHolder): the bytes are UTF-8
//   lines, the name of its texture (a Texture2D of the bundle), then "spriteName<TAB>x,y,width,height", a sprite cut from it.
// - Scene<TAB>assets/scenes/x.unity: the bundle is a scene bundle holding that scene path.
// - Any other UnityEngine.Object type (Texture2D, Material, Shader, AudioClip, Font, a ScriptableObject class ...): a blank
//   placeholder made by reflection from the type name, named assetName (given the bytes through LoadImage(byte[]) if it has it).
//   A RuntimeAnimatorController's bytes are UTF-8 lines "clipName<TAB>length[<TAB>loop]": its animation clips (states).
// - AssetBundleManifest<TAB>name, followed by lines "dep<TAB>bundle<TAB>dep1,dep2[<TAB>hash]" (one per bundle, deps may be empty).
// Asset names match case-insensitively, as the full name or as the file name without extension. A Shader keeps the full
// name given (its shader name, e.g. "T1/Default"); other assets are named after the file name without extension.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal const string Header = "UnityStandInBundle";

        sealed class Entry
        {
            public string TypeName;
            public string Name;
            public byte[] Bytes;
            public Object Instance;
            public AssetBundleManifest Manifest;
        }

        static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();
        readonly List<Entry> m_Entries = new List<Entry>();
        readonly List<string> m_ScenePaths = new List<string>();

        AssetBundle()
        {
        }

        public bool isStreamedSceneAssetBundle
        {
            get { return m_ScenePaths.Count > 0; }
        }

        public Object mainAsset
        {
            get { return m_Entries.Count > 0 ? Instantiate(m_Entries[0]) : null; }
        }

        // ---- loading ----

        internal static AssetBundle Parse(byte[] data, int offset, string name, bool quiet)
        {
            string text;
            try
            {
                text = data == null || offset >= data.Length ? string.Empty : new UTF8Encoding(false).GetString(data, offset, data.Length - offset);
            }
            catch (Exception)
            {
                text = string.Empty;
            }
            if (text.Length > 0 && text[0] == '\uFEFF')
                text = text.Substring(1);
            // A bundle built by Unity, or any data not starting with the text header, fails this
            // check and gives null.
            if (!text.StartsWith(Header, StringComparison.Ordinal))
            {
                if (!quiet)
                    Debug.LogError("Unable to read header from archive file: " + name);
                return null;
            }
            AssetBundle bundle = new AssetBundle();
            bundle.name = name ?? string.Empty;
            AssetBundleManifest manifest = null;
            string[] lines = text.Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (line.Length == 0 || line[0] == '#')
                    continue;
                string[] parts = line.Split('\t');
                if (parts.Length < 2)
                    continue;
                if (parts[0] == "dep" && manifest != null)
                {
                    manifest.Add(parts[1], parts.Length > 2 ? parts[2] : string.Empty, parts.Length > 3 ? parts[3] : null);
                    continue;
                }
                if (parts[0] == "Scene")
                {
                    bundle.m_ScenePaths.Add(parts[1]);
                    continue;
                }
                Entry e = new Entry();
                e.TypeName = parts[0];
                e.Name = parts[1];
                if (parts.Length > 2 && parts[2].Length > 0)
                {
                    try
                    {
                        e.Bytes = Convert.FromBase64String(parts[2]);
                    }
                    catch (FormatException)
                    {
                        Debug.LogWarning("AssetBundle " + name + ": bad base64 for asset " + e.Name);
                    }
                }
                if (e.TypeName == "AssetBundleManifest")
                {
                    manifest = new AssetBundleManifest();
                    manifest.name = e.Name;
                    e.Manifest = manifest;
                }
                bundle.m_Entries.Add(e);
            }
            // Unlike Unity, which refuses to load a bundle whose files are already loaded, this
            // adds another bundle each time the same file or bytes are parsed, and
            // GetAllLoadedAssetBundles lists every copy.
            lock (s_Loaded)
                s_Loaded.Add(bundle);
            return bundle;
        }

        static AssetBundle FromFile(string path, ulong offset, bool quiet)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                if (!quiet)
                    Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            byte[] data;
            try
            {
                data = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                if (!quiet)
                    Debug.LogError("Unable to open archive file: " + path + " (" + e.Message + ")");
                return null;
            }
            // An offset beyond int.MaxValue is clamped to it, which leaves an empty text and a
            // header error.
            return Parse(data, (int)Math.Min((ulong)int.MaxValue, offset), Path.GetFileName(path), quiet);
        }

        internal static AssetBundle LoadFromFile(string path, uint crc, ulong offset, bool quiet)
        {
            return FromFile(path, offset, quiet);
        }

        public static AssetBundle LoadFromFile(string path)
        {
            return FromFile(path, 0, false);
        }

        /// <summary>
        /// The crc argument is ignored by every overload here, so a mismatching checksum still
        /// loads, where Unity fails the load.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc)
        {
            return FromFile(path, 0, false);
        }

        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            return FromFile(path, offset, false);
        }

        /// <summary>
        /// The file is read and parsed on the calling thread and the request is already done on
        /// return, unlike Unity, which loads in the background.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return AssetBundleCreateRequest.Done(FromFile(path, 0, false));
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc)
        {
            return AssetBundleCreateRequest.Done(FromFile(path, 0, false));
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc, ulong offset)
        {
            return AssetBundleCreateRequest.Done(FromFile(path, offset, false));
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            return Parse(binary, 0, string.Empty, false);
        }

        public static AssetBundle LoadFromMemory(byte[] binary, uint crc)
        {
            return Parse(binary, 0, string.Empty, false);
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            return AssetBundleCreateRequest.Done(Parse(binary, 0, string.Empty, false));
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc)
        {
            return AssetBundleCreateRequest.Done(Parse(binary, 0, string.Empty, false));
        }

        public static AssetBundle LoadFromStream(Stream stream)
        {
            // The whole stream is copied into memory at once, rather than read on demand as in
            // Unity.
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return Parse(ms.ToArray(), 0, string.Empty, false);
            }
        }

        [Obsolete("Method CreateFromMemory has been renamed to LoadFromMemoryAsync")]
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return LoadFromMemoryAsync(binary);
        }

        [Obsolete("Method CreateFromMemoryImmediate has been renamed to LoadFromMemory")]
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return LoadFromMemory(binary);
        }

        [Obsolete("Method CreateFromFile has been renamed to LoadFromFile")]
        public static AssetBundle CreateFromFile(string path)
        {
            return LoadFromFile(path);
        }

        public static AssetBundle[] GetAllLoadedAssetBundles()
        {
            lock (s_Loaded)
                return s_Loaded.ToArray();
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (AssetBundle b in GetAllLoadedAssetBundles())
                b.Unload(unloadAllObjects);
        }

        // ---- assets ----

        static bool NameMatches(string entryName, string name)
        {
            if (string.Equals(entryName, name, StringComparison.OrdinalIgnoreCase))
                return true;
            string file = Path.GetFileNameWithoutExtension(entryName);
            return string.Equals(file, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileName(entryName), name, StringComparison.OrdinalIgnoreCase);
        }

        Type EntryType(Entry e)
        {
            if (e.TypeName == "GameObject")
                return typeof(GameObject);
            if (e.TypeName == "TextAsset")
                return typeof(TextAsset);
            if (e.TypeName == "AssetBundleManifest")
                return typeof(AssetBundleManifest);
            return AssetTypes.Find(e.TypeName);
        }

        Object Instantiate(Entry e)
        {
            if (!ReferenceEquals(e.Instance, null) && !e.Instance.m_Destroyed)
                return e.Instance;
            Object o;
            if (e.Manifest != null)
                o = e.Manifest;
            else if (e.TypeName == "TextAsset")
                o = new TextAsset(e.Name, e.Bytes);
            else if (e.TypeName == "GameObject")
                o = BuildTemplate(e);
            else
            {
                o = AssetTypes.CreatePlaceholder(EntryType(e), Path.GetFileNameWithoutExtension(e.Name), e.Bytes);
                if (o == null)
                    return null;
                if (e.Bytes != null && (o is Material || o is ScriptableObject))
                    ReadData(o, Encoding.UTF8.GetString(e.Bytes).Split('\n'));
            }
            if (e.TypeName != "GameObject")
                o.name = o is Shader ? e.Name : Path.GetFileNameWithoutExtension(e.Name); // a shader's name is its own ("T1/Default")
            e.Instance = AssetRegistry.Track(o);
            return o;
        }

        // A material's shader and properties, or an atlas's texture and sprites: a name, then "name<TAB>numbers" lines.
        void ReadData(Object o, string[] lines)
        {
            Material material = o as Material;
            string first = lines[0].TrimEnd('\r');
            if (material != null)
                material.shader = Shader.Find(first);
            Texture2D texture = material == null ? LoadAsset<Texture2D>(first) : null;
            List<Sprite> sprites = new List<Sprite>();
            for (int i = 1; i < lines.Length; i++)
            {
                string[] parts = lines[i].TrimEnd('\r').Split('\t');
                if (parts.Length < 2)
                    continue;
                float[] v = Array.ConvertAll(parts[1].Split(','), n => float.Parse(n, System.Globalization.CultureInfo.InvariantCulture));
                if (material == null)
                {
                    Sprite sprite = Sprite.Create(texture, new Rect(v[0], v[1], v[2], v[3]), new Vector2(0.5f, 0.5f));
                    sprite.name = parts[0];
                    sprites.Add(sprite);
                }
                else if (v.Length == 1)
                    material.SetFloat(parts[0], v[0]);
                else
                    material.SetVector(parts[0], new Vector4(v[0], v[1], v[2], v[3]));
            }
            if (material != null)
                return;
            foreach (System.Reflection.FieldInfo f in o.GetType().GetFields())
            {
                if (f.FieldType == typeof(Texture2D))
                    f.SetValue(o, texture);
                else if (f.FieldType == typeof(Sprite[]))
                    f.SetValue(o, sprites.ToArray());
            }
        }

        GameObject BuildTemplate(Entry e)
        {
            GameObject root = new GameObject(Path.GetFileNameWithoutExtension(e.Name), true);
            if (e.Bytes == null)
                return root;
            List<KeyValuePair<GameObject, string[]>> fields = new List<KeyValuePair<GameObject, string[]>>();
            foreach (string raw in Encoding.UTF8.GetString(e.Bytes).Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                if (line.Length == 0 || line[0] == '#')
                    continue;
                string[] parts = line.Split('\t');
                GameObject go = root;
                if (parts[0] != "." && parts[0].Length > 0)
                {
                    foreach (string seg in parts[0].Split('/'))
                    {
                        if (seg.Length == 0 || seg == ".")
                            continue;
                        Transform child = go.transform.Find(seg);
                        if (child == null)
                        {
                            GameObject c = new GameObject(seg, true);
                            c.m_Transform.m_Parent = go.m_Transform;
                            go.m_Transform.m_Children.Add(c.m_Transform);
                            child = c.m_Transform;
                        }
                        go = child.m_GameObject;
                    }
                }
                if (parts.Length > 1)
                {
                    foreach (string typeName in parts[1].Split(','))
                    {
                        string tn = typeName.Trim();
                        if (tn.Length == 0)
                            continue;
                        Type t = AssetTypes.Find(tn);
                        if (t == null || !typeof(Component).IsAssignableFrom(t))
                        {
                            Debug.LogWarning("AssetBundle: unknown component type " + tn + " in " + e.Name);
                            continue;
                        }
                        if (go.GetComponent(t) == null || !typeof(Transform).IsAssignableFrom(t))
                            go.AddComponent(t);
                    }
                }
                if (parts.Length > 2 && parts[2].Trim() == "inactive")
                    go.m_ActiveSelf = false;
                Renderer renderer = parts.Length > 3 ? go.GetComponent<Renderer>() : null;
                if (renderer != null)
                    renderer.sharedMaterials = Array.ConvertAll(parts[3].Split(','), m => LoadAsset<Material>(m.Trim()));
                if (parts.Length > 4)
                    fields.Add(new KeyValuePair<GameObject, string[]>(go, parts));
            }
            // the fields last, once every object they may refer to is there
            foreach (KeyValuePair<GameObject, string[]> line in fields)
            {
                for (int i = 4; i < line.Value.Length; i++)
                {
                    string field = line.Value[i];
                    int eq = field.IndexOf('='), dot = eq < 0 ? -1 : field.LastIndexOf('.', eq);
                    Type t = dot < 0 ? null : AssetTypes.Find(field.Substring(0, dot));
                    Component c = t == null ? null : line.Key.GetComponent(t);
                    System.Reflection.FieldInfo f = c == null ? null : c.GetType().GetField(field.Substring(dot + 1, eq - dot - 1));
                    if (f == null)
                    {
                        Debug.LogWarning("AssetBundle: no field " + field + " in " + e.Name);
                        continue;
                    }
                    string value = field.Substring(eq + 1);
                    if (typeof(Component).IsAssignableFrom(f.FieldType))
                    {
                        Transform target = root.transform.Find(value == "." ? string.Empty : value);
                        f.SetValue(c, target == null ? null : target.GetComponent(f.FieldType));
                    }
                    else
                        f.SetValue(c, Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return root;
        }

        public bool Contains(string name)
        {
            foreach (Entry e in m_Entries)
            {
                if (NameMatches(e.Name, name))
                    return true;
            }
            return false;
        }

        public string[] GetAllAssetNames()
        {
            List<string> names = new List<string>();
            foreach (Entry e in m_Entries)
                names.Add(e.Name.ToLowerInvariant());
            return names.ToArray();
        }

        public string[] GetAllScenePaths()
        {
            return m_ScenePaths.ToArray();
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public Object LoadAsset(string name, Type type)
        {
            if (m_Destroyed || name == null)
                return null;
            if (type == null)
                type = typeof(Object);
            foreach (Entry e in m_Entries)
            {
                if (!NameMatches(e.Name, name))
                    continue;
                Type et = EntryType(e);
                if (et == null || !(type.IsAssignableFrom(et) || et.IsAssignableFrom(type)))
                    continue;
                Object o = Instantiate(e);
                if (o != null && type.IsInstanceOfType(o))
                    return o;
            }
            return null;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        public Object[] LoadAssetWithSubAssets(string name)
        {
            return LoadAssetWithSubAssets(name, typeof(Object));
        }

        public Object[] LoadAssetWithSubAssets(string name, Type type)
        {
            Object o = LoadAsset(name, type);
            // Only the main asset comes back, with none of its sub-assets, unlike Unity, where for
            // example a texture's sprites come with it.
            return o == null ? new Object[0] : new[] { o };
        }

        public T[] LoadAssetWithSubAssets<T>(string name) where T : Object
        {
            T o = LoadAsset<T>(name);
            return o == null ? new T[0] : new[] { o };
        }

        public Object[] LoadAllAssets()
        {
            return LoadAllAssets(typeof(Object));
        }

        public Object[] LoadAllAssets(Type type)
        {
            List<Object> list = new List<Object>();
            if (m_Destroyed)
                return list.ToArray();
            if (type == null)
                type = typeof(Object);
            foreach (Entry e in m_Entries)
            {
                Type et = EntryType(e);
                if (et == null || !(type.IsAssignableFrom(et) || et.IsAssignableFrom(type)))
                    continue;
                Object o = Instantiate(e);
                if (o != null && type.IsInstanceOfType(o))
                    list.Add(o);
            }
            return list.ToArray();
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in LoadAllAssets(typeof(T)))
                list.Add((T)o);
            return list.ToArray();
        }

        public AssetBundleRequest LoadAssetAsync(string name)
        {
            return LoadAssetAsync(name, typeof(Object));
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            Object o = LoadAsset(name, type);
            // The asset is loaded before this returns, so the request is already done, unlike
            // Unity's background load.
            return AssetBundleRequest.Done(o, o == null ? new Object[0] : new[] { o });
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            return LoadAssetAsync(name, typeof(T));
        }

        public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name, Type type)
        {
            return LoadAssetAsync(name, type);
        }

        public AssetBundleRequest LoadAllAssetsAsync()
        {
            return LoadAllAssetsAsync(typeof(Object));
        }

        public AssetBundleRequest LoadAllAssetsAsync(Type type)
        {
            Object[] all = LoadAllAssets(type);
            return AssetBundleRequest.Done(all.Length > 0 ? all[0] : null, all);
        }

        public AssetBundleRequest LoadAllAssetsAsync<T>()
        {
            return LoadAllAssetsAsync(typeof(T));
        }

        [Obsolete("Method Load has been deprecated. Use LoadAsset instead")]
        public Object Load(string name)
        {
            return LoadAsset(name);
        }

        [Obsolete("Method Load has been deprecated. Use LoadAsset instead")]
        public Object Load(string name, Type type)
        {
            return LoadAsset(name, type);
        }

        [Obsolete("Method LoadAsync has been deprecated. Use LoadAssetAsync instead")]
        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            return LoadAssetAsync(name, type);
        }

        [Obsolete("Method LoadAll has been deprecated. Use LoadAllAssets instead")]
        public Object[] LoadAll()
        {
            return LoadAllAssets();
        }

        [Obsolete("Method LoadAll has been deprecated. Use LoadAllAssets instead")]
        public Object[] LoadAll(Type type)
        {
            return LoadAllAssets(type);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Entry e in m_Entries)
                {
                    if (!ReferenceEquals(e.Instance, null) && !e.Instance.m_Destroyed)
                        DestroyImmediate(e.Instance, true);
                    AssetRegistry.Forget(e.Instance);
                }
            }
            m_Entries.Clear();
            lock (s_Loaded)
                s_Loaded.Remove(this);
            m_Destroyed = true;
        }

        public AsyncOperation UnloadAsync(bool unloadAllLoadedObjects)
        {
            // The bundle is unloaded before this returns and the operation is already complete,
            // unlike Unity, which unloads in the background.
            Unload(unloadAllLoadedObjects);
            return AsyncOperation.Completed();
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_Bundle;

        public AssetBundle assetBundle
        {
            get { return m_Bundle; }
        }

        internal static AssetBundleCreateRequest Done(AssetBundle bundle)
        {
            AssetBundleCreateRequest r = new AssetBundleCreateRequest();
            r.m_Bundle = bundle;
            r.SetDone();
            return r;
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object m_Asset;
        internal Object[] m_AllAssets;

        public Object asset
        {
            get { return m_Asset; }
        }

        public Object[] allAssets
        {
            get { return m_AllAssets; }
        }

        internal static AssetBundleRequest Done(Object asset, Object[] all)
        {
            AssetBundleRequest r = new AssetBundleRequest();
            r.m_Asset = asset;
            r.m_AllAssets = all;
            r.SetDone();
            return r;
        }
    }

    public class AssetBundleManifest : Object
    {
        readonly List<string> m_Bundles = new List<string>();
        readonly Dictionary<string, string[]> m_Deps = new Dictionary<string, string[]>();
        readonly Dictionary<string, Hash128> m_Hashes = new Dictionary<string, Hash128>();

        internal AssetBundleManifest()
        {
        }

        internal void Add(string bundle, string deps, string hash)
        {
            if (!m_Bundles.Contains(bundle))
                m_Bundles.Add(bundle);
            List<string> list = new List<string>();
            foreach (string d in (deps ?? string.Empty).Split(','))
            {
                if (d.Trim().Length > 0)
                    list.Add(d.Trim());
            }
            m_Deps[bundle] = list.ToArray();
            // A dep line without a hash gets one derived from the bundle name alone, so it does
            // not change with the bundle's contents as a Unity manifest's hash does.
            m_Hashes[bundle] = string.IsNullOrEmpty(hash) ? Hash128.Compute(bundle) : Hash128.Parse(hash);
        }

        public string[] GetAllAssetBundles()
        {
            return m_Bundles.ToArray();
        }

        public string[] GetAllAssetBundlesWithVariant()
        {
            List<string> list = new List<string>();
            foreach (string b in m_Bundles)
            {
                if (b.IndexOf('.') >= 0)
                    list.Add(b);
            }
            return list.ToArray();
        }

        public string[] GetDirectDependencies(string assetBundleName)
        {
            string[] deps;
            return assetBundleName != null && m_Deps.TryGetValue(assetBundleName, out deps) ? (string[])deps.Clone() : new string[0];
        }

        public string[] GetAllDependencies(string assetBundleName)
        {
            List<string> result = new List<string>();
            Stack<string> todo = new Stack<string>();
            todo.Push(assetBundleName);
            while (todo.Count > 0)
            {
                foreach (string d in GetDirectDependencies(todo.Pop()))
                {
                    if (d != assetBundleName && !result.Contains(d))
                    {
                        result.Add(d);
                        todo.Push(d);
                    }
                }
            }
            return result.ToArray();
        }

        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            Hash128 h;
            return assetBundleName != null && m_Hashes.TryGetValue(assetBundleName, out h) ? h : new Hash128();
        }
    }

    public struct Hash128 : IComparable<Hash128>, IEquatable<Hash128>
    {
        uint m_u32_0;
        uint m_u32_1;
        uint m_u32_2;
        uint m_u32_3;

        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3)
        {
            m_u32_0 = u32_0;
            m_u32_1 = u32_1;
            m_u32_2 = u32_2;
            m_u32_3 = u32_3;
        }

        public bool isValid
        {
            get { return m_u32_0 != 0 || m_u32_1 != 0 || m_u32_2 != 0 || m_u32_3 != 0; }
        }

        public static Hash128 Parse(string hashString)
        {
            string s = (hashString ?? string.Empty).Trim().PadRight(32, '0');
            uint[] u = new uint[4];
            for (int i = 0; i < 4; i++)
            {
                uint v;
                u[i] = uint.TryParse(s.Substring(i * 8, 8), System.Globalization.NumberStyles.HexNumber, null, out v) ? v : 0u;
            }
            return new Hash128(u[0], u[1], u[2], u[3]);
        }

        public static Hash128 Compute(string data)
        {
            using (MD5 md5 = MD5.Create())
            {
                // MD5-based, so the values differ from what Unity's Hash128.Compute gives for the
                // same string.
                byte[] h = md5.ComputeHash(Encoding.UTF8.GetBytes(data ?? string.Empty));
                return new Hash128(BitConverter.ToUInt32(h, 0), BitConverter.ToUInt32(h, 4), BitConverter.ToUInt32(h, 8), BitConverter.ToUInt32(h, 12));
            }
        }

        public override string ToString()
        {
            return m_u32_0.ToString("x8") + m_u32_1.ToString("x8") + m_u32_2.ToString("x8") + m_u32_3.ToString("x8");
        }

        public int CompareTo(Hash128 rhs)
        {
            return string.CompareOrdinal(ToString(), rhs.ToString());
        }

        public bool Equals(Hash128 obj)
        {
            return m_u32_0 == obj.m_u32_0 && m_u32_1 == obj.m_u32_1 && m_u32_2 == obj.m_u32_2 && m_u32_3 == obj.m_u32_3;
        }

        public override bool Equals(object obj)
        {
            return obj is Hash128 && Equals((Hash128)obj);
        }

        public override int GetHashCode()
        {
            return (int)(m_u32_0 ^ m_u32_1 ^ m_u32_2 ^ m_u32_3);
        }

        public static bool operator ==(Hash128 hash1, Hash128 hash2) { return hash1.Equals(hash2); }
        public static bool operator !=(Hash128 hash1, Hash128 hash2) { return !hash1.Equals(hash2); }
        public static bool operator <(Hash128 x, Hash128 y) { return x.CompareTo(y) < 0; }
        public static bool operator >(Hash128 x, Hash128 y) { return x.CompareTo(y) > 0; }
    }
}
