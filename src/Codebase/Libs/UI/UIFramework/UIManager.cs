// The program's own UI.UIManager: the UI camera, root canvas, one node per UILayer, and the sorting of the views on each layer.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// A singleton built on demand: the first Instance call creates a GameObject that persists
    /// across scene loads. Init builds the hierarchy the first time anything needs it, and each
    /// getter calls Init, so callers need no set order.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        /// <summary>
        /// There is one slot per layer, from 0 through UILayerDef.System. Init and
        /// GetSortingLayerName index s_sortingLayerNames with these layers.
        /// </summary>
        public const int LayerCount = UILayerDef.System + 1;

        private static UIManager m_instance;
        /// <summary>
        /// Set once the instance has been destroyed, so Instance then returns null instead of
        /// making a second UIManager.
        /// </summary>
        private static bool instanceDestroyed = false;

        public static UIManager Instance
        {
            get
            {
                if (m_instance == null && instanceDestroyed == false)
                {
                    GameObject go = new GameObject("UIManager");
                    DontDestroyOnLoad(go);
                    m_instance = go.AddComponent<UIManager>();
                }
                return m_instance;
            }
        }

        private bool m_inited;
        private GameObject m_uiCameraRoot;
        private Camera m_uiCamera;
        private GameObject m_uiCanvasRoot;
        private Canvas m_uiCanvas;
        private CanvasScaler m_canvasScaler;
        private readonly GameObject[] m_layerNodes = new GameObject[LayerCount];
        private readonly List<UIView>[] m_layerViews = new List<UIView>[LayerCount];

        private static readonly string[] s_sortingLayerNames = new string[]
        {
            UISortingLayerDefine.Lowest, UISortingLayerDefine.Bottom, UISortingLayerDefine.Normal, UISortingLayerDefine.Top,
            UISortingLayerDefine.FullScreen, UISortingLayerDefine.Popup, UISortingLayerDefine.Highest, UISortingLayerDefine.Loading,
            UISortingLayerDefine.Tips, UISortingLayerDefine.System,
        };

        void OnDestroy()
        {
            instanceDestroyed = true;
        }

        // Builds the UI camera, the root canvas with its scaler and raycaster, the event system, the HUD text driver and the layer nodes.
        public void Init()
        {
            // Runs only once; later calls return at once.
            if (m_inited)
            {
                return;
            }
            m_inited = true;

            // A negative UIDefine.UILayer falls back to layer 0.
            int uiLayer = UIDefine.UILayer >= 0 ? UIDefine.UILayer : 0;

            m_uiCameraRoot = new GameObject("UICamera");
            m_uiCameraRoot.layer = uiLayer;
            m_uiCameraRoot.transform.SetParent(transform, false);
            m_uiCamera = m_uiCameraRoot.AddComponent<Camera>();
            // Clears only depth, so the UI is drawn over what cameras of lower depth have already
            // rendered.
            m_uiCamera.clearFlags = CameraClearFlags.Depth;
            m_uiCamera.orthographic = true;
            m_uiCamera.orthographicSize = UIDefine.StandardOrthographicSize;
            m_uiCamera.depth = UIDefine.UICameraDepth;
            m_uiCamera.nearClipPlane = UIDefine.UICameraNearClipPlane;
            m_uiCamera.farClipPlane = UIDefine.UICameraFarClipPlane;
            // Renders the layers in UIDefine.UILayerMask plus the layer chosen above.
            m_uiCamera.cullingMask = UIDefine.UILayerMask | (1 << uiLayer);

            m_uiCanvasRoot = new GameObject("UICanvasRoot");
            m_uiCanvasRoot.layer = uiLayer;
            m_uiCanvasRoot.transform.SetParent(transform, false);
            m_uiCanvas = m_uiCanvasRoot.AddComponent<Canvas>();
            // The canvas is drawn by the UI camera at PlaneDistance in front of it.
            m_uiCanvas.renderMode = RenderMode.ScreenSpaceCamera;
            m_uiCanvas.worldCamera = m_uiCamera;
            m_uiCanvas.planeDistance = UIDefine.PlaneDistance;
            m_canvasScaler = m_uiCanvasRoot.AddComponent<CanvasScaler>();
            m_canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            m_canvasScaler.referenceResolution = UIDefine.StandardResolution;
            m_canvasScaler.matchWidthOrHeight = UIDefine.MatchHeight;
            m_uiCanvasRoot.AddComponent<GraphicRaycaster>();

            // An event system is added only when none exists, so there is just one.
            if (EventSystem.current == null)
            {
                GameObject eventSystem = new GameObject("EventSystem");
                eventSystem.transform.SetParent(transform, false);
                eventSystem.AddComponent<EventSystem>();
            }

            // the HUD texts begun on UI objects are stepped from here each frame
            gameObject.AddComponent<HUDTextControl>();

            // The layer nodes are created in index order under the canvas. Each is stretched to
            // full screen and named after its sorting layer.
            for (int i = 0; i < LayerCount; i++)
            {
                GameObject node = new GameObject(s_sortingLayerNames[i]);
                node.layer = uiLayer;
                node.transform.SetParent(m_uiCanvasRoot.transform, false);
                RectTransform rtf = node.AddComponent<RectTransform>();
                UIRtfUtil.SetFullScreenAnchors(rtf);
                m_layerNodes[i] = node;
                m_layerViews[i] = new List<UIView>();
            }
        }

        public GameObject GetUICameraRoot()
        {
            Init();
            return m_uiCameraRoot;
        }

        public CanvasScaler GetUICanvasScaler()
        {
            Init();
            return m_canvasScaler;
        }

        public GameObject GetUILayerParentNode(UILayer layer)
        {
            return GetUILayerParentNode((int)layer);
        }

        public GameObject GetUILayerParentNode(int layer)
        {
            Init();
            return m_layerNodes[ClampLayer(layer)];
        }

        public static string GetSortingLayerName(int layer)
        {
            return s_sortingLayerNames[ClampLayer(layer)];
        }

        // Puts a view on top of its layer and gives it its sorting order.
        public void AddView(UIView view)
        {
            Init();
            // Removing the view and then adding it again moves an already listed view to the top
            // of its layer, instead of listing it twice.
            int layer = ClampLayer(view.uiLayer);
            List<UIView> views = m_layerViews[layer];
            views.Remove(view);
            views.Add(view);
            if (view.gameObject != null)
            {
                view.gameObject.transform.SetParent(m_layerNodes[layer].transform, false);
            }
            // Moving a view to the end shifts every view after its old place down one slot, so the
            // whole layer is renumbered.
            RefreshLayerSorting(layer);
        }

        /// <summary>
        /// Searches every layer, so it still works if the view's uiLayer changed after it was
        /// added. Layers not yet built by Init are skipped.
        /// </summary>
        public void RemoveView(UIView view)
        {
            for (int i = 0; i < LayerCount; i++)
            {
                if (m_layerViews[i] != null && m_layerViews[i].Remove(view))
                {
                    RefreshLayerSorting(i);
                }
            }
        }

        // Views stack in their order of opening: each one SortingOrderSpace above the previous, plus its own extra.
        public void RefreshLayerSorting(int layer)
        {
            List<UIView> views = m_layerViews[layer];
            for (int i = 0; i < views.Count; i++)
            {
                Canvas canvas = views[i].uiCanvas;
                if (canvas == null)
                {
                    continue;
                }
                // overrideSorting lets each view's canvas use its own sorting layer and order,
                // rather than those of the root canvas.
                canvas.overrideSorting = true;
                canvas.sortingLayerName = s_sortingLayerNames[layer];
                canvas.sortingOrder = (i + 1) * UIDefine.SortingOrderSpace + views[i].extraSortingOrderNum;
            }
        }

        /// <summary>
        /// Clamps a layer into range: -1 gives layer 0, and 42 gives the last layer.
        /// </summary>
        private static int ClampLayer(int layer)
        {
            return layer < 0 ? 0 : (layer >= LayerCount ? LayerCount - 1 : layer);
        }
    }
}
