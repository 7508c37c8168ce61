/*
 * Wrappers that set name, activity, parent, transform and RectTransform layout values on a
 * RectTransform, plus presets that reset its anchors and offsets. SetCenterAnchors and
 * SetFullScreenAnchors zero position and offsets before moving the anchors, so the rect's final
 * shape comes from the new anchors alone.
 */
using UnityEngine;

namespace UI
{
    public static class UIRtfUtil
    {
        public static void SetName(RectTransform rtf, string name)
        {
            if (rtf.name != name)
            {
                rtf.name = name;
            }
        }

        public static void SetActive(RectTransform rtf, bool flag)
        {
            if (flag != rtf.gameObject.activeSelf)
            {
                rtf.gameObject.SetActive(flag);
            }
        }

        public static GameObject FindObject(RectTransform rtf, string path)
        {
            // Throws when the path is not found, because Find returns null.
            return rtf.Find(path).gameObject;
        }

        public static void SetParent(RectTransform rtf, GameObject parent)
        {
            rtf.SetParent(parent.transform, false);
        }

        public static void SetPos(RectTransform rtf, float x, float y)
        {
            // The two-argument Vector3 sets z to 0.
            rtf.position = new Vector3(x, y);
        }

        public static void SetPosV3(RectTransform rtf, float x, float y, float z)
        {
            rtf.position = new Vector3(x, y, z);
        }

        public static void SetLocalPos(RectTransform rtf, float x, float y)
        {
            rtf.localPosition = new Vector3(x, y);
        }

        public static void SetLocalPosV3(RectTransform rtf, float x, float y, float z)
        {
            rtf.localPosition = new Vector3(x, y, z);
        }

        public static void SetRotation(RectTransform rtf, float x, float y, float z)
        {
            rtf.localEulerAngles = new Vector3(x, y, z);
        }

        public static void SetScale(RectTransform rtf, float x, float y, float z)
        {
            rtf.localScale = new Vector3(x, y, z);
        }

        public static void SetOffsetMax(RectTransform rtf, float x, float y)
        {
            // offsetMax is the upper-right corner measured from the upper-right anchor; offsetMin
            // is the lower-left corner measured from the lower-left anchor.
            rtf.offsetMax = new Vector2(x, y);
        }

        public static void SetOffsetMin(RectTransform rtf, float x, float y)
        {
            rtf.offsetMin = new Vector2(x, y);
        }

        public static void SetSizeDelta(RectTransform rtf, float x, float y)
        {
            rtf.sizeDelta = new Vector2(x, y);
        }

        public static void SetAnchoredPosition(RectTransform rtf, float x, float y)
        {
            rtf.anchoredPosition = new Vector2(x, y);
        }

        public static void SetAnchoredPosition3D(RectTransform rtf, float x, float y, float z)
        {
            rtf.anchoredPosition3D = new Vector3(x, y, z);
        }

        public static void SetAnchorMax(RectTransform rtf, float x, float y)
        {
            rtf.anchorMax = new Vector2(x, y);
        }

        public static void SetAnchorMin(RectTransform rtf, float x, float y)
        {
            rtf.anchorMin = new Vector2(x, y);
        }

        public static void SetHorizontalAnchors(RectTransform rtf, RectTransform.Edge edge, float inset)
        {
            // Pins the rect to the given parent edge at distance inset, with width sizeDelta.x.
            // That value equals the real width only if the horizontal anchors already coincide,
            // and the edge should be Left or Right.
            rtf.SetInsetAndSizeFromParentEdge(edge, inset, rtf.sizeDelta.x);
        }

        public static void SetVerticalAnchors(RectTransform rtf, RectTransform.Edge edge, float inset)
        {
            // Same as the horizontal variant but sized from sizeDelta.y, so the edge should be Top
            // or Bottom.
            rtf.SetInsetAndSizeFromParentEdge(edge, inset, rtf.sizeDelta.y);
        }

        public static void SetCenterAnchors(RectTransform rtf)
        {
            // Zero offsets on both corners force sizeDelta and anchoredPosition to zero. After the
            // anchors meet at the parent's centre, the rect is a zero-size point there until it is
            // resized.
            rtf.anchoredPosition3D = Vector3.zero;
            rtf.offsetMin = Vector2.zero;
            rtf.offsetMax = Vector2.zero;
            rtf.anchorMin = UIUtil.HalfV2;
            rtf.anchorMax = UIUtil.HalfV2;
        }

        public static void SetFullScreenAnchors(RectTransform rtf)
        {
            // With zero offsets, anchors from (0,0) to (1,1) make the rect cover its parent
            // exactly; scale and pivot are left as they were, unlike UIUtil.SetUIFullScreen.
            rtf.anchoredPosition3D = Vector3.zero;
            rtf.sizeDelta = Vector2.zero;
            rtf.offsetMin = Vector2.zero;
            rtf.offsetMax = Vector2.zero;
            rtf.anchorMin = Vector2.zero;
            rtf.anchorMax = Vector2.one;
        }

        public static void SetHorizontalPivot(RectTransform rtf, float size)
        {
            // Keeps the anchors and sets sizeDelta.x so the width equals size: stretched anchors
            // over a parent 800 wide with size 200 give sizeDelta.x = -600.
            rtf.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size);
        }

        public static void SetVerticalPivot(RectTransform rtf, float size)
        {
            rtf.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size);
        }
    }
}
