// The program's own UILib.UIViewer: on a view prefab's root, the objects bound to Lua fields by name.
using UnityEngine;

namespace UILib
{
    public class UIViewer : MonoBehaviour
    {
        public string[] fieldNames = new string[0];
        public Object[] fieldObjects = new Object[0];
    }
}
