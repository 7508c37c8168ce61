/*
 * Passes a click on this object on to objects behind it. It raycasts again at the pointer position
 * and executes the click handler on the other hits, in the order the raycast returns them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    [AddComponentMenu("[ExUI]/事件/PenetrateClickEventer")]
    public class PenetrateClickEventer : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// 事件只渗透一层，如果为 false 则可向下渗透多层
        /// </summary>
        public bool PenetrateOneLayer = true;

        public void OnPointerClick(PointerEventData eventData)
        {
            PassEvent(eventData, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>
        /// 事件渗透
        /// </summary>
        /// <typeparam name="T">接口类型</typeparam>
        /// <param name="data">数据</param>
        /// <param name="function">回调方法</param>
        public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
        {
            List<RaycastResult> results = new List<RaycastResult>();

            //将点击位置的射线投到到目标射线上
            EventSystem.current.RaycastAll(data, results);
            // The hit that received this click is skipped. For hits [this, B, C], one-layer mode
            // sends the click to B only; otherwise B and C both receive it.
            GameObject current = data.pointerCurrentRaycast.gameObject;
            for (int i = 0; i < results.Count; i++)
            {
                //過濾掉自己
                if (current != results[i].gameObject)
                {
                    ExecuteEvents.Execute(results[i].gameObject, data, function);
                    // The loop stops after the first other hit even when that object has no
                    // handler for the event.
                    if (PenetrateOneLayer) break;
                }
            }
        }
    }
}
