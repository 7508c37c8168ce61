/*
 * Hands each drag phase received on this object straight to the assigned UILib.ScrollRect, so the
 * ScrollRect receives the same begin, drag and end sequence. When no ScrollRect is assigned, the
 * events are dropped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    /// <summary>
    /// 需要支持ScrollRect滚动组件的透传事件
    /// </summary>
    [AddComponentMenu("[ExUI]/事件/PenetrateScrollRectEventer")]
    public class PenetrateScrollRectEventer : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// 需要渗透传递事件的对象
        /// </summary>
        [Header("需要渗透传递事件的对象")]
        public UILib.ScrollRect scrollRect = null;

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (scrollRect != null) scrollRect.OnBeginDrag(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (scrollRect != null) scrollRect.OnDrag(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (scrollRect != null) scrollRect.OnEndDrag(eventData);
        }
    }
}
