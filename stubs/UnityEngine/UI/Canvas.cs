// Stand-in for the Unity engine: Canvas, CanvasGroup, CanvasRenderer and RenderMode (they keep what is set on them; nothing is drawn).
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    [Flags]
    public enum AdditionalCanvasShaderChannels
    {
        None = 0,
        TexCoord1 = 1,
        TexCoord2 = 2,
        TexCoord3 = 4,
        Normal = 8,
        Tangent = 16
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed partial class Canvas : Behaviour
    {
        public delegate void WillRenderCanvases();

        public static event WillRenderCanvases willRenderCanvases;

        internal static readonly List<Canvas> s_Added = new List<Canvas>();

        RenderMode m_RenderMode;
        float m_ScaleFactor = 1f;
        int m_SortingOrder;
        bool m_OverrideSorting;
        int m_SortingLayerID;

        Canvas()
        {
            // laid out over the screen at the next canvas update, once it is on its object
            s_Added.Add(this);
            CanvasUpdater.Ensure();
        }

        public RenderMode renderMode
        {
            get { return isRootCanvas ? m_RenderMode : rootCanvas.renderMode; } // a nested canvas renders as its root
            set { m_RenderMode = value; SyncRootRect(); }
        }

        public float scaleFactor
        {
            get { return m_ScaleFactor; }
            set { m_ScaleFactor = value <= 0f ? 1f : value; SyncRootRect(); }
        }

        public bool isRootCanvas
        {
            get
            {
                Transform p = transform == null ? null : transform.parent;
                return p == null || p.GetComponentInParent<Canvas>() == null;
            }
        }

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Transform t = transform == null ? null : transform.parent; t != null; t = t.parent)
                {
                    Canvas c = t.GetComponent<Canvas>();
                    if (c != null)
                        root = c;
                }
                return root;
            }
        }

        public bool overrideSorting
        {
            get { return isRootCanvas || m_OverrideSorting; }
            set { m_OverrideSorting = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = Mathf.Clamp(value, short.MinValue, short.MaxValue); }
        }

        // one setting under two names, as in Unity
        public string sortingLayerName
        {
            get { return SortingLayer.IDToName(m_SortingLayerID); }
            set { m_SortingLayerID = SortingLayer.NameToID(value); }
        }

        public int sortingLayerID
        {
            get { return m_SortingLayerID; }
            set { m_SortingLayerID = value; }
        }
        Camera m_WorldCamera;
        float m_PlaneDistance = 100f;

        public Camera worldCamera
        {
            get { return isRootCanvas ? m_WorldCamera : rootCanvas.worldCamera; }
            set { m_WorldCamera = value; SyncRootRect(); }
        }

        public float planeDistance
        {
            get { return m_PlaneDistance; }
            set { m_PlaneDistance = value; SyncRootRect(); }
        }

        public bool pixelPerfect { get; set; }
        public bool overridePixelPerfect { get; set; }
        public float referencePixelsPerUnit { get; set; } = 100f;
        public float normalizedSortingGridSize { get; set; } = 0.1f;
        public int targetDisplay { get; set; }
        public AdditionalCanvasShaderChannels additionalShaderChannels { get; set; }

        /// <summary>
        /// This gives the sorting order that was set, unlike Unity, where renderOrder is the order
        /// in which the canvas is emitted for rendering.
        /// </summary>
        public int renderOrder
        {
            get { return m_SortingOrder; }
        }

        public int cachedSortingLayerValue
        {
            get { return SortingLayer.GetLayerValueFromID(m_SortingLayerID); }
        }

        public Rect pixelRect
        {
            get { return new Rect(0f, 0f, ScreenWidth, ScreenHeight); }
        }

        public static Material GetDefaultCanvasMaterial()
        {
            return Graphic.defaultGraphicMaterial;
        }

        public static Material GetETC1SupportedCanvasMaterial()
        {
            return Graphic.defaultGraphicMaterial;
        }

        // Runs the canvas update: the willRenderCanvases listeners, then the pending layout and graphic rebuilds.
        public static void ForceUpdateCanvases()
        {
            SendWillRenderCanvases();
        }

        internal static void SendWillRenderCanvases()
        {
            if (willRenderCanvases != null)
                willRenderCanvases();
            CanvasUpdateRegistry.PerformUpdate();
        }

        internal static float ScreenWidth
        {
            get { return Screen.width; }
        }

        internal static float ScreenHeight
        {
            get { return Screen.height; }
        }

        void SyncRootRect()
        {
            RectTransform rt = transform as RectTransform;
            if (rt != null)
                rt.ForceUpdateRectTransforms();
        }
    }

    public sealed partial class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return blocksRaycasts;
        }
    }

    public sealed partial class CanvasRenderer : Component
    {
        Color m_Color = Color.white;
        float m_Alpha = 1f;
        readonly List<Material> m_Materials = new List<Material>();
        Texture m_Texture;
        Mesh m_Mesh;

        public bool hasPopInstruction { get; set; }
        public int materialCount
        {
            get { return m_Materials.Count; }
            set
            {
                while (m_Materials.Count < value)
                    m_Materials.Add(null);
                if (m_Materials.Count > value)
                    m_Materials.RemoveRange(value, m_Materials.Count - value);
            }
        }
        public int popMaterialCount { get; set; }
        /// <summary>
        /// This is always 0 here, unlike Unity, which gives the renderer's depth under its root
        /// canvas.
        /// </summary>
        public int absoluteDepth { get { return 0; } }
        /// <summary>
        /// This is always false here, unlike Unity, which reports whether a change has invalidated
        /// the positions of the generated geometry.
        /// </summary>
        public bool hasMoved { get { return false; } }
        public bool cullTransparentMesh { get; set; }
        public bool hasRectClipping { get; private set; }
        public bool cull { get; set; }
        public Rect clipRect { get; private set; }

        public void SetColor(Color color) { m_Color = color; }
        public Color GetColor() { return m_Color; }
        public void SetAlpha(float alpha) { m_Alpha = alpha; }
        public float GetAlpha() { return m_Alpha; }
        public float GetInheritedAlpha()
        {
            float a = m_Alpha;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null)
                {
                    a *= g.alpha;
                    if (g.ignoreParentGroups)
                        break;
                }
            }
            return a;
        }

        public void SetMaterial(Material material, int index)
        {
            if (index < 0)
                return;
            materialCount = Math.Max(materialCount, index + 1);
            m_Materials[index] = material;
        }

        public void SetMaterial(Material material, Texture texture)
        {
            materialCount = Math.Max(materialCount, 1);
            m_Materials[0] = material;
            m_Texture = texture;
        }

        public Material GetMaterial() { return GetMaterial(0); }
        public Material GetMaterial(int index) { return index >= 0 && index < m_Materials.Count ? m_Materials[index] : null; }
        /// <summary>
        /// This does nothing here, unlike Unity, which sets the material used by the pop
        /// instruction at that index.
        /// </summary>
        public void SetPopMaterial(Material material, int index) { }
        public void SetTexture(Texture texture) { m_Texture = texture; }
        /// <summary>
        /// The texture is dropped, unlike Unity, which passes it to the material as the alpha
        /// texture.
        /// </summary>
        public void SetAlphaTexture(Texture texture) { }
        public void SetMesh(Mesh mesh) { m_Mesh = mesh; }
        public void Clear() { m_Mesh = null; m_Materials.Clear(); m_Texture = null; }
        public void EnableRectClipping(Rect rect) { hasRectClipping = true; clipRect = rect; }
        public void DisableRectClipping() { hasRectClipping = false; }
    }
}
