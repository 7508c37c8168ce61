/*
 * Declares void callback types taking a Unity base event, pointer event or GameObject.
 */
namespace UI
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    public delegate void VoidBaseDataDelegate(BaseEventData data);

    public delegate void VoidDataDelegate(PointerEventData data);

    public delegate void VoidObjDelegate(GameObject gameObject);
}
