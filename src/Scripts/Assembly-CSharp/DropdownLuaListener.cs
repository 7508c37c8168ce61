/*
 * Connects a Dropdown's value change to a Lua function that receives the selected index. Get finds
 * or adds the listener and then runs SetDropdown, which wires OnValueChanged into the dropdown's
 * event. The handler is attached only when SetDropdown runs.
 */
using LuaInterface;
using UILib;
using UnityEngine;

namespace UI
{
    [RequireComponent(typeof(Dropdown))]
    [AddComponentMenu("[ExUI]/监听/DropdownLuaListener")]
    public class DropdownLuaListener : MonoBehaviour
    {
        private Dropdown dropdown;

        public LuaFunction onValueChanged = null;

        public static DropdownLuaListener Get(GameObject go)
        {
            DropdownLuaListener listener = go.GetComponent<DropdownLuaListener>();

            if (listener == null)
                listener = go.AddComponent<DropdownLuaListener>();

            listener.SetDropdown();
            return listener;
        }

        public static DropdownLuaListener Get(Component component)
        {
            return Get(component.gameObject);
        }

        public void SetDropdown()
        {
            dropdown = GetComponent<Dropdown>();
            // Removing before adding keeps a single registration when Get is called on the same
            // object more than once.
            dropdown.onValueChanged.RemoveListener(OnValueChanged);
            dropdown.onValueChanged.AddListener(OnValueChanged);
        }

        public void OnValueChanged(int index)
        {
            if (onValueChanged != null)
                onValueChanged.Call(index);
        }

        void OnDestroy()
        {
            // Clears all listeners on the dropdown's event, not only OnValueChanged, before
            // disposing the Lua function.
            if (dropdown != null)
                dropdown.onValueChanged.RemoveAllListeners();

            if (onValueChanged != null)
            {
                onValueChanged.Dispose();
                onValueChanged = null;
            }
        }
    }
}
