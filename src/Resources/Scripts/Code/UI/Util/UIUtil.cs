/*
 * Shared UI helpers built on Unity's EventSystem, RectTransformUtility and layout utilities. The
 * coordinate methods chain a camera projection into a rect-space conversion, and the pointer
 * queries raycast through EventSystem.current. The layout methods rebuild a rect before reading
 * its sizes. The rect presets make a RectTransform fill its parent or sit centred at the standard
 * resolution. The scale methods compare the screen's aspect ratio with UIDefine's standard one.
 */
using System.Collections.Generic;
using UI;
using UILib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    public static class UIUtil
    {
        public static Vector2 HalfV2 = new Vector2(0.5f, 0.5f);

        public static void SetUILayer(GameObject gameObject, int layer)
        {
            // Recurses depth-first, so every descendant gets the layer, not just the direct
            // children.
            gameObject.layer = layer;

            if (gameObject.transform.childCount > 0)
            {
                foreach (var child in gameObject.transform)
                {
                    SetUILayer((child as Transform).gameObject, layer);
                }
            }
        }

        public static Vector3 WorldPosToUIWorldPos(Camera camera, RectTransform rect, Vector3 worldPos)
        {
            // The same camera projects the world point to the screen and then maps it into the
            // rect, so world and UI must render through that one camera.
            Vector3 screenPos = camera.WorldToScreenPoint(worldPos);
            return ScreenPosToUIWorldPos(camera, rect, screenPos);
        }

        public static Vector3 WorldPosToUILocalPos(Camera camera, RectTransform rect, Vector3 worldPos)
        {
            Vector3 screenPos = camera.WorldToScreenPoint(worldPos);
            return ScreenPosToUILocalPos(camera, rect, screenPos);
        }

        public static Vector3 ScreenPosToUIWorldPos(Camera uiCamera, RectTransform rect, Vector3 screenPos)
        {
            Vector3 uiWorldPos;
            // For a Screen Space Overlay canvas the camera argument should be null.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(rect, screenPos, uiCamera, out uiWorldPos);
            return uiWorldPos;
        }

        public static Vector3 ScreenPosToUILocalPos(Camera uiCamera, RectTransform rect, Vector3 screenPos)
        {
            Vector2 uiLocalPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, screenPos, uiCamera, out uiLocalPos);
            // The Vector2 result widens to a Vector3 with z = 0.
            return uiLocalPos;
        }

        public static Vector3 ScreenPosToWorldPos(Camera mainCamera, Vector3 screenPos)
        {
            // screenPos.z is the distance in front of the camera; with z = 0 a perspective camera
            // returns its own position.
            return mainCamera.ScreenToWorldPoint(screenPos);
        }

        public static void SetRaycastTarget(MaskableGraphic graphic, bool isEnable)
        {
            graphic.raycastTarget = isEnable;
        }

        public static void ExecuteClickEvent(GameObject gameObject)
        {
            // Execute calls handlers on this exact object only, with no bubbling to parents. The
            // event data keeps default values such as a zero position.
            ExecuteEvents.Execute(gameObject, new PointerEventData(EventSystem.current),
                ExecuteEvents.pointerClickHandler);
        }

        public static void ExecuteButtonClickEvent(GameObject gameObject)
        {
            var eventData = new PointerEventData(EventSystem.current);
            // Execute returns false when the object has no pointer-click handler; the same event
            // data then goes to its submit handler instead.
            if (!ExecuteEvents.Execute(gameObject, eventData,
                ExecuteEvents.pointerClickHandler))
                ExecuteEvents.Execute(gameObject, eventData,
                    ExecuteEvents.submitHandler);
        }

        public static float GetTextWidth(UILib.Text text)
        {
            return text.preferredWidth;
        }

        public static float GetTextHeight(UILib.Text text)
        {
            return text.preferredHeight;
        }

        public static Vector2 GetLayoutPreferredSize(RectTransform rect, UILib.ContentSizeFitter contentSizeFitter)
        {
            // Rebuilding first makes the min and preferred sizes read below reflect the current
            // layout.
            ForceRebuildLayoutImmediate(rect);
            return new Vector2(GetLayoutWidthSize(rect, contentSizeFitter),
                GetLayoutHeightSize(rect, contentSizeFitter));
        }

        public static void ForceRebuildLayoutImmediate(RectTransform rect)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform) rect);
        }

        private static float GetLayoutWidthSize(RectTransform rect, UILib.ContentSizeFitter contentSizeFitter)
        {
            // MinSize fit reads the minimum size, while any other mode, including Unconstrained,
            // reads the preferred size. Axis 0 is horizontal and 1 is vertical.
            if (contentSizeFitter.horizontalFit == UnityEngine.UI.ContentSizeFitter.FitMode.MinSize)
            {
                return UnityEngine.UI.LayoutUtility.GetMinSize(rect, 0);
            }

            return UnityEngine.UI.LayoutUtility.GetPreferredSize(rect, 0);
        }

        private static float GetLayoutHeightSize(RectTransform rect, UILib.ContentSizeFitter contentSizeFitter)
        {
            if (contentSizeFitter.verticalFit == UnityEngine.UI.ContentSizeFitter.FitMode.MinSize)
            {
                return UnityEngine.UI.LayoutUtility.GetMinSize(rect, 1);
            }

            return UnityEngine.UI.LayoutUtility.GetPreferredSize(rect, 1);
        }

        public static void ForceUpdateCanvases()
        {
            Canvas.ForceUpdateCanvases();
        }

        public static GameObject GetTopMostUIObj()
        {
            List<RaycastResult> list = null;
            list = GetPointerRaycastUI(Input.mousePosition);
            // RaycastAll sorts hits topmost first, so index 0 is the object drawn on top under the
            // mouse.
            if (list.Count > 0)
                return list[0].gameObject;
            return null;
        }

        public static bool IsPointerInUI()
        {
            // Called with no pointer id, this checks the mouse pointer.
            if (EventSystem.current.IsPointerOverGameObject())
                return true;
            return false;
        }

        public static bool IsPointerRaycastNoUI()
        {
            List<RaycastResult> list = null;
            list = GetPointerRaycastUI(Input.mousePosition);
            // True when no raycaster registered with the EventSystem hits anything at the mouse
            // position.
            return list.Count == 0;
        }

        public static List<RaycastResult> GetPointerRaycastUI(Vector2 screenPosition)
        {
            // A new list is allocated on each call, and position is the only field set on the
            // event data.
            PointerEventData pointerEventData = new PointerEventData(EventSystem.current)
            {
                position = new Vector2(screenPosition.x, screenPosition.y)
            };
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointerEventData, results);
            return results;
        }

        /// <summary>
        /// 判断屏幕坐标点是否在RectTransform内
        /// </summary>
        public static bool RectangleContainsScreenPoint(Camera uiCamera, RectTransform rect, Vector3 screenPos)
        {
            return RectTransformUtility.RectangleContainsScreenPoint(rect, screenPos, uiCamera);
        }

        /// <summary>
        /// UGUI点击穿透
        /// </summary>
        public static void PenetrateEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function,
            bool isPenetrateOnce)
            where T : IEventSystemHandler
        {
            // curGo is the object that already received the event. Every raycast result equal to
            // it is skipped, and the rest are hit in raycast order, topmost first. With results
            // [curGo, B, C], the event goes to B only when isPenetrateOnce is true, otherwise to B
            // and C.
            GameObject curGo = data.pointerCurrentRaycast.gameObject;

            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(data, results);

            for (int i = 0; i < results.Count; i++)
            {
                var go = results[i].gameObject;

                if (curGo == go)
                {
                    //继续遍历下一个UI
                    continue;
                }

                //穿透事件
                ExecuteEvents.Execute<T>(go, data, function);

                // The break follows the first object not skipped, whether or not it had a handler
                // for T.
                if (isPenetrateOnce)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 设置UI铺满全屏
        /// </summary>
        public static void SetUIFullScreen(RectTransform ui)
        {
            // Resets position and scale, then stretches the anchors over the whole parent with
            // zero offsets and a centred pivot, so the rect covers the parent exactly.
            ui.anchoredPosition3D = Vector3.zero;
            ui.localScale = Vector3.one;

            ui.offsetMin = Vector2.zero;
            ui.offsetMax = Vector2.zero;
            ui.sizeDelta = Vector2.zero;
            ui.anchorMin = Vector2.zero;
            ui.anchorMax = Vector2.one;
            ui.pivot = HalfV2;
        }

        /// <summary>
        /// 设置UI适配全屏幕
        /// </summary>
        public static void SetUIStandardScreen(RectTransform ui)
        {
            ui.anchoredPosition3D = Vector3.zero;
            ui.localScale = Vector3.one;

            ui.offsetMin = Vector2.zero;
            ui.offsetMax = Vector2.zero;
            // Written after the offsets are zeroed, so the final size is the standard resolution,
            // centred on the parent's midpoint.
            ui.sizeDelta = UIDefine.StandardResolution;
            ui.anchorMin = UIUtil.HalfV2;
            ui.anchorMax = UIUtil.HalfV2;
            ui.pivot = HalfV2;
        }

        /// <summary>
        /// 获取UI安全区域
        /// </summary>
        public static Rect GetUISafeAreaAnchors()
        {
            return new Rect(0, 0, 0, 0);
        }

        /// <summary>
        /// 获取堆栈
        /// </summary>
        public static string GetStackTrace()
        {
            return UnityEngine.StackTraceUtility.ExtractStackTrace();
        }

        /// <summary>
        /// 获取最后一次的有效触摸索引
        /// </summary>
        public static int GetLastTouchIndex()
        {
            return -2;
        }

        /// <summary>
        /// 获取触摸坐标点
        /// </summary>
        public static Vector3 GetTouchPosition(int touchIndex = 0)
        {
            return Input.mousePosition;
        }

        /// <summary>
        /// 获取屏幕UI高度缩放到设计高度的缩放比
        /// </summary>
        public static float GetScreenUIHeightToDesignHeightScale()
        {
            // Casting width to float keeps the ratio fractional. At or above the standard ratio
            // the result is 1, and narrower screens scale down in proportion: a 1200x1000 screen
            // (1.2) with a standard ratio of 1.5 gives 0.8.
            float aspectRatio = (float) Screen.width / Screen.height;
            if (aspectRatio >= UIDefine.StandardAspectRatio)
            {
                return 1;
            }
            else
            {
                return aspectRatio / UIDefine.StandardAspectRatio;
            }
        }

        /// <summary>
        /// 获取UI屏幕一像素的比例
        /// </summary>
        public static float GetUIPixelScale()
        {
            // Wider screens are fitted by height and narrower ones by width. A 2000x1000 screen
            // against a standard 1600x900 resolution with ratio 1600/900 is wider, giving 1000/900
            // ≈ 1.11.
            float aspectRatio = (float) Screen.width / Screen.height;
            if (aspectRatio >= UIDefine.StandardAspectRatio)
            {
                return Screen.height / UIDefine.StandardResolution.y;
            }
            else
            {
                return Screen.width / UIDefine.StandardResolution.x;
            }
        }
    }
}
