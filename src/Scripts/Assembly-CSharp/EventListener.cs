// The program's own UI.EventListener: C# delegates called on the pointer and drag events of an object.
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    /// <summary>
    /// Because it implements the drag handlers even with no delegate set, Unity's event system
    /// sends drags to this object and not to a handler further up, such as a scroll view.
    /// </summary>
    public class EventListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public VoidDataDelegate onClick;
        public VoidDataDelegate onClickDown;
        public VoidDataDelegate onClickUp;
        public VoidDataDelegate onBeginDrag;
        public VoidDataDelegate onDrag;
        public VoidDataDelegate onEndDrag;

        /// <summary>
        /// Reuses the object's listener or adds one, so callers share one set of delegates; each
        /// handler below calls its delegate only when it is set.
        /// </summary>
        public static EventListener Get(GameObject go)
        {
            EventListener listener = go.GetComponent<EventListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventListener>();
            }
            return listener;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (onClickDown != null) onClickDown(eventData);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (onClickUp != null) onClickUp(eventData);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null) onClick(eventData);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (onBeginDrag != null) onBeginDrag(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (onDrag != null) onDrag(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (onEndDrag != null) onEndDrag(eventData);
        }
    }
}
