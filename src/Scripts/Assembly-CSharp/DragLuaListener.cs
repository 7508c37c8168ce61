/*
 * Forwards the three drag phases to Lua functions and to C# delegates bound from code, calling the
 * Lua function first and the delegate second, each only when set. The delegate fields are marked
 * DoNotToLua so they stay out of the Lua binding. OnDestroy disposes only the Lua functions and
 * leaves the delegates assigned.
 */
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    [AddComponentMenu("[ExUI]/监听/DragLuaListener")]
    public class DragLuaListener : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public LuaFunction onBeginDrag = null;
        public LuaFunction onDrag = null;
        public LuaFunction onEndDrag = null;

        // Obfuscation 无法复制LuaFunction，所以使用Delegate，通过代码绑定
        [DoNotToLua]
        public delegate void PointerEventDataDelegate(PointerEventData data);
        [DoNotToLua]
        public PointerEventDataDelegate _onBeginDrag = null;
        [DoNotToLua]
        public PointerEventDataDelegate _onDrag = null;
        [DoNotToLua]
        public PointerEventDataDelegate _onEndDrag = null;

        /// <summary>
        /// Finds or adds the listener, so Lua and C# bindings made through Get end up on one
        /// component.
        /// </summary>
        public static DragLuaListener Get(GameObject go)
        {
            DragLuaListener listener = go.GetComponent<DragLuaListener>();

            if (listener == null)
                listener = go.AddComponent<DragLuaListener>();

            return listener;
        }

        public static DragLuaListener Get(Component component)
        {
            return Get(component.gameObject);
        }

        public void OnBeginDrag(PointerEventData data)
        {
            if (onBeginDrag != null)
                onBeginDrag.Call(data);

            // The delegate runs even when the Lua function is null, so either binding can be used
            // alone.
            if (_onBeginDrag != null)
                _onBeginDrag(data);
        }

        public void OnDrag(PointerEventData data)
        {
            if (onDrag != null)
                onDrag.Call(data);

            if (_onDrag != null)
                _onDrag(data);
        }

        public void OnEndDrag(PointerEventData data)
        {
            if (onEndDrag != null)
                onEndDrag.Call(data);

            if (_onEndDrag != null)
                _onEndDrag(data);
        }

        void OnDestroy()
        {
            DisposeLuaFunc(ref onBeginDrag);
            DisposeLuaFunc(ref onDrag);
            DisposeLuaFunc(ref onEndDrag);
        }

        /// <summary>
        /// Nulls the field after disposing, so a drag event arriving later skips the call.
        /// </summary>
        private void DisposeLuaFunc(ref LuaFunction luaFunc)
        {
            if (luaFunc != null)
            {
                luaFunc.Dispose();
                luaFunc = null;
            }
        }
    }
}
