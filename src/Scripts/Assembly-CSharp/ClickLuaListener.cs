/*
 * Relays pointer enter, exit, down, up and click events to optional Lua functions, passing the
 * PointerEventData along. OnPointerDown starts a press that Update times against
 * longPressDuration. Once that time passes, onLongPress runs with the GameObject, and the flag it
 * leaves lets OnPointerClick skip onClick and lets OnPointerUp raise onLongPressUp. The Lua
 * functions are disposed when the component is destroyed.
 */
using LuaInterface;
using System.Runtime.ConstrainedExecution;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    [AddComponentMenu("[ExUI]/监听/ClickLuaListener")]
    public class ClickLuaListener : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerExitHandler
    {
        public LuaFunction onPointerEnter = null;
        public LuaFunction onPointerExit = null;
        public LuaFunction onClickDown = null;
        public LuaFunction onClickUp = null;
        public LuaFunction onClick = null;
        public LuaFunction onDblClick = null;
        public LuaFunction onLongPress = null;
        public LuaFunction onLongPressUp = null;

        [HideInInspector]
        public float longPressDuration = 1f; // 长按触发时间（秒）
        private bool isPointerDown = false; // 标记是否按下
        private bool isLongPressTriggered = false; // 标记是否触发了长按
        private float pointerDownTime = 0f; // 记录按下的时间

        /// <summary>
        /// Finds or adds the component, so every caller on one GameObject gets the same callbacks.
        /// </summary>
        public static ClickLuaListener Get(GameObject go)
        {
            ClickLuaListener listener = go.GetComponent<ClickLuaListener>();

            if (listener == null)
                listener = go.AddComponent<ClickLuaListener>();

            return listener;
        }

        public static ClickLuaListener Get(Component component)
        {
            return Get(component.gameObject);
        }

        private void Update()
        {
            // With longPressDuration 1 and a press at 10.0, the first frame at or after 11.0 marks
            // the long press and calls onLongPress; later frames skip it because the flag is
            // already set.
            if (isPointerDown && !isLongPressTriggered && Time.time - pointerDownTime >= longPressDuration)
            {
                isLongPressTriggered = true; // 标记为已触发长按
                if (onLongPress != null)
                    onLongPress.Call(gameObject);
            }
        }

        void InvokeOnClick(PointerEventData data)
        {
            if (onClick != null)
                onClick.Call(data);
        }

        public void OnPointerClick(PointerEventData data)
        {
            // 检查双击事件：行为语义应在系统语义前触发
            if (onDblClick != null)
            {
                if (data.clickCount == 2)
                    onDblClick.Call(data);
            }

            // The click is dropped after a long press only when onLongPress is assigned; onClick
            // also runs after onDblClick on a double click.
            if (onLongPress != null)
            {
                if (!isLongPressTriggered)
                    InvokeOnClick(data);
            }
            else
            {
                InvokeOnClick(data);
            }
        }

        public void OnPointerDown(PointerEventData data)
        {
            if (onClickDown != null) onClickDown.Call(data);

            isPointerDown = true;
            isLongPressTriggered = false;
            pointerDownTime = Time.time;
        }

        public void OnPointerUp(PointerEventData data)
        {
            if (onClickUp != null)
                onClickUp.Call(data);

            isPointerDown = false;

            // onLongPressUp runs only for a press that reached the long-press threshold, after
            // onClickUp has run and the timer has stopped.
            if (isLongPressTriggered && onLongPressUp != null)
                onLongPressUp.Call(data);
        }

        public void OnPointerEnter(PointerEventData data)
        {
            if (onPointerEnter != null)
                onPointerEnter.Call(data);
        }

        public void OnPointerExit(PointerEventData data)
        {
            if (onPointerExit != null)
                onPointerExit.Call(data);

            // Keeps the long-press flag only if the pointer was still held. After a long press,
            // the flag survives the exit; an exit without a press clears any flag left from an
            // earlier press.
            isLongPressTriggered = isPointerDown && isLongPressTriggered;
            isPointerDown = false;
        }

        void OnDestroy()
        {
            DisposeLuaFunc(ref onPointerEnter);
            DisposeLuaFunc(ref onPointerExit);
            DisposeLuaFunc(ref onClickDown);
            DisposeLuaFunc(ref onClickUp);
            DisposeLuaFunc(ref onClick);
            DisposeLuaFunc(ref onDblClick);
            DisposeLuaFunc(ref onLongPress);
            DisposeLuaFunc(ref onLongPressUp);
        }

        /// <summary>
        /// Nulling the field after Dispose makes any later event skip the call.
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
