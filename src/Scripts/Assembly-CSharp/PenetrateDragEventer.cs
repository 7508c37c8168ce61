/*
 * Handles the three drag phases here and hands each one to UIUtil.PenetrateEvent, together with
 * the matching ExecuteEvents drag handler and the isPenetrateOnce setting.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    [AddComponentMenu("[ExUI]/事件/PenetrateDragEventer")]
    public class PenetrateDragEventer : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// 是否事件只渗透一次
        /// </summary>
        [Header("是否事件只渗透一次")]
        public bool isPenetrateOnce = true;

        public void OnBeginDrag(PointerEventData data)
        {
            UIUtil.PenetrateEvent(data, ExecuteEvents.beginDragHandler, isPenetrateOnce);
        }

        public void OnDrag(PointerEventData data)
        {
            UIUtil.PenetrateEvent(data, ExecuteEvents.dragHandler, isPenetrateOnce);
        }

        public void OnEndDrag(PointerEventData data)
        {
            UIUtil.PenetrateEvent(data, ExecuteEvents.endDragHandler, isPenetrateOnce);
        }
    }
}
