// Stand-in for the Unity engine: Shader (named, found by name, global values kept), Material and MaterialPropertyBlock (keep what is set on them).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class Shader : Object
    {
        static readonly Dictionary<string, int> s_PropertyIds = new Dictionary<string, int>();
        static readonly List<string> s_PropertyNames = new List<string> { string.Empty };
        static readonly Dictionary<string, WeakReference> s_ByName = new Dictionary<string, WeakReference>();
        static readonly Dictionary<int, object> s_Globals = new Dictionary<int, object>();
        static readonly HashSet<string> s_GlobalKeywords = new HashSet<string>();

        Shader() { }

        internal Shader(string shaderName) { name = shaderName; }

        public override string name
        {
            get { return base.name; }
            set
            {
                base.name = value;
                if (!string.IsNullOrEmpty(value))
                {
                    lock (s_ByName)
                    {
                        WeakReference known;
                        if (!s_ByName.TryGetValue(value, out known) || !(known.Target is Shader) || ((Shader)known.Target).m_Destroyed)
                            s_ByName[value] = new WeakReference(this);
                    }
                }
            }
        }

        /// <summary>
        /// Always true in this stub, unlike Unity, which gives false for a shader that cannot run
        /// on the current graphics device.
        /// </summary>
        public bool isSupported { get { return true; } }
        public int maximumLOD { get; set; } = -1;
        public int renderQueue { get; internal set; } = 2000;
        public static int globalMaximumLOD { get; set; } = int.MaxValue;
        public static string globalRenderPipeline { get; set; } = string.Empty;

        // The shader of that name the game has loaded (from a bundle) or created; else a plain shader of that name.
        public static Shader Find(string name)
        {
            if (name == null)
                return null;
            lock (s_ByName)
            {
                WeakReference known;
                if (s_ByName.TryGetValue(name, out known))
                {
                    Shader s = known.Target as Shader;
                    if (s != null && !s.m_Destroyed)
                        return s;
                }
            }
            // Unity's Shader.Find returns null when no shader of that name is loaded, so code here
            // that checks the result for null never sees a missing shader.
            return new Shader(name);
        }

        public static int PropertyToID(string name)
        {
            if (name == null)
                name = string.Empty;
            lock (s_PropertyIds)
            {
                int id;
                if (!s_PropertyIds.TryGetValue(name, out id))
                {
                    id = s_PropertyNames.Count;
                    s_PropertyIds[name] = id;
                    s_PropertyNames.Add(name);
                }
                return id;
            }
        }

        internal static string IDToName(int id)
        {
            lock (s_PropertyIds)
                return id > 0 && id < s_PropertyNames.Count ? s_PropertyNames[id] : string.Empty;
        }

        static T GetGlobal<T>(int id)
        {
            object v;
            return s_Globals.TryGetValue(id, out v) && v is T ? (T)v : default(T);
        }

        public static void SetGlobalFloat(string name, float value) { s_Globals[PropertyToID(name)] = value; }
        public static void SetGlobalFloat(int nameID, float value) { s_Globals[nameID] = value; }
        public static void SetGlobalInt(string name, int value) { s_Globals[PropertyToID(name)] = (float)value; }
        public static void SetGlobalInt(int nameID, int value) { s_Globals[nameID] = (float)value; }
        public static void SetGlobalColor(string name, Color value) { s_Globals[PropertyToID(name)] = (Vector4)value; }
        public static void SetGlobalColor(int nameID, Color value) { s_Globals[nameID] = (Vector4)value; }
        public static void SetGlobalVector(string name, Vector4 value) { s_Globals[PropertyToID(name)] = value; }
        public static void SetGlobalVector(int nameID, Vector4 value) { s_Globals[nameID] = value; }
        public static void SetGlobalMatrix(string name, Matrix4x4 value) { s_Globals[PropertyToID(name)] = value; }
        public static void SetGlobalMatrix(int nameID, Matrix4x4 value) { s_Globals[nameID] = value; }
        public static void SetGlobalTexture(string name, Texture value) { s_Globals[PropertyToID(name)] = value; }
        public static void SetGlobalTexture(int nameID, Texture value) { s_Globals[nameID] = value; }
        public static void SetGlobalFloatArray(string name, float[] values) { s_Globals[PropertyToID(name)] = values; }
        public static void SetGlobalVectorArray(string name, Vector4[] values) { s_Globals[PropertyToID(name)] = values; }

        public static float GetGlobalFloat(string name) { return GetGlobal<float>(PropertyToID(name)); }
        public static float GetGlobalFloat(int nameID) { return GetGlobal<float>(nameID); }
        public static int GetGlobalInt(string name) { return (int)GetGlobal<float>(PropertyToID(name)); }
        public static int GetGlobalInt(int nameID) { return (int)GetGlobal<float>(nameID); }
        public static Color GetGlobalColor(string name) { return GetGlobal<Vector4>(PropertyToID(name)); }
        public static Color GetGlobalColor(int nameID) { return GetGlobal<Vector4>(nameID); }
        public static Vector4 GetGlobalVector(string name) { return GetGlobal<Vector4>(PropertyToID(name)); }
        public static Vector4 GetGlobalVector(int nameID) { return GetGlobal<Vector4>(nameID); }
        public static Matrix4x4 GetGlobalMatrix(string name) { return GetGlobal<Matrix4x4>(PropertyToID(name)); }
        public static Matrix4x4 GetGlobalMatrix(int nameID) { return GetGlobal<Matrix4x4>(nameID); }
        public static Texture GetGlobalTexture(string name) { return GetGlobal<Texture>(PropertyToID(name)); }
        public static Texture GetGlobalTexture(int nameID) { return GetGlobal<Texture>(nameID); }

        public static void EnableKeyword(string keyword) { s_GlobalKeywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { s_GlobalKeywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return s_GlobalKeywords.Contains(keyword); }
        /// <summary>
        /// Empty in this stub; in Unity it fully loads every shader in memory ahead of use.
        /// </summary>
        public static void WarmupAllShaders() { }
    }

    // Property values by id, for Material and MaterialPropertyBlock (a plain dictionary, so a copied material gets its own).
    internal static class PropertySheet
    {
        internal static Dictionary<int, object> Copy(this Dictionary<int, object> values)
        {
            Dictionary<int, object> s = new Dictionary<int, object>();
            foreach (KeyValuePair<int, object> p in values)
                s[p.Key] = p.Value is Array ? ((Array)p.Value).Clone() : p.Value;
            return s;
        }

        internal static void Set(this Dictionary<int, object> values, int id, object value) { values[id] = value; }

        internal static T Get<T>(this Dictionary<int, object> values, int id)
        {
            object v;
            return values.TryGetValue(id, out v) && v is T ? (T)v : default(T);
        }

        internal static bool Has(this Dictionary<int, object> values, int id) { return values.ContainsKey(id); }
    }

    public partial class Material : Object
    {
        static readonly int s_ColorId = Shader.PropertyToID("_Color");
        static readonly int s_MainTexId = Shader.PropertyToID("_MainTex");
        static readonly int s_MainTexStId = Shader.PropertyToID("_MainTex_ST");

        internal Dictionary<int, object> m_Sheet = new Dictionary<int, object>();
        readonly List<string> m_Keywords = new List<string>();
        Shader m_Shader;
        int m_RenderQueue = -1;

        // A material loaded without its data (a placeholder asset) uses Unity's default shader.
        Material() : this(Shader.Find("Standard")) { }

        public Material(Shader shader)
        {
            m_Shader = shader;
            name = string.Empty;
        }

        public Material(Material source)
        {
            if (source == null)
                return;
            m_Shader = source.m_Shader;
            m_Sheet = source.m_Sheet.Copy();
            m_Keywords.AddRange(source.m_Keywords);
            m_RenderQueue = source.m_RenderQueue;
            name = source.name;
            enableInstancing = source.enableInstancing;
            globalIlluminationFlags = source.globalIlluminationFlags;
        }

        // Unity's obsolete constructor from shader source: a material with a plain shader named after the source's first quoted name.
        public Material(string contents)
        {
            string shaderName = contents ?? string.Empty;
            int a = shaderName.IndexOf('"');
            int b = a >= 0 ? shaderName.IndexOf('"', a + 1) : -1;
            if (b > a) shaderName = shaderName.Substring(a + 1, b - a - 1);
            m_Shader = Shader.Find(shaderName);
        }

        internal Material CloneInstance()
        {
            Material m = new Material(this);
            m.name = name + " (Instance)";
            return m;
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : (m_Shader != null ? m_Shader.renderQueue : 2000); }
            set { m_RenderQueue = value; }
        }

        public bool enableInstancing { get; set; }
        public MaterialGlobalIlluminationFlags globalIlluminationFlags { get; set; }
        /// <summary>
        /// Fixed at one in this stub, whereas Unity reports the number of passes in the material's
        /// shader.
        /// </summary>
        public int passCount { get { return 1; } }

        public Color color { get { return GetColor(s_ColorId); } set { SetColor(s_ColorId, value); } }
        public Texture mainTexture { get { return GetTexture(s_MainTexId); } set { SetTexture(s_MainTexId, value); } }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset(s_MainTexId); }
            set { SetTextureOffset(s_MainTexId, value); }
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale(s_MainTexId); }
            set { SetTextureScale(s_MainTexId, value); }
        }

        public string[] shaderKeywords
        {
            get { return m_Keywords.ToArray(); }
            set { m_Keywords.Clear(); if (value != null) m_Keywords.AddRange(value); }
        }

        public void EnableKeyword(string keyword) { if (!m_Keywords.Contains(keyword)) m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }

        // The stand-in's shaders declare every property a material is asked about.
        public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
        /// <summary>
        /// In Unity this is true only for properties the shader declares; here any material with a
        /// shader answers true for every id, and one without a shader answers true only for values
        /// set on it.
        /// </summary>
        public bool HasProperty(int nameID) { return m_Shader != null || m_Sheet.Has(nameID); }

        public void SetFloat(string name, float value) { m_Sheet.Set(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { m_Sheet.Set(nameID, value); }
        public float GetFloat(string name) { return m_Sheet.Get<float>(Shader.PropertyToID(name)); }
        public float GetFloat(int nameID) { return m_Sheet.Get<float>(nameID); }
        public void SetInt(string name, int value) { m_Sheet.Set(Shader.PropertyToID(name), (float)value); }
        public void SetInt(int nameID, int value) { m_Sheet.Set(nameID, (float)value); }
        public int GetInt(string name) { return (int)m_Sheet.Get<float>(Shader.PropertyToID(name)); }
        public int GetInt(int nameID) { return (int)m_Sheet.Get<float>(nameID); }
        public void SetColor(string name, Color value) { m_Sheet.Set(Shader.PropertyToID(name), (Vector4)value); }
        public void SetColor(int nameID, Color value) { m_Sheet.Set(nameID, (Vector4)value); }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
        public Color GetColor(int nameID) { return m_Sheet.Has(nameID) ? (Color)m_Sheet.Get<Vector4>(nameID) : (nameID == s_ColorId ? Color.white : Color.clear); }
        public void SetVector(string name, Vector4 value) { m_Sheet.Set(Shader.PropertyToID(name), value); }
        public void SetVector(int nameID, Vector4 value) { m_Sheet.Set(nameID, value); }
        public Vector4 GetVector(string name) { return m_Sheet.Get<Vector4>(Shader.PropertyToID(name)); }
        public Vector4 GetVector(int nameID) { return m_Sheet.Get<Vector4>(nameID); }
        public void SetMatrix(string name, Matrix4x4 value) { m_Sheet.Set(Shader.PropertyToID(name), value); }
        public void SetMatrix(int nameID, Matrix4x4 value) { m_Sheet.Set(nameID, value); }
        public Matrix4x4 GetMatrix(string name) { return m_Sheet.Get<Matrix4x4>(Shader.PropertyToID(name)); }
        public Matrix4x4 GetMatrix(int nameID) { return m_Sheet.Get<Matrix4x4>(nameID); }
        public void SetTexture(string name, Texture value) { m_Sheet.Set(Shader.PropertyToID(name), value); }
        public void SetTexture(int nameID, Texture value) { m_Sheet.Set(nameID, value); }
        public Texture GetTexture(string name) { return m_Sheet.Get<Texture>(Shader.PropertyToID(name)); }
        public Texture GetTexture(int nameID) { return m_Sheet.Get<Texture>(nameID); }
        public void SetFloatArray(string name, float[] values) { m_Sheet.Set(Shader.PropertyToID(name), (float[])values.Clone()); }
        public void SetFloatArray(int nameID, float[] values) { m_Sheet.Set(nameID, (float[])values.Clone()); }
        public void SetVectorArray(string name, Vector4[] values) { m_Sheet.Set(Shader.PropertyToID(name), (Vector4[])values.Clone()); }
        public void SetVectorArray(int nameID, Vector4[] values) { m_Sheet.Set(nameID, (Vector4[])values.Clone()); }
        public void SetColorArray(string name, Color[] values) { m_Sheet.Set(Shader.PropertyToID(name), (Color[])values.Clone()); }

        static int StId(int texId) { return Shader.PropertyToID(Shader.IDToName(texId) + "_ST"); }

        Vector4 GetST(int texId)
        {
            int st = StId(texId);
            return m_Sheet.Has(st) ? m_Sheet.Get<Vector4>(st) : new Vector4(1f, 1f, 0f, 0f);
        }

        public void SetTextureOffset(string name, Vector2 value) { SetTextureOffset(Shader.PropertyToID(name), value); }
        public void SetTextureOffset(int nameID, Vector2 value) { Vector4 st = GetST(nameID); st.z = value.x; st.w = value.y; m_Sheet.Set(StId(nameID), st); }
        public Vector2 GetTextureOffset(string name) { return GetTextureOffset(Shader.PropertyToID(name)); }
        public Vector2 GetTextureOffset(int nameID) { Vector4 st = GetST(nameID); return new Vector2(st.z, st.w); }
        public void SetTextureScale(string name, Vector2 value) { SetTextureScale(Shader.PropertyToID(name), value); }
        public void SetTextureScale(int nameID, Vector2 value) { Vector4 st = GetST(nameID); st.x = value.x; st.y = value.y; m_Sheet.Set(StId(nameID), st); }
        public Vector2 GetTextureScale(string name) { return GetTextureScale(Shader.PropertyToID(name)); }
        public Vector2 GetTextureScale(int nameID) { Vector4 st = GetST(nameID); return new Vector2(st.x, st.y); }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null)
                return;
            m_Sheet = mat.m_Sheet.Copy();
            m_Keywords.Clear();
            m_Keywords.AddRange(mat.m_Keywords);
        }

        public void Lerp(Material start, Material end, float t)
        {
            foreach (KeyValuePair<int, object> p in start.m_Sheet)
            {
                object e;
                if (!end.m_Sheet.TryGetValue(p.Key, out e)) continue;
                if (p.Value is float && e is float) m_Sheet.Set(p.Key, Mathf.Lerp((float)p.Value, (float)e, t));
                else if (p.Value is Vector4 && e is Vector4) m_Sheet.Set(p.Key, Vector4.Lerp((Vector4)p.Value, (Vector4)e, t));
            }
        }

        /// <summary>
        /// Does nothing and answers true in this stub; in Unity it activates the given pass of the
        /// shader for immediate drawing.
        /// </summary>
        public bool SetPass(int pass) { return true; }
        /// <summary>
        /// Always empty here, and the next overload always gives defaultValue, whereas Unity looks
        /// the tag up in the shader and in override tags set on the material.
        /// </summary>
        public string GetTag(string tag, bool searchFallbacks) { return string.Empty; }
        public string GetTag(string tag, bool searchFallbacks, string defaultValue) { return defaultValue; }
        /// <summary>
        /// This method and the next ignore their arguments, so an override tag never shows in
        /// GetTag and a disabled pass stays enabled, unlike Unity, which keeps both on the
        /// material.
        /// </summary>
        public void SetOverrideTag(string tag, string val) { }
        public void SetShaderPassEnabled(string passName, bool enabled) { }
    }

    [Flags]
    public enum MaterialGlobalIlluminationFlags
    {
        None = 0,
        RealtimeEmissive = 1,
        BakedEmissive = 2,
        AnyEmissive = 3,
        EmissiveIsBlack = 4
    }

    public sealed partial class MaterialPropertyBlock
    {
        internal Dictionary<int, object> m_Sheet = new Dictionary<int, object>();

        public bool isEmpty { get { return m_Sheet.Count == 0; } }

        public void Clear() { m_Sheet.Clear(); }
        public void SetFloat(string name, float value) { m_Sheet.Set(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { m_Sheet.Set(nameID, value); }
        public float GetFloat(string name) { return m_Sheet.Get<float>(Shader.PropertyToID(name)); }
        public float GetFloat(int nameID) { return m_Sheet.Get<float>(nameID); }
        public void SetInt(string name, int value) { m_Sheet.Set(Shader.PropertyToID(name), (float)value); }
        public void SetInt(int nameID, int value) { m_Sheet.Set(nameID, (float)value); }
        public int GetInt(string name) { return (int)m_Sheet.Get<float>(Shader.PropertyToID(name)); }
        public void SetColor(string name, Color value) { m_Sheet.Set(Shader.PropertyToID(name), (Vector4)value); }
        public void SetColor(int nameID, Color value) { m_Sheet.Set(nameID, (Vector4)value); }
        public Color GetColor(string name) { return m_Sheet.Get<Vector4>(Shader.PropertyToID(name)); }
        public Color GetColor(int nameID) { return m_Sheet.Get<Vector4>(nameID); }
        public void SetVector(string name, Vector4 value) { m_Sheet.Set(Shader.PropertyToID(name), value); }
        public void SetVector(int nameID, Vector4 value) { m_Sheet.Set(nameID, value); }
        public Vector4 GetVector(string name) { return m_Sheet.Get<Vector4>(Shader.PropertyToID(name)); }
        public Vector4 GetVector(int nameID) { return m_Sheet.Get<Vector4>(nameID); }
        public void SetMatrix(string name, Matrix4x4 value) { m_Sheet.Set(Shader.PropertyToID(name), value); }
        public void SetMatrix(int nameID, Matrix4x4 value) { m_Sheet.Set(nameID, value); }
        public Matrix4x4 GetMatrix(string name) { return m_Sheet.Get<Matrix4x4>(Shader.PropertyToID(name)); }
        public void SetTexture(string name, Texture value) { m_Sheet.Set(Shader.PropertyToID(name), value); }
        public void SetTexture(int nameID, Texture value) { m_Sheet.Set(nameID, value); }
        public Texture GetTexture(string name) { return m_Sheet.Get<Texture>(Shader.PropertyToID(name)); }
        public Texture GetTexture(int nameID) { return m_Sheet.Get<Texture>(nameID); }
        public void SetFloatArray(string name, float[] values) { m_Sheet.Set(Shader.PropertyToID(name), (float[])values.Clone()); }
        public void SetVectorArray(string name, Vector4[] values) { m_Sheet.Set(Shader.PropertyToID(name), (Vector4[])values.Clone()); }
    }
}
