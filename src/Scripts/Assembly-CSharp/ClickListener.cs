// The program's own UI.ClickListener: a C# delegate called when an object is clicked.
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    public class ClickListener : MonoBehaviour, IPointerClickHandler
    {
        public VoidDataDelegate onClick;

        /// <summary>
        /// Reuses the object's listener or adds one; assigning onClick replaces the delegate for
        /// every caller.
        /// </summary>
        public static ClickListener Get(GameObject go)
        {
            ClickListener listener = go.GetComponent<ClickListener>();
            if (listener == null)
            {
                listener = go.AddComponent<ClickListener>();
            }
            return listener;
        }

        public static ClickListener Get(Component component)
        {
            return Get(component.gameObject);
        }

        /// <summary>
        /// Unlike ButtonListener, a click is passed on even when a Selectable here is not
        /// interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null) onClick(eventData);
        }
    }
}
