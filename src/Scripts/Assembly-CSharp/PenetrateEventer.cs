/*
 * Catches pointer and drag events on this object but passes on only clicks, through
 * UIUtil.PenetrateEvent. The down, up and drag handlers are empty, so those events end at this
 * object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    [AddComponentMenu("[ExUI]/事件/PenetrateEventer")]
    public class PenetrateEventer : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// 是否事件只渗透一次
        /// </summary>
        [Header("是否事件只渗透一次")]
        public bool isPenetrateOnce = true;

        public void OnPointerDown(PointerEventData data)
        {
        }

        public void OnPointerUp(PointerEventData data)
        {
        }

        public void OnPointerClick(PointerEventData data)
        {
            // A click is passed on twice, first as a submit event and then as a pointer click,
            // both with the same isPenetrateOnce setting.
            UIUtil.PenetrateEvent(data, ExecuteEvents.submitHandler, isPenetrateOnce);
            UIUtil.PenetrateEvent(data, ExecuteEvents.pointerClickHandler, isPenetrateOnce);
        }

        public void OnBeginDrag(PointerEventData data)
        {
        }

        public void OnDrag(PointerEventData data)
        {
        }

        public void OnEndDrag(PointerEventData data)
        {
        }
    }
}
