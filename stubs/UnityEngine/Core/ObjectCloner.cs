// Stand-in for the Unity engine: Object.Instantiate's copy (the GameObject hierarchy, its components' fields, references remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_FieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp != null)
                go = comp.m_GameObject;
            if (go == null)
                return CloneAsset(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CreateShell(go, null, map);
            foreach (KeyValuePair<Object, Object> p in new List<KeyValuePair<Object, Object>>(map))
            {
                if (p.Key is Component)
                    CopyComponentFields((Component)p.Key, (Component)p.Value, map);
            }
            clone.name = go.name + "(Clone)";
            clone.m_IsAsset = false;
            foreach (GameObject g in AllIn(clone.m_Transform))
                g.m_IsAsset = false;

            Transform ct = clone.m_Transform;
            Transform ot = go.m_Transform;
            if (position.HasValue)
            {
                if (parent != null)
                    ct.SetParent(parent, false);
                else
                    SceneRegistry.AddRoot(ct);
                ct.position = position.Value;
                ct.rotation = rotation ?? ct.rotation;
            }
            else if (parent != null)
            {
                if (worldPositionStays)
                {
                    ct.m_LocalPosition = ot.position;
                    ct.m_LocalRotation = ot.rotation;
                    ct.m_LocalScale = ot.lossyScale;
                }
                ct.SetParent(parent, worldPositionStays);
            }
            else
            {
                SceneRegistry.AddRoot(ct);
            }
            if (clone.activeInHierarchy)
                PlayerLoop.OnHierarchyActiveChanged(ct, true);
            return comp != null ? map[comp] : clone;
        }

        static IEnumerable<GameObject> AllIn(Transform t)
        {
            yield return t.m_GameObject;
            foreach (Transform c in t.m_Children)
            {
                foreach (GameObject g in AllIn(c))
                    yield return g;
            }
        }

        // Builds the copy of the hierarchy with fresh components (their fields are copied afterwards).
        static GameObject CreateShell(GameObject src, Transform parentClone, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, true);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.isStatic = src.isStatic;
            dst.hideFlags = src.hideFlags;
            map[src] = dst;
            if (src.m_Transform.GetType() != typeof(Transform))
            {
                Transform nt = (Transform)Activator.CreateInstance(src.m_Transform.GetType(), true);
                nt.m_GameObject = dst;
                dst.m_Transform.ReplaceWith(nt);
                dst.m_Components[0] = nt;
                dst.m_Transform = nt;
            }
            Transform ct = dst.m_Transform;
            ct.m_LocalPosition = src.m_Transform.m_LocalPosition;
            ct.m_LocalRotation = src.m_Transform.m_LocalRotation;
            ct.m_LocalScale = src.m_Transform.m_LocalScale;
            map[src.m_Transform] = ct;
            if (parentClone != null)
            {
                ct.m_Parent = parentClone;
                parentClone.m_Children.Add(ct);
            }
            for (int i = 1; i < src.m_Components.Count; i++)
            {
                Component c = src.m_Components[i];
                if (c.m_Destroyed)
                    continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.AttachComponent(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                if (child.m_GameObject != null && !child.m_GameObject.m_Destroyed)
                    CreateShell(child.m_GameObject, ct, map);
            }
            return dst;
        }

        static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        static FieldInfo[] FieldsOf(Type t)
        {
            lock (s_FieldCache)
            {
                FieldInfo[] f;
                if (!s_FieldCache.TryGetValue(t, out f))
                {
                    f = t.GetFields(InstanceFields);
                    s_FieldCache[t] = f;
                }
                return f;
            }
        }

        // Fields Unity serializes in a script: public or [SerializeField], not [NonSerialized], not readonly.
        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
                return false;
            if (!f.IsPublic && !Attribute.IsDefined(f, typeof(SerializeField)))
                return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            // Nested collections, such as a list of lists or a jagged array, count as serializable
            // here and are copied field by field; Unity does not serialize nested collections, so
            // its clone would not carry them over.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract && !typeof(Events.UnityEventBase).IsAssignableFrom(t))
                return false;
            if (t.IsGenericType && !typeof(Events.UnityEventBase).IsAssignableFrom(t))
                return false;
            if (t.IsValueType)
                return IsEngineType(t) || t.IsSerializable;
            return t.IsSerializable;
        }

        static void CopyComponentFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Transform) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in FieldsOf(t))
                {
                    if (f.IsLiteral || f.IsInitOnly && !engine)
                        continue;
                    if (!engine && !IsSerialized(f))
                        continue;
                    f.SetValue(dst, engine ? CopyEngineValue(f.GetValue(src), map) : CopyValue(f.GetValue(src), map, 0));
                }
            }
        }

        // The fields of engine components are all copied: object references remapped, collections copied.
        static object CopyEngineValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
                return null;
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
                return Remap(uo, map);
            Type t = value.GetType();
            if (t.IsArray)
            {
                Array a = (Array)value;
                Array copy = (Array)a.Clone();
                if (t.GetArrayRank() == 1 && !t.GetElementType().IsValueType)
                {
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(CopyEngineValue(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is Events.UnityEventBase)
                return CopyValue(value, map, 0);
            if (t.IsGenericType && (value is IList || value is IDictionary))
            {
                object copy = Activator.CreateInstance(t);
                IList list = value as IList;
                if (list != null)
                {
                    foreach (object o in list)
                        ((IList)copy).Add(o is Object ? Remap((Object)o, map) : o);
                }
                else
                {
                    foreach (DictionaryEntry e in (IDictionary)value)
                        ((IDictionary)copy)[e.Key] = e.Value is Object ? Remap((Object)e.Value, map) : e.Value;
                }
                return copy;
            }
            return value;
        }

        static object Remap(Object o, Dictionary<Object, Object> map)
        {
            Object mapped;
            return map != null && map.TryGetValue(o, out mapped) ? mapped : o;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null value stays null in the copy here, while Unity gives the clone a new default
            // instance in a null field whose type is a custom serializable class.
            if (value == null)
                return null;
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
                return Remap(uo, map);
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string)
                return value;
            if (depth > 7)
                return null;
            if (t.IsArray)
            {
                Array a = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object o in list)
                    copy.Add(CopyValue(o, map, depth + 1));
                return copy;
            }
            if (t.IsValueType && IsEngineType(t))
                return value;
            object result;
            try
            {
                // The copy is built from the value's runtime type, so a derived instance held in a
                // field declared with a base class type keeps its derived type and fields; Unity
                // serializes such a field by its declared type only.
                result = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true)
                    : FormatterServices.GetUninitializedObject(t);
            }
            catch (Exception)
            {
                return value;
            }
            for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
            {
                foreach (FieldInfo f in FieldsOf(bt))
                {
                    if (f.IsLiteral || f.IsNotSerialized)
                        continue;
                    if (!f.IsPublic && !Attribute.IsDefined(f, typeof(SerializeField)) && !IsEngineType(bt))
                        continue;
                    if (!IsSerializableType(f.FieldType))
                        continue;
                    f.SetValue(result, CopyValue(f.GetValue(value), map, depth + 1));
                }
            }
            return result;
        }

        // Objects that are not in a scene (materials, scriptable objects, ...): a copy with its collections copied.
        static Object CloneAsset(Object original)
        {
            // MemberwiseClone carries every non-collection field over as is, including private
            // unserialized ones, and an instance of a serializable class ends up shared by the
            // original and the copy; Unity builds the copy from serialized data alone.
            Object copy = original.CloneShallow();
            for (Type t = copy.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in FieldsOf(t))
                {
                    if (f.IsLiteral)
                        continue;
                    object v = f.GetValue(copy);
                    if (v is Array || v is IList || v is IDictionary)
                        f.SetValue(copy, CopyEngineValue(v, null));
                }
            }
            copy.name = original.name + "(Clone)";
            ScriptableObject so = copy as ScriptableObject;
            if (so != null)
                MonoBehaviourLike.SendCreated(so);
            return copy;
        }
    }
}
