// Stand-in for Unity UI (UnityEngine.UI): Graphic, MaskableGraphic, the mesh helpers and effects, and the canvas update registry. Meshes are built into VertexHelper; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Imitates Unity UI's rebuild cycle and mesh building. Elements queue themselves in a
    /// singleton registry for layout or graphic rebuilds, and registering creates a hidden updater
    /// object. Each LateUpdate, that updater refreshes root canvas rects and calls
    /// Canvas.SendWillRenderCanvases. A Graphic that is marked dirty does its work in the PreRender
    /// pass: it writes a quad into one shared VertexHelper, lets IMeshModifier components on its
    /// object (such as Shadow, Outline and PositionAsUV1) rewrite that data, then fills a shared
    /// Mesh and hands it to its CanvasRenderer. Materials pass through IMaterialModifier components
    /// in the same way.
    /// </summary>
    public enum CanvasUpdate
    {
        Prelayout = 0,
        Layout = 1,
        PostLayout = 2,
        PreRender = 3,
        LatePreRender = 4,
        MaxUpdateValue = 5
    }

    public interface ICanvasElement
    {
        void Rebuild(CanvasUpdate executing);
        Transform transform { get; }
        void LayoutComplete();
        void GraphicUpdateComplete();
        bool IsDestroyed();
    }

    public interface IMeshModifier
    {
        void ModifyMesh(Mesh mesh);
        void ModifyMesh(VertexHelper verts);
    }

    public interface IMaterialModifier
    {
        Material GetModifiedMaterial(Material baseMaterial);
    }

    public interface IClippable
    {
        GameObject gameObject { get; }
        void RecalculateClipping();
        RectTransform rectTransform { get; }
        void Cull(Rect clipRect, bool validRect);
        void SetClipRect(Rect value, bool validRect);
    }

    public interface IMaskable
    {
        void RecalculateMasking();
    }

    // Pending layout and graphic rebuilds, run by Canvas.ForceUpdateCanvases and once a frame after LateUpdate.
    public class CanvasUpdateRegistry
    {
        static readonly CanvasUpdateRegistry s_Instance = new CanvasUpdateRegistry();
        readonly List<ICanvasElement> m_Layout = new List<ICanvasElement>();
        readonly List<ICanvasElement> m_Graphic = new List<ICanvasElement>();
        bool m_Performing;

        public static CanvasUpdateRegistry instance { get { return s_Instance; } }

        public static void RegisterCanvasElementForLayoutRebuild(ICanvasElement element)
        {
            TryRegisterCanvasElementForLayoutRebuild(element);
        }

        public static bool TryRegisterCanvasElementForLayoutRebuild(ICanvasElement element)
        {
            if (element == null || s_Instance.m_Layout.Contains(element))
                return false;
            s_Instance.m_Layout.Add(element);
            CanvasUpdater.Ensure();
            return true;
        }

        public static void RegisterCanvasElementForGraphicRebuild(ICanvasElement element)
        {
            TryRegisterCanvasElementForGraphicRebuild(element);
        }

        public static bool TryRegisterCanvasElementForGraphicRebuild(ICanvasElement element)
        {
            // This refuses graphic registration silently during the whole update, layout phase
            // included, unlike Unity, which accepts it during layout and logs an error only inside
            // the graphic loop.
            if (element == null || s_Instance.m_Performing || s_Instance.m_Graphic.Contains(element))
                return false;
            s_Instance.m_Graphic.Add(element);
            CanvasUpdater.Ensure();
            return true;
        }

        public static void UnRegisterCanvasElementForRebuild(ICanvasElement element)
        {
            s_Instance.m_Layout.Remove(element);
            s_Instance.m_Graphic.Remove(element);
        }

        /// <summary>
        /// Both queries return one flag that covers the whole update, so each is true in both the
        /// layout and the graphic phases, unlike Unity, which tracks the two phases separately.
        /// </summary>
        public static bool IsRebuildingLayout()
        {
            return s_Instance.m_Performing;
        }

        public static bool IsRebuildingGraphics()
        {
            return s_Instance.m_Performing;
        }

        static bool Alive(ICanvasElement e)
        {
            if (e == null)
                return false;
            Object o = e as Object;
            return o == null ? !e.IsDestroyed() : o != null;
        }

        internal static void PerformUpdate()
        {
            CanvasUpdateRegistry r = s_Instance;
            if (r.m_Performing)
                return;
            r.m_Performing = true;
            try
            {
                List<ICanvasElement> layout = new List<ICanvasElement>(r.m_Layout);
                r.m_Layout.Clear();
                layout.RemoveAll(e => !Alive(e));
                // parents before children
                layout.Sort((a, b) => Depth(a.transform).CompareTo(Depth(b.transform)));
                for (int u = (int)CanvasUpdate.Prelayout; u <= (int)CanvasUpdate.PostLayout; u++)
                {
                    foreach (ICanvasElement e in layout)
                        Run(e, (CanvasUpdate)u);
                }
                foreach (ICanvasElement e in layout)
                    e.LayoutComplete();

                // Unlike Unity, nothing culls or clips between the layout and graphic phases here;
                // Unity runs its clipper registry at this point.
                List<ICanvasElement> graphics = new List<ICanvasElement>(r.m_Graphic);
                r.m_Graphic.Clear();
                graphics.RemoveAll(e => !Alive(e));
                for (int u = (int)CanvasUpdate.PreRender; u < (int)CanvasUpdate.MaxUpdateValue; u++)
                {
                    foreach (ICanvasElement e in graphics)
                        Run(e, (CanvasUpdate)u);
                }
                foreach (ICanvasElement e in graphics)
                    e.GraphicUpdateComplete();
            }
            finally
            {
                r.m_Performing = false;
            }
        }

        static void Run(ICanvasElement e, CanvasUpdate u)
        {
            try
            {
                e.Rebuild(u);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        static int Depth(Transform t)
        {
            int d = 0;
            for (; t != null; t = t.parent)
                d++;
            return d;
        }
    }

    // A hidden object whose LateUpdate runs the canvas update once a frame, as the engine does before rendering.
    internal sealed class CanvasUpdater : MonoBehaviour
    {
        static CanvasUpdater s_Updater;

        internal static void Ensure()
        {
            if (s_Updater != null)
                return;
            GameObject go = new GameObject("UI Canvas Updater");
            go.hideFlags = HideFlags.HideAndDontSave;
            DontDestroyOnLoad(go);
            s_Updater = go.AddComponent<CanvasUpdater>();
        }

        int m_ScreenWidth;
        int m_ScreenHeight;

        void LateUpdate()
        {
            if (Canvas.s_Added.Count > 0)
            {
                Canvas[] added = Canvas.s_Added.ToArray();
                Canvas.s_Added.Clear();
                foreach (Canvas c in added)
                {
                    RectTransform rt = c != null ? c.transform as RectTransform : null;
                    if (rt != null && c.isRootCanvas)
                        rt.ForceUpdateRectTransforms();
                }
            }
            if (Screen.width != m_ScreenWidth || Screen.height != m_ScreenHeight)
            {
                // the root canvases follow the screen size
                m_ScreenWidth = Screen.width;
                m_ScreenHeight = Screen.height;
                foreach (Canvas c in FindObjectsOfType<Canvas>())
                {
                    RectTransform rt = c.transform as RectTransform;
                    if (rt != null && c.isRootCanvas)
                        rt.ForceUpdateRectTransforms();
                }
            }
            Canvas.SendWillRenderCanvases();
        }
    }

    public class VertexHelper : IDisposable
    {
        readonly List<Vector3> m_Positions = new List<Vector3>();
        readonly List<Color32> m_Colors = new List<Color32>();
        readonly List<Vector4> m_Uv0S = new List<Vector4>();
        readonly List<Vector4> m_Uv1S = new List<Vector4>();
        readonly List<Vector4> m_Uv2S = new List<Vector4>();
        readonly List<Vector4> m_Uv3S = new List<Vector4>();
        readonly List<Vector3> m_Normals = new List<Vector3>();
        readonly List<Vector4> m_Tangents = new List<Vector4>();
        readonly List<int> m_Indices = new List<int>();

        static readonly Vector4 s_DefaultTangent = new Vector4(1f, 0f, 0f, -1f);
        static readonly Vector3 s_DefaultNormal = Vector3.back;

        public VertexHelper()
        {
        }

        /// <summary>
        /// The mesh argument is ignored and the helper starts empty, unlike Unity, which copies the
        /// mesh's vertex and index data in.
        /// </summary>
        public VertexHelper(Mesh m)
        {
        }

        public int currentVertCount { get { return m_Positions.Count; } }
        public int currentIndexCount { get { return m_Indices.Count; } }

        public void Clear()
        {
            m_Positions.Clear();
            m_Colors.Clear();
            m_Uv0S.Clear();
            m_Uv1S.Clear();
            m_Uv2S.Clear();
            m_Uv3S.Clear();
            m_Normals.Clear();
            m_Tangents.Clear();
            m_Indices.Clear();
        }

        public void Dispose()
        {
            Clear();
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex.position = m_Positions[i];
            vertex.color = m_Colors[i];
            vertex.uv0 = m_Uv0S[i];
            vertex.uv1 = m_Uv1S[i];
            vertex.uv2 = m_Uv2S[i];
            vertex.uv3 = m_Uv3S[i];
            vertex.normal = m_Normals[i];
            vertex.tangent = m_Tangents[i];
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            m_Positions[i] = vertex.position;
            m_Colors[i] = vertex.color;
            m_Uv0S[i] = vertex.uv0;
            m_Uv1S[i] = vertex.uv1;
            m_Uv2S[i] = vertex.uv2;
            m_Uv3S[i] = vertex.uv3;
            m_Normals[i] = vertex.normal;
            m_Tangents[i] = vertex.tangent;
        }

        public void FillMesh(Mesh mesh)
        {
            // A null mesh returns silently in this stub, whereas Unity's FillMesh has no null
            // check.
            if (mesh == null)
                return;
            mesh.Clear();
            if (m_Positions.Count >= 65000)
                throw new ArgumentException("Mesh can not have more than 65000 vertices");
            mesh.SetVertices(m_Positions);
            mesh.SetColors(m_Colors);
            // Each UV channel is cut to two components here, so z and w are dropped, unlike Unity,
            // which passes the four-component lists through.
            mesh.SetUVs(0, m_Uv0S.ConvertAll(v => (Vector2)v));
            mesh.SetUVs(1, m_Uv1S.ConvertAll(v => (Vector2)v));
            mesh.SetUVs(2, m_Uv2S.ConvertAll(v => (Vector2)v));
            mesh.SetUVs(3, m_Uv3S.ConvertAll(v => (Vector2)v));
            mesh.SetNormals(m_Normals);
            mesh.SetTangents(m_Tangents);
            mesh.SetTriangles(m_Indices, 0);
            mesh.RecalculateBounds();
        }

        public void AddVert(Vector3 position, Color32 color, Vector4 uv0, Vector4 uv1, Vector4 uv2, Vector4 uv3, Vector3 normal, Vector4 tangent)
        {
            m_Positions.Add(position);
            m_Colors.Add(color);
            m_Uv0S.Add(uv0);
            m_Uv1S.Add(uv1);
            m_Uv2S.Add(uv2);
            m_Uv3S.Add(uv3);
            m_Normals.Add(normal);
            m_Tangents.Add(tangent);
        }

        public void AddVert(Vector3 position, Color32 color, Vector4 uv0, Vector4 uv1, Vector3 normal, Vector4 tangent)
        {
            AddVert(position, color, uv0, uv1, Vector4.zero, Vector4.zero, normal, tangent);
        }

        public void AddVert(Vector3 position, Color32 color, Vector4 uv0)
        {
            AddVert(position, color, uv0, Vector4.zero, s_DefaultNormal, s_DefaultTangent);
        }

        public void AddVert(UIVertex v)
        {
            AddVert(v.position, v.color, v.uv0, v.uv1, v.uv2, v.uv3, v.normal, v.tangent);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            m_Indices.Add(idx0);
            m_Indices.Add(idx1);
            m_Indices.Add(idx2);
        }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = currentVertCount;
            for (int i = 0; i < 4; i++)
                AddVert(verts[i]);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }

        public void AddUIVertexStream(List<UIVertex> verts, List<int> indices)
        {
            if (verts != null)
            {
                foreach (UIVertex v in verts)
                    AddVert(v);
            }
            if (indices != null)
                m_Indices.AddRange(indices);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null)
                return;
            int start = currentVertCount;
            foreach (UIVertex v in verts)
                AddVert(v);
            for (int i = 0; i < verts.Count; i++)
                m_Indices.Add(start + i);
        }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null)
                return;
            stream.Clear();
            foreach (int i in m_Indices)
            {
                UIVertex v = new UIVertex();
                PopulateUIVertex(ref v, i);
                stream.Add(v);
            }
        }
    }

    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour, ICanvasElement
    {
        static Material s_DefaultUI;
        static Texture2D s_WhiteTexture;
        static Mesh s_Mesh;
        static readonly VertexHelper s_VertexHelper = new VertexHelper();

        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        [NonSerialized] RectTransform m_RectTransform;
        [NonSerialized] CanvasRenderer m_CanvasRenderer;
        [NonSerialized] Canvas m_Canvas;
        [NonSerialized] bool m_VertsDirty;
        [NonSerialized] bool m_MaterialDirty;
        [NonSerialized] protected UnityAction m_OnDirtyLayoutCallback;
        [NonSerialized] protected UnityAction m_OnDirtyVertsCallback;
        [NonSerialized] protected UnityAction m_OnDirtyMaterialCallback;
        [NonSerialized] Coroutine m_ColorTween;

        protected static Mesh workerMesh
        {
            get
            {
                if (s_Mesh == null)
                {
                    s_Mesh = new Mesh();
                    s_Mesh.name = "Shared UI Mesh";
                    s_Mesh.hideFlags = HideFlags.HideAndDontSave;
                }
                return s_Mesh;
            }
        }

        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultUI == null)
                {
                    s_DefaultUI = new Material(Shader.Find("UI/Default"));
                    s_DefaultUI.name = "Default UI Material";
                }
                return s_DefaultUI;
            }
        }

        protected static Texture2D s_WhiteTexture2D
        {
            get
            {
                if (s_WhiteTexture == null)
                    s_WhiteTexture = Texture2D.whiteTexture;
                return s_WhiteTexture;
            }
        }

        protected Graphic()
        {
        }

        public virtual Color color
        {
            get { return m_Color; }
            set
            {
                if (m_Color == value)
                    return;
                m_Color = value;
                SetVerticesDirty();
            }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public Vector4 raycastPadding { get; set; }

        /// <summary>
        /// Depth here is the sum of sibling indices from this transform up to the first object with
        /// a Canvas. For example, indices 2 and 1 below a canvas at index 0 give 3. Unity instead
        /// returns the CanvasRenderer's absolute draw depth, which is -1 when the element is not
        /// drawn.
        /// </summary>
        public int depth
        {
            get
            {
                int d = 0;
                for (Transform t = transform; t != null; t = t.parent)
                {
                    d += t.GetSiblingIndex();
                    if (t.GetComponent<Canvas>() != null)
                        break;
                }
                return d;
            }
        }

        public RectTransform rectTransform
        {
            get
            {
                if (m_RectTransform == null || !ReferenceEquals(m_RectTransform, transform))
                    m_RectTransform = transform as RectTransform;
                return m_RectTransform;
            }
        }

        public Canvas canvas
        {
            get
            {
                if (m_Canvas == null || !transform.IsChildOf(m_Canvas.transform))
                    CacheCanvas();
                return m_Canvas;
            }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (m_CanvasRenderer == null)
                {
                    m_CanvasRenderer = GetComponent<CanvasRenderer>();
                    if (m_CanvasRenderer == null)
                        m_CanvasRenderer = gameObject.AddComponent<CanvasRenderer>();
                }
                return m_CanvasRenderer;
            }
        }

        public virtual Material defaultMaterial
        {
            get { return defaultGraphicMaterial; }
        }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set
            {
                if (m_Material == value)
                    return;
                m_Material = value;
                SetMaterialDirty();
            }
        }

        public virtual Material materialForRendering
        {
            get
            {
                Material m = material;
                List<Component> components = new List<Component>();
                GetComponents(components);
                foreach (Component c in components)
                {
                    IMaterialModifier mod = c as IMaterialModifier;
                    Behaviour b = c as Behaviour;
                    if (mod != null && (b == null || b.isActiveAndEnabled))
                        m = mod.GetModifiedMaterial(m);
                }
                return m;
            }
        }

        public virtual Texture mainTexture
        {
            get { return s_WhiteTexture2D; }
        }

        public virtual void SetAllDirty()
        {
            SetLayoutDirty();
            SetVerticesDirty();
            SetMaterialDirty();
        }

        public virtual void SetLayoutDirty()
        {
            if (!IsActive())
                return;
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            if (m_OnDirtyLayoutCallback != null)
                m_OnDirtyLayoutCallback();
        }

        public virtual void SetVerticesDirty()
        {
            if (!IsActive())
                return;
            m_VertsDirty = true;
            CanvasUpdateRegistry.RegisterCanvasElementForGraphicRebuild(this);
            if (m_OnDirtyVertsCallback != null)
                m_OnDirtyVertsCallback();
        }

        public virtual void SetMaterialDirty()
        {
            if (!IsActive())
                return;
            m_MaterialDirty = true;
            CanvasUpdateRegistry.RegisterCanvasElementForGraphicRebuild(this);
            if (m_OnDirtyMaterialCallback != null)
                m_OnDirtyMaterialCallback();
        }

        public void RegisterDirtyLayoutCallback(UnityAction action) { m_OnDirtyLayoutCallback += action; }
        public void UnregisterDirtyLayoutCallback(UnityAction action) { m_OnDirtyLayoutCallback -= action; }
        public void RegisterDirtyVerticesCallback(UnityAction action) { m_OnDirtyVertsCallback += action; }
        public void UnregisterDirtyVerticesCallback(UnityAction action) { m_OnDirtyVertsCallback -= action; }
        public void RegisterDirtyMaterialCallback(UnityAction action) { m_OnDirtyMaterialCallback += action; }
        public void UnregisterDirtyMaterialCallback(UnityAction action) { m_OnDirtyMaterialCallback -= action; }

        protected override void OnRectTransformDimensionsChange()
        {
            if (gameObject.activeInHierarchy)
                SetVerticesDirty();
        }

        protected override void OnTransformParentChanged()
        {
            m_Canvas = null;
            SetAllDirty();
        }

        protected override void OnCanvasHierarchyChanged()
        {
            m_Canvas = null;
        }

        void CacheCanvas()
        {
            m_Canvas = null;
            for (Transform t = transform; t != null; t = t.parent)
            {
                Canvas c = t.GetComponent<Canvas>();
                if (c != null && c.isActiveAndEnabled)
                {
                    m_Canvas = c;
                    return;
                }
            }
        }

        public virtual void Rebuild(CanvasUpdate update)
        {
            if (update != CanvasUpdate.PreRender)
                return;
            if (m_VertsDirty)
            {
                UpdateGeometry();
                m_VertsDirty = false;
            }
            if (m_MaterialDirty)
            {
                UpdateMaterial();
                m_MaterialDirty = false;
            }
        }

        public virtual void LayoutComplete()
        {
        }

        public virtual void GraphicUpdateComplete()
        {
        }

        protected virtual void UpdateMaterial()
        {
            if (!IsActive())
                return;
            canvasRenderer.materialCount = 1;
            canvasRenderer.SetMaterial(materialForRendering, 0);
            canvasRenderer.SetTexture(mainTexture);
        }

        protected virtual void UpdateGeometry()
        {
            DoMeshGeneration();
        }

        void DoMeshGeneration()
        {
            if (rectTransform != null && rectTransform.rect.width >= 0 && rectTransform.rect.height >= 0)
                OnPopulateMesh(s_VertexHelper);
            else
                s_VertexHelper.Clear();
            List<Component> components = new List<Component>();
            GetComponents(components);
            foreach (Component c in components)
            {
                IMeshModifier mod = c as IMeshModifier;
                if (mod != null)
                    mod.ModifyMesh(s_VertexHelper);
            }
            s_VertexHelper.FillMesh(workerMesh);
            canvasRenderer.SetMesh(workerMesh);
        }

        [Obsolete("Use OnPopulateMesh(VertexHelper vh) instead.", false)]
        protected virtual void OnPopulateMesh(Mesh m)
        {
            OnPopulateMesh(s_VertexHelper);
            s_VertexHelper.FillMesh(m);
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = GetPixelAdjustedRect();
            Vector4 v = new Vector4(r.x, r.y, r.x + r.width, r.y + r.height);
            Color32 color32 = color;
            vh.Clear();
            vh.AddVert(new Vector3(v.x, v.y), color32, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(v.x, v.w), color32, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(v.z, v.w), color32, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(v.z, v.y), color32, new Vector2(1f, 0f));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            CacheCanvas();
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            CanvasUpdateRegistry.UnRegisterCanvasElementForRebuild(this);
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }

        public virtual void SetNativeSize()
        {
        }

        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled)
                return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (Component c in t.GetComponents<Component>())
                {
                    ICanvasRaycastFilter filter = c as ICanvasRaycastFilter;
                    Behaviour b = c as Behaviour;
                    if (filter == null || (b != null && !b.isActiveAndEnabled))
                        continue;
                    if (!filter.IsRaycastLocationValid(sp, eventCamera))
                        return false;
                }
            }
            return true;
        }

        public Vector2 PixelAdjustPoint(Vector2 point)
        {
            Canvas c = canvas;
            if (c == null || c.renderMode == RenderMode.WorldSpace || c.scaleFactor == 0f || !c.pixelPerfect)
                return point;
            return RectTransformUtility.PixelAdjustPoint(point, transform, c);
        }

        public Rect GetPixelAdjustedRect()
        {
            // This returns the raw rect even on a pixel-perfect canvas, unlike Unity, which snaps
            // it to pixels in that case.
            return rectTransform == null ? new Rect() : rectTransform.rect;
        }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
        }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            if (canvasRenderer == null || (!useRGB && !useAlpha))
                return;
            Color from = canvasRenderer.GetColor();
            if (!useRGB)
                targetColor = new Color(from.r, from.g, from.b, targetColor.a);
            else if (!useAlpha)
                targetColor = new Color(targetColor.r, targetColor.g, targetColor.b, from.a);
            if (m_ColorTween != null)
            {
                StopCoroutine(m_ColorTween);
                m_ColorTween = null;
            }
            if (duration <= 0f || !isActiveAndEnabled)
            {
                canvasRenderer.SetColor(targetColor);
                return;
            }
            m_ColorTween = StartCoroutine(FadeColor(from, targetColor, duration, ignoreTimeScale));
        }

        IEnumerator FadeColor(Color from, Color to, float duration, bool ignoreTimeScale)
        {
            float elapsed = 0f;
            while (elapsed < duration)
            {
                elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                canvasRenderer.SetColor(Color.Lerp(from, to, Mathf.Clamp01(elapsed / duration)));
                yield return null;
            }
            m_ColorTween = null;
        }

        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            CrossFadeColor(new Color(1f, 1f, 1f, alpha), duration, ignoreTimeScale, true, false);
        }

        bool ICanvasElement.IsDestroyed()
        {
            return IsDestroyed();
        }

        Transform ICanvasElement.transform
        {
            get { return transform; }
        }
    }

    public abstract class MaskableGraphic : Graphic, IClippable, IMaskable, IMaterialModifier
    {
        [Serializable]
        public class CullStateChangedEvent : UnityEvent<bool>
        {
        }

        [NonSerialized] protected bool m_ShouldRecalculateStencil = true;
        [NonSerialized] protected Material m_MaskMaterial;
        [NonSerialized] protected bool m_IncludeForMasking;
        [NonSerialized] protected int m_StencilValue;
        [SerializeField] bool m_Maskable = true;
        [SerializeField] CullStateChangedEvent m_OnCullStateChanged = new CullStateChangedEvent();

        public CullStateChangedEvent onCullStateChanged
        {
            get { return m_OnCullStateChanged; }
            set { m_OnCullStateChanged = value; }
        }

        public bool maskable
        {
            get { return m_Maskable; }
            set
            {
                if (value == m_Maskable)
                    return;
                m_Maskable = value;
                m_ShouldRecalculateStencil = true;
                SetMaterialDirty();
            }
        }

        public bool isMaskingGraphic { get; set; }

        /// <summary>
        /// This returns the base material unchanged, so maskable graphics never get a stencil
        /// material here, unlike Unity.
        /// </summary>
        public virtual Material GetModifiedMaterial(Material baseMaterial)
        {
            return baseMaterial;
        }

        public virtual void Cull(Rect clipRect, bool validRect)
        {
            bool cull = !validRect || !clipRect.Overlaps(rootCanvasRect, true);
            if (canvasRenderer.cull != cull)
            {
                canvasRenderer.cull = cull;
                m_OnCullStateChanged.Invoke(cull);
                SetVerticesDirty();
            }
        }

        Rect rootCanvasRect
        {
            get
            {
                Vector3[] corners = new Vector3[4];
                rectTransform.GetWorldCorners(corners);
                Canvas c = canvas;
                if (c != null)
                {
                    Transform root = c.rootCanvas.transform;
                    for (int i = 0; i < 4; i++)
                        corners[i] = root.InverseTransformPoint(corners[i]);
                }
                Vector2 min = corners[0], max = corners[0];
                for (int i = 1; i < 4; i++)
                {
                    min = Vector2.Min(corners[i], min);
                    max = Vector2.Max(corners[i], max);
                }
                return new Rect(min, max - min);
            }
        }

        public virtual void SetClipRect(Rect clipRect, bool validRect)
        {
            if (validRect)
                canvasRenderer.EnableRectClipping(clipRect);
            else
                canvasRenderer.DisableRectClipping();
        }

        /// <summary>
        /// The empty body ignores the softness, unlike Unity, which passes it on to the
        /// CanvasRenderer.
        /// </summary>
        public virtual void SetClipSoftness(Vector2 clipSoftness)
        {
        }

        /// <summary>
        /// The empty body means no parent RectMask2D is looked up or registered with, unlike Unity.
        /// </summary>
        public virtual void RecalculateClipping()
        {
        }

        public virtual void RecalculateMasking()
        {
            m_ShouldRecalculateStencil = true;
            SetMaterialDirty();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            m_ShouldRecalculateStencil = true;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            m_ShouldRecalculateStencil = true;
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        [NonSerialized] Graphic m_Graphic;

        protected BaseMeshEffect()
        {
        }

        protected Graphic graphic
        {
            get
            {
                if (m_Graphic == null)
                    m_Graphic = GetComponent<Graphic>();
                return m_Graphic;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (graphic != null)
                graphic.SetVerticesDirty();
        }

        protected override void OnDisable()
        {
            if (graphic != null)
                graphic.SetVerticesDirty();
            base.OnDisable();
        }

        protected override void OnDidApplyAnimationProperties()
        {
            if (graphic != null)
                graphic.SetVerticesDirty();
            base.OnDidApplyAnimationProperties();
        }

        public virtual void ModifyMesh(Mesh mesh)
        {
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        const float kMaxEffectDistance = 600f;

        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);
        [SerializeField] bool m_UseGraphicAlpha = true;

        protected Shadow()
        {
        }

        public Color effectColor
        {
            get { return m_EffectColor; }
            set
            {
                m_EffectColor = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        public Vector2 effectDistance
        {
            get { return m_EffectDistance; }
            set
            {
                value.x = Mathf.Clamp(value.x, -kMaxEffectDistance, kMaxEffectDistance);
                value.y = Mathf.Clamp(value.y, -kMaxEffectDistance, kMaxEffectDistance);
                if (m_EffectDistance == value)
                    return;
                m_EffectDistance = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        public bool useGraphicAlpha
        {
            get { return m_UseGraphicAlpha; }
            set
            {
                m_UseGraphicAlpha = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            int needed = verts.Count + end - start;
            if (verts.Capacity < needed)
                verts.Capacity = needed;
            for (int i = start; i < end; ++i)
            {
                UIVertex vt = verts[i];
                verts.Add(vt);
                Vector3 v = vt.position;
                v.x += x;
                v.y += y;
                vt.position = v;
                Color32 c = color;
                if (m_UseGraphicAlpha)
                    c.a = (byte)((c.a * verts[i].color.a) / 255);
                vt.color = c;
                verts[i] = vt;
            }
        }

        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            ApplyShadowZeroAlloc(verts, color, start, end, x, y);
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;
            List<UIVertex> output = new List<UIVertex>();
            vh.GetUIVertexStream(output);
            ApplyShadow(output, effectColor, 0, output.Count, effectDistance.x, effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(output);
        }
    }

    public class Outline : Shadow
    {
        protected Outline()
        {
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;
            List<UIVertex> verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            int neededCapacity = verts.Count * 5;
            if (verts.Capacity < neededCapacity)
                verts.Capacity = neededCapacity;
            int start = 0;
            int end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, effectDistance.y);
            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, -effectDistance.y);
            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, effectDistance.y);
            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, -effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }

    public class PositionAsUV1 : BaseMeshEffect
    {
        protected PositionAsUV1()
        {
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            UIVertex vert = new UIVertex();
            for (int i = 0; i < vh.currentVertCount; i++)
            {
                vh.PopulateUIVertex(ref vert, i);
                vert.uv1 = new Vector2(vert.position.x, vert.position.y);
                vh.SetUIVertex(vert, i);
            }
        }
    }

    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour, ICanvasRaycastFilter, IMaterialModifier
    {
        [SerializeField] bool m_ShowMaskGraphic = true;
        [NonSerialized] Graphic m_Graphic;

        protected Mask()
        {
        }

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public Graphic graphic
        {
            get
            {
                if (m_Graphic == null)
                    m_Graphic = GetComponent<Graphic>();
                return m_Graphic;
            }
        }

        public bool showMaskGraphic
        {
            get { return m_ShowMaskGraphic; }
            set
            {
                if (m_ShowMaskGraphic == value)
                    return;
                m_ShowMaskGraphic = value;
                if (graphic != null)
                    graphic.SetMaterialDirty();
            }
        }

        public virtual bool MaskEnabled()
        {
            return IsActive() && graphic != null;
        }

        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
        }

        /// <summary>
        /// This returns the base material unchanged, so the stub neither writes stencil values nor
        /// hides the graphic when showMaskGraphic is false, as Unity does.
        /// </summary>
        public virtual Material GetModifiedMaterial(Material baseMaterial)
        {
            return baseMaterial;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (graphic != null)
                graphic.SetMaterialDirty();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (graphic != null)
                graphic.SetMaterialDirty();
        }
    }

    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class RectMask2D : UIBehaviour, ICanvasRaycastFilter
    {
        readonly HashSet<IClippable> m_ClipTargets = new HashSet<IClippable>();

        protected RectMask2D()
        {
        }

        public Vector4 padding { get; set; }
        public Vector2Int softness { get; set; }

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>
        /// This is the local rect of the RectTransform, not the rect in canvas space that Unity
        /// returns, and the padding is not applied.
        /// </summary>
        public Rect canvasRect
        {
            get { return rectTransform.rect; }
        }

        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
        }

        /// <summary>
        /// Each target gets this mask's own rect, with no intersection with parent masks and no
        /// culling, unlike Unity's RectMask2D.
        /// </summary>
        public virtual void PerformClipping()
        {
            foreach (IClippable c in m_ClipTargets)
                c.SetClipRect(canvasRect, isActiveAndEnabled);
        }

        public void AddClippable(IClippable clippable)
        {
            if (clippable != null && m_ClipTargets.Add(clippable))
                clippable.SetClipRect(canvasRect, isActiveAndEnabled);
        }

        public void RemoveClippable(IClippable clippable)
        {
            if (clippable != null && m_ClipTargets.Remove(clippable))
                clippable.SetClipRect(new Rect(), false);
        }
    }
}
