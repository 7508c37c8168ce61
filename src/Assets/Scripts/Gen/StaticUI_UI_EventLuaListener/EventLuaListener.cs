// The program's own UI.EventLuaListener: an EventTrigger that calls the Lua function set for each event with the event data.
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    /// <summary>
    /// Each override first runs EventTrigger's own handler, so entries in its triggers list still
    /// fire, and then calls the Lua function stored in the matching field, if one is set.
    /// </summary>
    public class EventLuaListener : EventTrigger
    {
        public LuaFunction onClickDown;
        public LuaFunction onClickUp;
        public LuaFunction onClick;
        public LuaFunction onBeginDrag;
        public LuaFunction onDrag;
        public LuaFunction onEndDrag;
        public LuaFunction onPointerEnter;
        public LuaFunction onPointerExit;
        public LuaFunction onScroll;
        public LuaFunction onSubmit;
        public LuaFunction onSelect;
        public LuaFunction onDeselect;
        public LuaFunction onUpdateSelect;

        public static EventLuaListener Get(GameObject go)
        {
            // The listener already on the GameObject is reused, so repeated Get calls on one
            // object share a single component and its fields, and a later assignment to a field
            // replaces the earlier function.
            EventLuaListener listener = go.GetComponent<EventLuaListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventLuaListener>();
            }
            return listener;
        }

        public static EventLuaListener Get(Component component)
        {
            // This goes through the component's GameObject, so it shares the listener found by the
            // GameObject overload.
            return Get(component.gameObject);
        }

        private static void Call(LuaFunction func, BaseEventData eventData)
        {
            // A field left null makes that event do nothing on the Lua side.
            if (func != null)
            {
                // The event data is the single argument the Lua function receives; pointer events
                // pass their PointerEventData here typed as BaseEventData.
                func.Call(eventData);
            }
        }

        /// <summary>
        /// Pointer down goes to onClickDown, pointer up to onClickUp, and the click that Unity's
        /// EventSystem sends after the release goes to onClick.
        /// </summary>
        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            Call(onClickDown, eventData);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            Call(onClickUp, eventData);
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            Call(onClick, eventData);
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
            Call(onBeginDrag, eventData);
        }

        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);
            Call(onDrag, eventData);
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            Call(onEndDrag, eventData);
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            Call(onPointerEnter, eventData);
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            Call(onPointerExit, eventData);
        }

        public override void OnScroll(PointerEventData eventData)
        {
            base.OnScroll(eventData);
            Call(onScroll, eventData);
        }

        public override void OnSubmit(BaseEventData eventData)
        {
            base.OnSubmit(eventData);
            Call(onSubmit, eventData);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            Call(onSelect, eventData);
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            base.OnDeselect(eventData);
            Call(onDeselect, eventData);
        }

        /// <summary>
        /// OnUpdateSelected feeds the field named onUpdateSelect, without the trailing d.
        /// </summary>
        public override void OnUpdateSelected(BaseEventData eventData)
        {
            base.OnUpdateSelected(eventData);
            Call(onUpdateSelect, eventData);
        }

        void OnDestroy()
        {
            // This covers all thirteen handler fields, and each set one is disposed, releasing its
            // Lua reference when the component is destroyed.
            LuaFunction[] funcs = { onClickDown, onClickUp, onClick, onBeginDrag, onDrag, onEndDrag, onPointerEnter, onPointerExit, onScroll, onSubmit, onSelect, onDeselect, onUpdateSelect };
            foreach (LuaFunction func in funcs)
            {
                if (func != null)
                {
                    func.Dispose();
                }
            }
        }
    }
}
