// Stand-in for the Unity engine: Mesh, MeshFilter, the renderers (keep their materials, Unity's .material instancing rule), lights, Projector, Skybox, LODGroup, FlareLayer, StaticBatchingUtility, Graphics and GL (draw nothing).
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }
    public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }
    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3, Rectangle = 3, Disc = 4 }
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
    public enum LightRenderMode { Auto = 0, ForcePixel = 1, ForceVertex = 2 }
    public enum LineAlignment { View = 0, Local = 1, TransformZ = 1 }
    public enum LineTextureMode { Stretch = 0, Tile = 1, DistributePerSegment = 2, RepeatPerSegment = 3 }
    public enum LightmapsMode { NonDirectional = 0, CombinedDirectional = 1 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public enum LODFadeMode { None = 0, CrossFade = 1, SpeedTree = 2 }
    public enum MotionVectorGenerationMode { Camera = 0, Object = 1, ForceNoMotion = 2 }

    public partial struct BoneWeight
    {
        public float weight0, weight1, weight2, weight3;
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
    }

    public sealed partial class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector4[] m_Tangents = new Vector4[0];
        Vector2[] m_UV = new Vector2[0], m_UV2 = new Vector2[0], m_UV3 = new Vector2[0], m_UV4 = new Vector2[0];
        Color[] m_Colors = new Color[0];
        List<int[]> m_SubMeshes = new List<int[]> { new int[0] };
        List<MeshTopology> m_Topologies = new List<MeshTopology> { MeshTopology.Triangles };
        Bounds m_Bounds;

        public Mesh() { }

        static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

        public Vector3[] vertices { get { return Copy(m_Vertices); } set { m_Vertices = Copy(value); RecalculateBounds(); } }
        public Vector3[] normals { get { return Copy(m_Normals); } set { m_Normals = Copy(value); } }
        public Vector4[] tangents { get { return Copy(m_Tangents); } set { m_Tangents = Copy(value); } }
        public Vector2[] uv { get { return Copy(m_UV); } set { m_UV = Copy(value); } }
        public Vector2[] uv2 { get { return Copy(m_UV2); } set { m_UV2 = Copy(value); } }
        public Vector2[] uv3 { get { return Copy(m_UV3); } set { m_UV3 = Copy(value); } }
        public Vector2[] uv4 { get { return Copy(m_UV4); } set { m_UV4 = Copy(value); } }
        public Color[] colors { get { return Copy(m_Colors); } set { m_Colors = Copy(value); } }

        public Color32[] colors32
        {
            get { Color32[] r = new Color32[m_Colors.Length]; for (int i = 0; i < r.Length; i++) r[i] = m_Colors[i]; return r; }
            set { m_Colors = new Color[value == null ? 0 : value.Length]; for (int i = 0; i < m_Colors.Length; i++) m_Colors[i] = value[i]; }
        }

        public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];
        public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
        public int vertexCount { get { return m_Vertices.Length; } }
        public bool isReadable { get { return true; } }
        public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }

        public int subMeshCount
        {
            get { return m_SubMeshes.Count; }
            set
            {
                while (m_SubMeshes.Count < value) { m_SubMeshes.Add(new int[0]); m_Topologies.Add(MeshTopology.Triangles); }
                while (m_SubMeshes.Count > Math.Max(1, value)) { m_SubMeshes.RemoveAt(m_SubMeshes.Count - 1); m_Topologies.RemoveAt(m_Topologies.Count - 1); }
            }
        }

        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] s in m_SubMeshes) all.AddRange(s);
                return all.ToArray();
            }
            set
            {
                m_SubMeshes = new List<int[]> { Copy(value) };
                m_Topologies = new List<MeshTopology> { MeshTopology.Triangles };
            }
        }

        public int[] GetTriangles(int submesh) { return Copy(m_SubMeshes[submesh]); }
        public int[] GetIndices(int submesh) { return Copy(m_SubMeshes[submesh]); }
        public MeshTopology GetTopology(int submesh) { return m_Topologies[submesh]; }
        public uint GetIndexCount(int submesh) { return (uint)m_SubMeshes[submesh].Length; }

        /// <summary>
        /// Unlike Unity, where SetTriangles and SetIndices recalculate the bounds unless
        /// calculateBounds is false, no overload here touches the bounds. They change only when
        /// vertices are assigned or RecalculateBounds is called, and the calculateBounds argument
        /// is ignored.
        /// </summary>
        public void SetTriangles(int[] triangles, int submesh) { SetIndices(triangles, MeshTopology.Triangles, submesh); }
        public void SetTriangles(int[] triangles, int submesh, bool calculateBounds) { SetTriangles(triangles, submesh); }
        public void SetTriangles(List<int> triangles, int submesh) { SetTriangles(triangles.ToArray(), submesh); }
        public void SetTriangles(List<int> triangles, int submesh, bool calculateBounds) { SetTriangles(triangles.ToArray(), submesh); }

        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            // A submesh index past the end grows the submesh list here, padding it with empty
            // triangle lists. Unity instead reports an error and leaves the mesh unchanged.
            if (submesh >= m_SubMeshes.Count) subMeshCount = submesh + 1;
            m_SubMeshes[submesh] = Copy(indices);
            m_Topologies[submesh] = topology;
        }

        public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds) { SetIndices(indices, topology, submesh); }

        public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
        public void SetNormals(List<Vector3> inNormals) { normals = inNormals.ToArray(); }
        public void SetTangents(List<Vector4> inTangents) { tangents = inTangents.ToArray(); }
        public void SetColors(List<Color> inColors) { colors = inColors.ToArray(); }
        public void SetColors(List<Color32> inColors) { colors32 = inColors.ToArray(); }

        public void SetUVs(int channel, List<Vector2> uvs)
        {
            Vector2[] a = uvs.ToArray();
            switch (channel) { case 0: m_UV = a; break; case 1: m_UV2 = a; break; case 2: m_UV3 = a; break; default: m_UV4 = a; break; }
        }

        public void GetVertices(List<Vector3> result) { result.Clear(); result.AddRange(m_Vertices); }
        public void GetNormals(List<Vector3> result) { result.Clear(); result.AddRange(m_Normals); }
        public void GetColors(List<Color> result) { result.Clear(); result.AddRange(m_Colors); }
        public void GetTriangles(List<int> result, int submesh) { result.Clear(); result.AddRange(m_SubMeshes[submesh]); }

        public void GetUVs(int channel, List<Vector2> result)
        {
            result.Clear();
            result.AddRange(channel == 0 ? m_UV : channel == 1 ? m_UV2 : channel == 2 ? m_UV3 : m_UV4);
        }

        public void Clear() { Clear(true); }

        public void Clear(bool keepVertexLayout)
        {
            m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_Tangents = new Vector4[0];
            m_UV = new Vector2[0]; m_UV2 = new Vector2[0]; m_UV3 = new Vector2[0]; m_UV4 = new Vector2[0];
            m_Colors = new Color[0];
            m_SubMeshes = new List<int[]> { new int[0] };
            m_Topologies = new List<MeshTopology> { MeshTopology.Triangles };
            boneWeights = new BoneWeight[0];
            m_Bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { m_Bounds = new Bounds(); return; }
            Vector3 lo = m_Vertices[0], hi = m_Vertices[0];
            foreach (Vector3 v in m_Vertices) { lo = Vector3.Min(lo, v); hi = Vector3.Max(hi, v); }
            Bounds b = new Bounds();
            b.SetMinMax(lo, hi);
            m_Bounds = b;
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            for (int s = 0; s < m_SubMeshes.Count; s++)
            {
                if (m_Topologies[s] != MeshTopology.Triangles) continue;
                int[] t = m_SubMeshes[s];
                for (int i = 0; i + 2 < t.Length; i += 3)
                {
                    Vector3 a = m_Vertices[t[i]], b = m_Vertices[t[i + 1]], c = m_Vertices[t[i + 2]];
                    Vector3 f = Vector3.Cross(b - a, c - a);
                    n[t[i]] += f; n[t[i + 1]] += f; n[t[i + 2]] += f;
                }
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }

        /// <summary>
        /// Unity derives tangents from the UVs and normals of the triangles. This stub gives every
        /// vertex the same tangent (1, 0, 0, 1), whatever the geometry.
        /// </summary>
        public void RecalculateTangents() { m_Tangents = new Vector4[m_Vertices.Length]; for (int i = 0; i < m_Tangents.Length; i++) m_Tangents[i] = new Vector4(1f, 0f, 0f, 1f); }
        public void MarkDynamic() { }
        /// <summary>
        /// The markNoLongerReadable argument is ignored, so the mesh keeps its data and isReadable
        /// stays true. In Unity, passing true frees the CPU copy and isReadable turns false.
        /// </summary>
        public void UploadMeshData(bool markNoLongerReadable) { }
        public void Optimize() { }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true); }

        /// <summary>
        /// Only positions, the first UV channel, colours and triangle indices are combined.
        /// Normals, tangents, the other UV channels and bone weights come out empty because Clear
        /// runs first. Unity combines those attributes as well.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<Color> cols = new List<Color>();
            List<int[]> subs = new List<int[]>();
            List<int> merged = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                int offset = verts.Count;
                foreach (Vector3 v in ci.mesh.m_Vertices) verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(v) : v);
                uvs.AddRange(ci.mesh.m_UV.Length == ci.mesh.m_Vertices.Length ? ci.mesh.m_UV : new Vector2[ci.mesh.m_Vertices.Length]);
                foreach (Color c in ci.mesh.m_Colors.Length == ci.mesh.m_Vertices.Length ? ci.mesh.m_Colors : NewColors(ci.mesh.m_Vertices.Length)) cols.Add(c);
                int[] tri = ci.mesh.m_SubMeshes[Math.Min(ci.subMeshIndex, ci.mesh.m_SubMeshes.Count - 1)];
                int[] shifted = new int[tri.Length];
                for (int i = 0; i < tri.Length; i++) shifted[i] = tri[i] + offset;
                if (mergeSubMeshes) merged.AddRange(shifted); else subs.Add(shifted);
            }
            Clear();
            m_Vertices = verts.ToArray();
            m_UV = uvs.ToArray();
            m_Colors = cols.ToArray();
            m_SubMeshes = mergeSubMeshes ? new List<int[]> { merged.ToArray() } : (subs.Count > 0 ? subs : new List<int[]> { new int[0] });
            m_Topologies = new List<MeshTopology>();
            for (int i = 0; i < m_SubMeshes.Count; i++) m_Topologies.Add(MeshTopology.Triangles);
            RecalculateBounds();
        }

        static Color[] NewColors(int n) { Color[] c = new Color[n]; for (int i = 0; i < n; i++) c[i] = Color.white; return c; }
    }

    public partial struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
        public Vector4 lightmapScaleOffset { get; set; }
    }

    public sealed partial class MeshFilter : Component
    {
        Mesh m_Mesh;
        bool m_Instanced;
        int m_OwnerId;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_Instanced = false; m_OwnerId = GetInstanceID(); } }

        public Mesh mesh
        {
            get
            {
                if (m_OwnerId != GetInstanceID()) { m_OwnerId = GetInstanceID(); m_Instanced = false; }
                if (m_Mesh != null && !m_Instanced)
                {
                    m_Mesh = (Mesh)Instantiate(m_Mesh);
                    m_Mesh.name = m_Mesh.name.Replace("(Clone)", "") + " Instance";
                    m_Instanced = true;
                }
                else if (m_Mesh == null)
                {
                    m_Mesh = new Mesh();
                    m_Instanced = true;
                }
                return m_Mesh;
            }
            set { m_Mesh = value; m_Instanced = true; m_OwnerId = GetInstanceID(); }
        }
    }

    public partial class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool[] m_Instanced = new bool[0];
        MaterialPropertyBlock m_PropertyBlock;
        bool m_Enabled = true;
        int m_OwnerId;

        // A copied renderer (Instantiate) owns none of the material instances it was copied with.
        void Own()
        {
            if (m_OwnerId == GetInstanceID()) return;
            m_OwnerId = GetInstanceID();
            m_Instanced = new bool[m_Materials.Length];
        }

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isVisible { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool castShadows { get { return shadowCastingMode != ShadowCastingMode.Off; } set { shadowCastingMode = value ? ShadowCastingMode.On : ShadowCastingMode.Off; } }
        public bool receiveShadows { get; set; } = true;
        public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
        public bool useLightProbes { get { return lightProbeUsage != LightProbeUsage.Off; } set { lightProbeUsage = value ? LightProbeUsage.BlendProbes : LightProbeUsage.Off; } }
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
        public MotionVectorGenerationMode motionVectorGenerationMode { get; set; }
        public Transform probeAnchor { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public int realtimeLightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
        public Vector4 realtimeLightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
        public int sortingOrder { get; set; }
        public int rendererPriority { get; set; }
        public uint renderingLayerMask { get; set; } = 1;
        public bool allowOcclusionWhenDynamic { get; set; } = true;
        /// <summary>
        /// This is always false here, because StaticBatchingUtility.Combine does nothing. In Unity
        /// it turns true for renderers that have been statically batched.
        /// </summary>
        public bool isPartOfStaticBatch { get { return false; } }

        int m_SortingLayerID;
        public int sortingLayerID { get { return m_SortingLayerID; } set { m_SortingLayerID = value; } }
        public string sortingLayerName { get { return SortingLayer.IDToName(m_SortingLayerID); } set { m_SortingLayerID = SortingLayer.NameToID(value); } }

        public Matrix4x4 localToWorldMatrix { get { return transform.localToWorldMatrix; } }
        public Matrix4x4 worldToLocalMatrix { get { return transform.worldToLocalMatrix; } }

        // World bounds: the mesh's bounds (if any) through the transform, else a point at the position.
        public Bounds bounds
        {
            get
            {
                Bounds local;
                if (!TryGetLocalBounds(out local))
                    return new Bounds(transform.position, Vector3.zero);
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 c = local.center, e = local.extents;
                Bounds b = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z);
                    b.Encapsulate(m.MultiplyPoint3x4(corner));
                }
                return b;
            }
        }

        internal virtual bool TryGetLocalBounds(out Bounds local)
        {
            MeshFilter mf = GetComponent<MeshFilter>();
            if (mf != null && mf.sharedMesh != null) { local = mf.sharedMesh.bounds; return true; }
            local = new Bounds();
            return false;
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                Own();
                if (m_Materials.Length == 0) { m_Materials = new Material[1]; m_Instanced = new bool[1]; }
                m_Materials[0] = value;
                m_Instanced[0] = false;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set
            {
                m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
                m_OwnerId = GetInstanceID();
                m_Instanced = new bool[m_Materials.Length];
            }
        }

        // Unity's rule: the first access clones the shared material for this renderer only; later accesses give the same copy.
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) return null;
                Instance(0);
                return m_Materials[0];
            }
            set
            {
                Own();
                if (m_Materials.Length == 0) { m_Materials = new Material[1]; m_Instanced = new bool[1]; }
                m_Materials[0] = value;
                m_Instanced[0] = true;
            }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++) Instance(i);
                return (Material[])m_Materials.Clone();
            }
            set
            {
                m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
                m_OwnerId = GetInstanceID();
                m_Instanced = new bool[m_Materials.Length];
                for (int i = 0; i < m_Instanced.Length; i++) m_Instanced[i] = true;
            }
        }

        void Instance(int i)
        {
            Own();
            if (m_Instanced.Length != m_Materials.Length) Array.Resize(ref m_Instanced, m_Materials.Length);
            if (m_Instanced[i] || m_Materials[i] == null) return;
            m_Materials[i] = m_Materials[i].CloneInstance();
            m_Instanced[i] = true;
        }

        public void GetSharedMaterials(List<Material> m) { m.Clear(); m.AddRange(m_Materials); }
        public void GetMaterials(List<Material> m) { m.Clear(); m.AddRange(materials); }

        public bool HasPropertyBlock() { return m_PropertyBlock != null && !m_PropertyBlock.isEmpty; }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null) { m_PropertyBlock = null; return; }
            m_PropertyBlock = new MaterialPropertyBlock();
            m_PropertyBlock.m_Sheet = properties.m_Sheet.Copy();
        }

        /// <summary>
        /// The material index is ignored, so the block replaces the renderer-wide one. Unity keeps
        /// a separate block for each material slot.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex) { SetPropertyBlock(properties); }

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.Clear();
            if (m_PropertyBlock != null) dest.m_Sheet = m_PropertyBlock.m_Sheet.Copy();
        }

        /// <summary>
        /// Like the setter, this ignores materialIndex and returns the renderer-wide block. Unity
        /// returns the block stored for that slot.
        /// </summary>
        public void GetPropertyBlock(MaterialPropertyBlock dest, int materialIndex) { GetPropertyBlock(dest); }
    }

    public partial class MeshRenderer : Renderer
    {
        public Mesh additionalVertexStreams { get; set; }
    }

    public partial class SkinnedMeshRenderer : Renderer
    {
        Bounds m_LocalBounds;
        bool m_HasLocalBounds;

        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public Mesh sharedMesh { get; set; }
        public SkinQuality quality { get; set; } = SkinQuality.Auto;
        public bool updateWhenOffscreen { get; set; }
        public bool skinnedMotionVectors { get; set; }

        public Bounds localBounds
        {
            get { return m_HasLocalBounds ? m_LocalBounds : (sharedMesh != null ? sharedMesh.bounds : new Bounds()); }
            set { m_LocalBounds = value; m_HasLocalBounds = true; }
        }

        internal override bool TryGetLocalBounds(out Bounds local)
        {
            local = localBounds;
            return m_HasLocalBounds || sharedMesh != null;
        }

        readonly Dictionary<int, float> m_BlendShapeWeights = new Dictionary<int, float>();
        public float GetBlendShapeWeight(int index) { float w; return m_BlendShapeWeights.TryGetValue(index, out w) ? w : 0f; }
        public void SetBlendShapeWeight(int index, float value) { m_BlendShapeWeights[index] = value; }

        // The stand-in does no skinning: the baked mesh is the shared mesh as it is.
        public void BakeMesh(Mesh mesh)
        {
            if (mesh == null) return;
            mesh.Clear();
            if (sharedMesh == null) return;
            mesh.vertices = sharedMesh.vertices;
            mesh.normals = sharedMesh.normals;
            mesh.uv = sharedMesh.uv;
            mesh.colors = sharedMesh.colors;
            mesh.subMeshCount = sharedMesh.subMeshCount;
            for (int i = 0; i < sharedMesh.subMeshCount; i++) mesh.SetTriangles(sharedMesh.GetTriangles(i), i);
        }
    }

    public partial class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, Math.Max(0, value)); }
        }

        public int numPositions { get { return positionCount; } set { positionCount = value; } }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
        public void SetPositions(Vector3[] positions) { m_Positions = (Vector3[])positions.Clone(); }
        public int GetPositions(Vector3[] positions) { int n = Math.Min(positions.Length, m_Positions.Length); Array.Copy(m_Positions, positions, n); return n; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }

        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public AnimationCurve widthCurve { get; set; } = new AnimationCurve(new Keyframe(0f, 1f));
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public Gradient colorGradient { get; set; } = new Gradient();
        public int numCornerVertices { get; set; }
        public int numCapVertices { get; set; }
        public LineAlignment alignment { get; set; }
        public LineTextureMode textureMode { get; set; }
    }

    public partial class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public AnimationCurve widthCurve { get; set; } = new AnimationCurve(new Keyframe(0f, 1f));
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public Gradient colorGradient { get; set; } = new Gradient();
        public bool autodestruct { get; set; }
        public bool emitting { get; set; } = true;
        public float minVertexDistance { get; set; } = 0.1f;
        public int numCornerVertices { get; set; }
        public int numCapVertices { get; set; }
        public LineAlignment alignment { get; set; }
        public LineTextureMode textureMode { get; set; }
        /// <summary>
        /// No trail is ever recorded here, so positionCount is always 0 and Clear has nothing to
        /// remove. Unity records positions as the object moves.
        /// </summary>
        public int positionCount { get { return 0; } }
        public void Clear() { }
    }

    public sealed partial class Projector : Behaviour
    {
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
        public float fieldOfView { get; set; } = 60f;
        public float aspectRatio { get; set; } = 1f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 10f;
        public int ignoreLayers { get; set; }
        public Material material { get; set; }
    }

    public sealed partial class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float bounceIntensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; } = 1f;
        public float shadowBias { get; set; } = 0.05f;
        public float shadowNormalBias { get; set; } = 0.4f;
        public int cullingMask { get; set; } = -1;
        public LightRenderMode renderMode { get; set; }
        public Texture cookie { get; set; }
        public float cookieSize { get; set; } = 10f;
        public Flare flare { get; set; }
        public float colorTemperature { get; set; } = 6570f;
        /// <summary>
        /// Command buffers are neither kept nor run here. Unity attaches them to the light and
        /// executes them at the given light event.
        /// </summary>
        public void AddCommandBuffer(LightEvent evt, CommandBuffer buffer) { }
        public void RemoveCommandBuffer(LightEvent evt, CommandBuffer buffer) { }
        public void RemoveAllCommandBuffers() { }
    }

    public sealed partial class Flare : Object { }

    public sealed partial class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
        public Texture2D lightmapDir { get; set; }
        public Texture2D shadowMask { get; set; }
        public Texture2D lightmapLight { get { return lightmapColor; } set { lightmapColor = value; } }
        public Texture2D lightmapFar { get { return lightmapColor; } set { lightmapColor = value; } }
        public Texture2D lightmapNear { get { return lightmapDir; } set { lightmapDir = value; } }
    }

    public sealed partial class LightmapSettings : Object
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
        public static LightmapsMode lightmapsMode { get; set; } = LightmapsMode.NonDirectional;
    }

    public sealed partial class RenderSettings : Object
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static AmbientMode ambientMode { get; set; } = AmbientMode.Skybox;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Color ambientSkyColor { get { return ambientLight; } set { ambientLight = value; } }
        public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f, 1f);
        public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f, 1f);
        public static float ambientIntensity { get; set; } = 1f;
        public static Material skybox { get; set; }
        public static Light sun { get; set; }
        public static float reflectionIntensity { get; set; } = 1f;
        public static int reflectionBounces { get; set; } = 1;
        public static DefaultReflectionMode defaultReflectionMode { get; set; }
        public static int defaultReflectionResolution { get; set; } = 128;
        public static Cubemap customReflection { get; set; }
        public static float haloStrength { get; set; } = 0.5f;
        public static float flareStrength { get; set; } = 1f;
        public static float flareFadeSpeed { get; set; } = 3f;
        public static Color subtractiveShadowColor { get; set; } = new Color(0.42f, 0.478f, 0.627f, 1f);
    }

    public sealed partial class FlareLayer : Behaviour { }

    // Static batching is a draw-call optimisation: with nothing drawn there is nothing to combine.
    public sealed partial class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
    }

    public sealed partial class Skybox : Behaviour
    {
        public Material material { get; set; }
    }

    public partial struct LOD
    {
        public float screenRelativeTransitionHeight;
        public float fadeTransitionWidth;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
            fadeTransitionWidth = 0f;
        }
    }

    public partial class LODGroup : Component
    {
        LOD[] m_LODs = new LOD[0];
        int m_Forced = -1;

        public bool enabled { get; set; } = true;
        public Vector3 localReferencePoint { get; set; }
        public float size { get; set; } = 1f;
        public int lodCount { get { return m_LODs.Length; } }
        public LODFadeMode fadeMode { get; set; }
        public bool animateCrossFading { get; set; }
        public static float crossFadeAnimationDuration { get; set; } = 0.5f;

        public LOD[] GetLODs() { return (LOD[])m_LODs.Clone(); }
        public void SetLODs(LOD[] lods) { m_LODs = lods == null ? new LOD[0] : (LOD[])lods.Clone(); }
        /// <summary>
        /// Unity recomputes size and localReferencePoint from the group's renderers. This stub
        /// leaves both as they were last set.
        /// </summary>
        public void RecalculateBounds() { }
        /// <summary>
        /// The forced index is only stored. Unity shows that LOD level and hides the renderers of
        /// the other levels, but no renderer is enabled or disabled here.
        /// </summary>
        public void ForceLOD(int index) { m_Forced = index; }
    }

    // Sorting layers: the project's own, back to front, from ProjectSettings/SortingLayers.txt (one name a line, "Default"
    // first) beside the program, as a Unity build carries its project's settings; then every other name asked for, each
    // given a stable id in order of first use. A layer's id is its value.
    public partial struct SortingLayer
    {
        static readonly List<string> s_Names = ReadProjectLayers();

        static List<string> ReadProjectLayers()
        {
            List<string> names = new List<string> { "Default" };
            string file = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(SortingLayer).Assembly.Location), "ProjectSettings", "SortingLayers.txt");
            if (System.IO.File.Exists(file))
            {
                foreach (string line in System.IO.File.ReadAllLines(file))
                {
                    string name = line.Trim();
                    if (name.Length > 0 && !names.Contains(name)) names.Add(name);
                }
            }
            return names;
        }

        int m_Id;

        public int id { get { return m_Id; } }
        public string name { get { return IDToName(m_Id); } }
        public int value { get { return m_Id; } }

        public static SortingLayer[] layers
        {
            get
            {
                lock (s_Names)
                {
                    SortingLayer[] r = new SortingLayer[s_Names.Count];
                    for (int i = 0; i < r.Length; i++) r[i].m_Id = i;
                    return r;
                }
            }
        }

        public static int GetLayerValueFromID(int id) { return id; }
        public static int GetLayerValueFromName(string name) { return NameToID(name); }

        public static string IDToName(int id)
        {
            lock (s_Names) return id >= 0 && id < s_Names.Count ? s_Names[id] : "<unknown layer>";
        }

        public static int NameToID(string name)
        {
            if (string.IsNullOrEmpty(name)) return 0;
            lock (s_Names)
            {
                int i = s_Names.IndexOf(name);
                if (i < 0) { s_Names.Add(name); i = s_Names.Count - 1; }
                return i;
            }
        }

        public static bool IsValid(int id) { lock (s_Names) return id >= 0 && id < s_Names.Count; }
    }

    // Draws nothing; Blit only makes the destination the active render target, as Unity leaves it.
    public sealed partial class Graphics
    {
        public static RenderBuffer activeColorBuffer { get { return new RenderBuffer(RenderTexture.active); } }
        public static RenderBuffer activeDepthBuffer { get { return new RenderBuffer(RenderTexture.active); } }

        public static void Blit(Texture source, RenderTexture dest) { RenderTexture.active = dest; }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { RenderTexture.active = dest; }
        public static void Blit(Texture source, Material mat, int pass = -1) { RenderTexture.active = null; }
        public static void Blit(Texture source, RenderTexture dest, Vector2 scale, Vector2 offset) { RenderTexture.active = dest; }
        public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) { RenderTexture.active = dest; }
        /// <summary>
        /// The destination is left unchanged here, whereas Unity copies the source's pixel data
        /// into it.
        /// </summary>
        public static void CopyTexture(Texture src, Texture dst) { }
        public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
        public static void SetRenderTarget(RenderBuffer colorBuffer, RenderBuffer depthBuffer) { RenderTexture.active = colorBuffer.m_Texture; }
        public static void SetRenderTarget(RenderBuffer[] colorBuffers, RenderBuffer depthBuffer) { RenderTexture.active = colorBuffers != null && colorBuffers.Length > 0 ? colorBuffers[0].m_Texture : null; }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex, MaterialPropertyBlock properties) { }
        public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
        public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation, int materialIndex) { }
        public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { }
        public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix, int materialIndex) { }
        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices) { }
        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices, int count) { }
        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices, int count, MaterialPropertyBlock properties) { }
        public static void DrawTexture(Rect screenRect, Texture texture) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
        public static void ExecuteCommandBuffer(CommandBuffer buffer) { }
        public static void ClearRandomWriteTargets() { }
    }

    // Immediate-mode drawing: keeps the matrix stack and the current color, draws nothing.
    public sealed partial class GL
    {
        public const int TRIANGLES = 4;
        public const int TRIANGLE_STRIP = 5;
        public const int QUADS = 7;
        public const int LINES = 1;
        public const int LINE_STRIP = 2;

        static readonly Stack<Matrix4x4> s_Stack = new Stack<Matrix4x4>();
        static Matrix4x4 s_Model = Matrix4x4.identity;
        static Matrix4x4 s_Projection = Matrix4x4.identity;
        static Matrix4x4 s_View = Matrix4x4.identity;
        static UnityEngine.Color s_Color = UnityEngine.Color.white;
        static int s_Mode = -1;

        public static bool invertCulling { get; set; }
        public static bool wireframe { get; set; }
        public static bool sRGBWrite { get; set; }
        public static Matrix4x4 modelview { get { return s_View * s_Model; } set { s_View = Matrix4x4.identity; s_Model = value; } }

        public static void PushMatrix() { s_Stack.Push(s_Model); s_Stack.Push(s_View); s_Stack.Push(s_Projection); }

        public static void PopMatrix()
        {
            if (s_Stack.Count < 3) return;
            s_Projection = s_Stack.Pop();
            s_View = s_Stack.Pop();
            s_Model = s_Stack.Pop();
        }

        public static void LoadIdentity() { s_Model = Matrix4x4.identity; s_View = Matrix4x4.identity; }
        public static void LoadOrtho() { s_Projection = Matrix4x4.Ortho(0f, 1f, 0f, 1f, -1f, 100f); LoadIdentity(); }
        public static void LoadPixelMatrix() { s_Projection = Matrix4x4.Ortho(0f, Screen.width, 0f, Screen.height, -1f, 100f); LoadIdentity(); }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { s_Projection = Matrix4x4.Ortho(left, right, bottom, top, -1f, 100f); LoadIdentity(); }
        public static void LoadProjectionMatrix(Matrix4x4 mat) { s_Projection = mat; }
        public static void MultMatrix(Matrix4x4 m) { s_Model = s_Model * m; }
        /// <summary>
        /// The matrix comes back unchanged. Unity adjusts it for the graphics API, such as its
        /// depth range and a y flip when rendering into a texture.
        /// </summary>
        public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) { return proj; }

        public static void Begin(int mode) { s_Mode = mode; }
        public static void End() { s_Mode = -1; }
        public static void Color(UnityEngine.Color c) { s_Color = c; }
        public static void Vertex(Vector3 v) { }
        public static void Vertex3(float x, float y, float z) { }
        public static void TexCoord(Vector3 v) { }
        public static void TexCoord2(float x, float y) { }
        public static void TexCoord3(float x, float y, float z) { }
        public static void MultiTexCoord2(int unit, float x, float y) { }
        public static void Clear(bool clearDepth, bool clearColor, UnityEngine.Color backgroundColor) { }
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth) { }
        public static void Viewport(Rect pixelRect) { }
        public static void Flush() { }
        public static void IssuePluginEvent(IntPtr callback, int eventID) { }
    }
}
