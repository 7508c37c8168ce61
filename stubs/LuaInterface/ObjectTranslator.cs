// Stand-in for ToLua's ObjectTranslator: the table of C# objects that Lua userdata stand for (index <-> object),
// with a reverse lookup so that the same object gives the same userdata while it is alive.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LuaInterface
{
    public class LuaObjectPool
    {
        private readonly List<object> list = new List<object>();
        private readonly Stack<int> free = new Stack<int>();

        public LuaObjectPool()
        {
            list.Add(null);
        }

        public int Count
        {
            get { return list.Count; }
        }

        public object this[int i]
        {
            get { return i > 0 && i < list.Count ? list[i] : null; }
        }

        public int Add(object obj)
        {
            if (free.Count > 0)
            {
                int index = free.Pop();
                list[index] = obj;
                return index;
            }
            list.Add(obj);
            return list.Count - 1;
        }

        public object TryGetValue(int index)
        {
            return this[index];
        }

        public object Remove(int index)
        {
            if (index <= 0 || index >= list.Count)
            {
                return null;
            }
            object o = list[index];
            list[index] = null;
            free.Push(index);
            return o;
        }

        public object Replace(int index, object o)
        {
            if (index <= 0 || index >= list.Count)
            {
                return null;
            }
            object old = list[index];
            list[index] = o;
            return old;
        }
    }

    public class ObjectTranslator
    {
        private sealed class RefComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        public readonly LuaObjectPool objects = new LuaObjectPool();
        private readonly Dictionary<object, int> objectsBackMap = new Dictionary<object, int>(new RefComparer());

        public static ObjectTranslator Get(IntPtr L)
        {
            LuaState state = LuaState.Get(L);
            return state != null ? state.translator : null;
        }

        public int AddObject(object obj)
        {
            int index = objects.Add(obj);
            if (!obj.GetType().IsValueType)
            {
                objectsBackMap[obj] = index;
            }
            return index;
        }

        public bool Getudata(object o, out int index)
        {
            index = -1;
            return o != null && !o.GetType().IsValueType && objectsBackMap.TryGetValue(o, out index);
        }

        public object GetObject(int udata)
        {
            return objects[udata];
        }

        // Called from the userdata's __gc: frees the slot (the object may since have a newer userdata).
        public void RemoveObject(int udata)
        {
            object o = objects.Remove(udata);
            int index;
            if (o != null && objectsBackMap.TryGetValue(o, out index) && index == udata)
            {
                objectsBackMap.Remove(o);
            }
        }

        public void SetBack(int index, object o)
        {
            object old = objects.Replace(index, o);
            int back;
            if (old != null && !ReferenceEquals(old, o) && objectsBackMap.TryGetValue(old, out back) && back == index)
            {
                objectsBackMap.Remove(old);
            }
            if (o != null && !o.GetType().IsValueType)
            {
                objectsBackMap[o] = index;
            }
        }

        public int GetObjCount()
        {
            return objectsBackMap.Count;
        }
    }
}
