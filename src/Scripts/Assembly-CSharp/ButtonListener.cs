// The program's own UI.ButtonListener: a C# delegate called when a button is clicked.
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    public class ButtonListener : MonoBehaviour, IPointerClickHandler
    {
        public VoidDataDelegate onClick;

        /// <summary>
        /// Reuses the object's listener or adds one, so every caller shares one component and one
        /// onClick; assigning onClick replaces what another caller set.
        /// </summary>
        public static ButtonListener Get(GameObject go)
        {
            ButtonListener listener = go.GetComponent<ButtonListener>();
            if (listener == null)
            {
                listener = go.AddComponent<ButtonListener>();
            }
            return listener;
        }

        public static ButtonListener Get(Component component)
        {
            return Get(component.gameObject);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            UnityEngine.UI.Selectable selectable = GetComponent<UnityEngine.UI.Selectable>();
            // A Selectable on the same object that isn't interactable swallows the click; an
            // object with no Selectable always passes it on.
            if (selectable != null && !selectable.IsInteractable())
            {
                return;
            }
            if (onClick != null) onClick(eventData);
        }
    }
}
