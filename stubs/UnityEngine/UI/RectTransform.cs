// Stand-in for the Unity engine: RectTransform (anchors, pivot, sizeDelta; rect computed from the parent's rect) and RectTransformUtility.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class RectTransform : Transform
    {
        public enum Edge
        {
            Left = 0,
            Right = 1,
            Top = 2,
            Bottom = 3
        }

        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public delegate void ReapplyDrivenProperties(RectTransform driven);

        /// <summary>
        /// Nothing in this stub raises this event, so handlers added to it are never called. In
        /// Unity it fires when the driven properties of a RectTransform need to be reapplied.
        /// </summary>
        public static event ReapplyDrivenProperties reapplyDrivenProperties;

        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchoredPosition;
        Vector2 m_SizeDelta = new Vector2(100f, 100f);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        // localPosition.xy as last written from anchoredPosition, and the anchor reference point used then
        Vector2 m_SyncedLocal;
        Vector2 m_SyncedRef;
        Rect m_LastRect;

        RectTransform()
        {
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { Absorb(); m_AnchorMin = value; Apply(); }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { Absorb(); m_AnchorMax = value; Apply(); }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { Absorb(); m_Pivot = value; Apply(); }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { Absorb(); m_SizeDelta = value; Apply(); }
        }

        public Vector2 anchoredPosition
        {
            get { Absorb(); return m_AnchoredPosition; }
            set { Absorb(); m_AnchoredPosition = value; Apply(); }
        }

        public Vector3 anchoredPosition3D
        {
            get { Absorb(); return new Vector3(m_AnchoredPosition.x, m_AnchoredPosition.y, m_LocalPosition.z); }
            set
            {
                Absorb();
                m_AnchoredPosition = new Vector2(value.x, value.y);
                m_LocalPosition.z = value.z;
                Apply();
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
            set
            {
                Vector2 offset = value - (anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot));
                m_SizeDelta -= offset;
                m_AnchoredPosition += Vector2.Scale(offset, Vector2.one - m_Pivot);
                Apply();
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
            set
            {
                Vector2 offset = value - (anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot));
                m_SizeDelta += offset;
                m_AnchoredPosition += Vector2.Scale(offset, m_Pivot);
                Apply();
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = Vector2.Scale(ParentSize(), m_AnchorMax - m_AnchorMin) + m_SizeDelta;
                Vector2 screen;
                if (RootCanvasScreenSize(out screen))
                    size = screen;
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Vector2 delta = m_SizeDelta;
            float parent = i == 0 ? ParentSize().x : ParentSize().y;
            float span = i == 0 ? m_AnchorMax.x - m_AnchorMin.x : m_AnchorMax.y - m_AnchorMin.y;
            if (i == 0)
                delta.x = size - parent * span;
            else
                delta.y = size - parent * span;
            sizeDelta = delta;
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            Absorb();
            int axis = (edge == Edge.Top || edge == Edge.Bottom) ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            float anchor = end ? 1f : 0f;
            if (axis == 0)
            {
                m_AnchorMin.x = anchor;
                m_AnchorMax.x = anchor;
                m_SizeDelta.x = size;
                m_AnchoredPosition.x = end ? -inset - size * (1f - m_Pivot.x) : inset + size * m_Pivot.x;
            }
            else
            {
                m_AnchorMin.y = anchor;
                m_AnchorMax.y = anchor;
                m_SizeDelta.y = size;
                m_AnchoredPosition.y = end ? -inset - size * (1f - m_Pivot.y) : inset + size * m_Pivot.y;
            }
            Apply();
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("Calling GetLocalCorners with an array that is null or has less than 4 elements.");
                return;
            }
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("Calling GetWorldCorners with an array that is null or has less than 4 elements.");
                return;
            }
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++)
                fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }

        public void ForceUpdateRectTransforms()
        {
            Absorb();
            Apply();
        }

        // ---- anchor math ----

        Vector2 ParentSize()
        {
            RectTransform p = m_Parent as RectTransform;
            return p == null ? Vector2.zero : p.rect.size;
        }

        Vector2 AnchorReference()
        {
            RectTransform p = m_Parent as RectTransform;
            if (p == null)
                return Vector2.zero;
            Rect pr = p.rect;
            Vector2 a = new Vector2(Mathf.LerpUnclamped(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x), Mathf.LerpUnclamped(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
            return pr.min + Vector2.Scale(a, pr.size);
        }

        bool RootCanvasScreenSize(out Vector2 size)
        {
            size = Vector2.zero;
            if (m_Parent is RectTransform || m_GameObject == null)
                return false;
            Canvas c = m_GameObject.GetComponent(typeof(Canvas)) as Canvas;
            if (c == null || !c.enabled || c.renderMode == RenderMode.WorldSpace)
                return false;
            for (Transform t = m_Parent; t != null; t = t.m_Parent)
            {
                if (t.m_GameObject != null && t.m_GameObject.GetComponent(typeof(Canvas)) != null)
                    return false;
            }
            float s = c.scaleFactor <= 0f ? 1f : c.scaleFactor;
            size = new Vector2(Canvas.ScreenWidth / s, Canvas.ScreenHeight / s);
            return true;
        }

        Canvas ScreenRootCanvas()
        {
            Vector2 size;
            if (!RootCanvasScreenSize(out size))
                return null;
            return (Canvas)m_GameObject.GetComponent(typeof(Canvas));
        }

        // Takes in a localPosition written directly (through Transform) since the last sync.
        void Absorb()
        {
            Vector2 local = new Vector2(m_LocalPosition.x, m_LocalPosition.y);
            if (local.x != m_SyncedLocal.x || local.y != m_SyncedLocal.y)
            {
                m_AnchoredPosition = local - m_SyncedRef;
                m_SyncedLocal = local;
            }
        }

        // Writes localPosition from anchoredPosition, and keeps the children's anchored positions if this rect changed.
        void Apply()
        {
            Vector2 r = AnchorReference();
            Vector2 local = r + m_AnchoredPosition;
            m_LocalPosition = new Vector3(local.x, local.y, m_LocalPosition.z);
            Canvas rootCanvas = ScreenRootCanvas();
            if (rootCanvas != null && rootCanvas.renderMode == RenderMode.ScreenSpaceCamera && rootCanvas.worldCamera != null)
            {
                // a camera canvas faces its camera at planeDistance and fills its view
                Camera cam = rootCanvas.worldCamera;
                Transform ct = cam.transform;
                float d = rootCanvas.planeDistance;
                float worldHeight = cam.orthographic ? 2f * cam.orthographicSize : 2f * d * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
                float h = rect.height;
                float s = h > 0f ? worldHeight / h : 1f;
                Vector3 centre = ct.position + ct.forward * d;
                m_LocalPosition = m_Parent == null ? centre : m_Parent.InverseTransformPoint(centre);
                m_LocalRotation = m_Parent == null ? ct.rotation : Quaternion.Inverse(m_Parent.rotation) * ct.rotation;
                m_LocalScale = new Vector3(s, s, s);
                local = new Vector2(m_LocalPosition.x, m_LocalPosition.y);
                r = local - m_AnchoredPosition;
            }
            else if (rootCanvas != null)
            {
                // an overlay root canvas covers the screen: its world units are screen pixels
                float s = rootCanvas.scaleFactor;
                Vector3 centre = new Vector3(Canvas.ScreenWidth * 0.5f, Canvas.ScreenHeight * 0.5f, 0f);
                m_LocalPosition = m_Parent == null ? centre : m_Parent.InverseTransformPoint(centre);
                m_LocalScale = new Vector3(s, s, s);
                local = new Vector2(m_LocalPosition.x, m_LocalPosition.y);
                r = local - m_AnchoredPosition;
            }
            m_SyncedLocal = local;
            m_SyncedRef = r;
            hasChanged = true;
            Rect now = rect;
            if (now != m_LastRect)
            {
                m_LastRect = now;
                if (m_GameObject != null)
                {
                    foreach (Component c in m_GameObject.m_Components.ToArray())
                    {
                        EventSystems.UIBehaviour ub = c as EventSystems.UIBehaviour;
                        if (ub != null && ub.isActiveAndEnabled)
                            ub.SendRectTransformDimensionsChange();
                    }
                }
                foreach (Transform child in m_Children)
                {
                    RectTransform rc = child as RectTransform;
                    if (rc != null)
                    {
                        rc.Absorb();
                        rc.Apply();
                    }
                }
            }
        }

        internal override void OnTransformParentChanged()
        {
            Vector2 local = new Vector2(m_LocalPosition.x, m_LocalPosition.y);
            if (local.x != m_SyncedLocal.x || local.y != m_SyncedLocal.y)
            {
                // the world position was kept: anchoredPosition follows from the new parent
                m_SyncedRef = AnchorReference();
                m_AnchoredPosition = local - m_SyncedRef;
                m_SyncedLocal = local;
            }
            Apply();
            base.OnTransformParentChanged();
            if (m_GameObject != null)
            {
                foreach (Component c in m_GameObject.m_Components.ToArray())
                {
                    EventSystems.UIBehaviour ub = c as EventSystems.UIBehaviour;
                    if (ub != null && ub.isActiveAndEnabled)
                        ub.SendTransformParentChanged();
                }
                if (m_Parent is RectTransform && m_GameObject.activeInHierarchy)
                    UI.LayoutRebuilder.MarkLayoutForRebuild(this);
            }
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector2.zero;
            Ray ray = ScreenPointToRay(cam, screenPoint);
            Vector3 normal = rect.rotation * Vector3.back;
            Vector3 origin = rect.position;
            float denom = Vector3.Dot(normal, ray.direction);
            if (Mathf.Abs(denom) < 1e-6f)
                return false;
            float enter = Vector3.Dot(normal, origin - ray.origin) / denom;
            if (enter < 0f)
                return false;
            worldPoint = ray.GetPoint(enter);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world))
                return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            return RectangleContainsScreenPoint(rect, screenPoint, null);
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            if (rect == null || !ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local))
                return false;
            return rect.rect.Contains(local);
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
                return new Vector2(worldPoint.x, worldPoint.y);
            return cam.WorldToScreenPoint(worldPoint);
        }

        public static Ray ScreenPointToRay(Camera cam, Vector2 screenPos)
        {
            if (cam != null)
                return cam.ScreenPointToRay(screenPos);
            Vector3 pos = screenPos;
            pos.z -= 100f;
            return new Ray(pos, Vector3.forward);
        }

        public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas)
        {
            // This stub ignores elementTransform and rounds the given point itself to whole units.
            // Unity instead snaps the point to screen pixels through the element's transform and
            // the canvas scale.
            if (canvas == null || canvas.renderMode == RenderMode.WorldSpace || canvas.scaleFactor == 0f || !canvas.pixelPerfect)
                return point;
            return new Vector2(Mathf.Round(point.x), Mathf.Round(point.y));
        }

        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas)
        {
            // The rect is returned unchanged and the canvas argument is ignored. Unity snaps the
            // rect's corners to screen pixels on a pixel-perfect screen-space canvas.
            return rectTransform.rect;
        }
    }
}
