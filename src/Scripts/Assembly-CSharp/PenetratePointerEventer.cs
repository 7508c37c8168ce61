/*
 * Forwards pointer down, pointer up and click from this object through UIUtil.PenetrateEvent, each
 * with the matching ExecuteEvents handler and the isPenetrateOnce setting.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    [AddComponentMenu("[ExUI]/事件/PenetratePointerEventer")]
    public class PenetratePointerEventer : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// 是否事件只渗透一次
        /// </summary>
        [Header("是否事件只渗透一次")]
        public bool isPenetrateOnce = true;

        public void OnPointerDown(PointerEventData data)
        {
            UIUtil.PenetrateEvent(data, ExecuteEvents.pointerDownHandler, isPenetrateOnce);
        }

        public void OnPointerUp(PointerEventData data)
        {
            UIUtil.PenetrateEvent(data, ExecuteEvents.pointerUpHandler, isPenetrateOnce);
        }

        public void OnPointerClick(PointerEventData data)
        {
            // A click goes out twice: first as a submit event, then as a pointer click.
            UIUtil.PenetrateEvent(data, ExecuteEvents.submitHandler, isPenetrateOnce);
            UIUtil.PenetrateEvent(data, ExecuteEvents.pointerClickHandler, isPenetrateOnce);
        }
    }
}
