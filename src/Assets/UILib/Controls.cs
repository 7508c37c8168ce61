// The program's own UILib controls: UGUI selectables and scroll view with the Lua hooks the wraps use.
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UILib
{
    /// <summary>
    /// Selectable, Button and Dropdown add no members, so they behave exactly as the UGUI classes
    /// they extend.
    /// </summary>
    public class Selectable : UnityEngine.UI.Selectable
    {
    }

    public class Button : UnityEngine.UI.Button
    {
    }

    public class Dropdown : UnityEngine.UI.Dropdown
    {
    }

    public class Slider : UnityEngine.UI.Slider
    {
        private LuaFunction m_onValueChangeCallback;
        private bool m_listening;

        // Called from Lua with the new value each time the value changes.
        public LuaFunction OnValueChangeCallback
        {
            get { return m_onValueChangeCallback; }
            set
            {
                m_onValueChangeCallback = value;
                // The listener is added only on the first assignment, so setting the callback
                // again swaps the function without stacking listeners; setting null keeps the
                // listener, which then calls nothing.
                if (!m_listening)
                {
                    m_listening = true;
                    onValueChanged.AddListener(OnSliderValueChanged);
                }
            }
        }

        private void OnSliderValueChanged(float v)
        {
            if (m_onValueChangeCallback != null)
            {
                // The new slider value reaches Lua as one number.
                m_onValueChangeCallback.Call(v);
            }
        }
    }

    public class ScrollRect : UnityEngine.UI.ScrollRect
    {
        private LuaFunction m_onMoveCallback;
        private bool m_listening;
        private bool m_isDraging;

        public bool IsDraging
        {
            get { return m_isDraging; }
        }

        // Called from Lua with the normalized position each time the content moves.
        public LuaFunction onMoveCallback
        {
            get { return m_onMoveCallback; }
            set
            {
                m_onMoveCallback = value;
                // The same first-assignment rule as Slider applies: one listener, however many
                // times the callback is set.
                if (!m_listening)
                {
                    m_listening = true;
                    onValueChanged.AddListener(OnScrollValueChanged);
                }
            }
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            // The flag is set before the base starts the drag and cleared before the base ends it,
            // so code reading IsDraging during those base calls already sees the new state.
            m_isDraging = true;
            base.OnBeginDrag(eventData);
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            m_isDraging = false;
            base.OnEndDrag(eventData);
        }

        private void OnScrollValueChanged(Vector2 pos)
        {
            if (m_onMoveCallback != null)
            {
                // The normalized position is passed as two numbers, x then y, not as a Vector2.
                m_onMoveCallback.Call(pos.x, pos.y);
            }
        }
    }
}
