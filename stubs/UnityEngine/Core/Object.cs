// Stand-in for the Unity engine: the object model (Object, Component, Behaviour, MonoBehaviour, GameObject, Transform).
// Plain C#; the player loop in this folder calls the MonoBehaviour messages as Unity does.
namespace UnityEngine
{
    public partial class Object { }
    public partial class Component : Object { }
    public partial class Behaviour : Component { }
    public partial class MonoBehaviour : Behaviour { }
    public sealed partial class GameObject : Object { }
    public partial class Transform : Component { }
}
