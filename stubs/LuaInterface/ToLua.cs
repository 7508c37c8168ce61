// Stand-in for ToLua's ToLua statics: moving C# values to and from the Lua stack. C# objects go to Lua as userdata
// (ObjectTranslator), Unity vectors/quaternions/colors as tables {x=,y=,z=} (read back from a table or a userdata),
// Lua functions and tables come back as LuaFunction and LuaTable. A bad argument throws a LuaException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using UnityEngine;

namespace LuaInterface
{
    public static class ToLua
    {
        #region reading

        internal static bool TryGetUdata(IntPtr L, int pos, out int index)
        {
            index = -1;
            if (LuaNative.lua_type(L, pos) != (int)LuaTypes.LUA_TUSERDATA || LuaNative.lua_rawlen(L, pos).ToUInt64() != 8)
            {
                return false;
            }
            IntPtr p = LuaNative.lua_touserdata(L, pos);
            if (p == IntPtr.Zero || Marshal.ReadInt32(p, 4) != LuaState.UDATA_MAGIC)
            {
                return false;
            }
            index = Marshal.ReadInt32(p);
            return true;
        }

        public static object ToObject(IntPtr L, int stackPos)
        {
            switch (LuaDLL.lua_type(L, stackPos))
            {
                case LuaTypes.LUA_TBOOLEAN:
                    return LuaDLL.lua_toboolean(L, stackPos);
                case LuaTypes.LUA_TNUMBER:
                    return LuaDLL.lua_tonumber(L, stackPos);
                case LuaTypes.LUA_TSTRING:
                    return LuaDLL.lua_tostring(L, stackPos);
                case LuaTypes.LUA_TTABLE:
                    return ValueTableType(L, stackPos) ?? ToLuaTable(L, stackPos);
                case LuaTypes.LUA_TFUNCTION:
                    return ToLuaFunction(L, stackPos);
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    return LuaDLL.lua_touserdata(L, stackPos);
                case LuaTypes.LUA_TUSERDATA:
                    int index;
                    if (TryGetUdata(L, stackPos, out index))
                    {
                        ObjectTranslator translator = ObjectTranslator.Get(L);
                        return translator != null ? translator.GetObject(index) : null;
                    }
                    return null;
            }
            return null;
        }

        // A table whose metatable is the Lua class Vector2/Vector3/Vector4/Quaternion/Color is that value, as ToLua's value types are.
        private static object ValueTableType(IntPtr L, int stackPos)
        {
            if (!LuaDLL.lua_getmetatable(L, stackPos))
            {
                return null;
            }
            int top = LuaDLL.lua_gettop(L);
            string[] names = { "Vector3", "Vector2", "Vector4", "Quaternion", "Color" };
            string found = null;
            for (int i = 0; i < names.Length && found == null; i++)
            {
                LuaDLL.lua_getglobal(L, names[i]);
                if (LuaDLL.lua_istable(L, -1) && LuaDLL.lua_rawequal(L, -1, top))
                {
                    found = names[i];
                }
                LuaDLL.lua_pop(L, 1);
            }
            LuaDLL.lua_pop(L, 1);
            switch (found)
            {
                case "Vector3": return ToVector3(L, stackPos);
                case "Vector2": return ToVector2(L, stackPos);
                case "Vector4": return ToVector4(L, stackPos);
                case "Quaternion": return ToQuaternion(L, stackPos);
                case "Color": return ToColor(L, stackPos);
            }
            return null;
        }

        public static object ToVarObject(IntPtr L, int stackPos)
        {
            return ToObject(L, stackPos);
        }

        public static object[] ToObjects(IntPtr L, int from, int to)
        {
            if (to < from)
            {
                return new object[0];
            }
            object[] r = new object[to - from + 1];
            for (int i = 0; i < r.Length; i++)
            {
                r[i] = ToObject(L, from + i);
            }
            return r;
        }

        public static object[] ToParamsObject(IntPtr L, int stackPos, int count)
        {
            if (count <= 0)
            {
                return new object[0];
            }
            return ToObjects(L, stackPos, stackPos + count - 1);
        }

        public static object[] CheckParamsObject(IntPtr L, int stackPos, int count)
        {
            return ToParamsObject(L, stackPos, count);
        }

        public static LuaFunction ToLuaFunction(IntPtr L, int stackPos)
        {
            if (LuaDLL.lua_type(L, stackPos) != LuaTypes.LUA_TFUNCTION)
            {
                return null;
            }
            LuaFunction f = new LuaFunction();
            Bind(f, L, stackPos);
            return f;
        }

        public static LuaTable ToLuaTable(IntPtr L, int stackPos)
        {
            if (LuaDLL.lua_type(L, stackPos) != LuaTypes.LUA_TTABLE)
            {
                return null;
            }
            LuaTable t = new LuaTable();
            Bind(t, L, stackPos);
            return t;
        }

        private static void Bind(LuaBaseRef r, IntPtr L, int stackPos)
        {
            LuaState state = LuaState.Get(L);
            IntPtr ptr = LuaNative.lua_topointer(L, stackPos);
            LuaNative.lua_pushvalue(L, stackPos);
            int reference = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            r.Bind(state, reference, ptr);
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int top = LuaDLL.lua_gettop(L);
            if (top != count)
            {
                throw new LuaException(string.Format("no overload for method takes '{0}' arguments", top));
            }
        }

        public static string ToString(IntPtr L, int stackPos)
        {
            return LuaDLL.lua_tostring(L, stackPos);
        }

        public static string CheckString(IntPtr L, int stackPos)
        {
            switch (LuaDLL.lua_type(L, stackPos))
            {
                case LuaTypes.LUA_TNIL:
                    return null;
                case LuaTypes.LUA_TSTRING:
                case LuaTypes.LUA_TNUMBER:
                    return LuaDLL.lua_tostring(L, stackPos);
                case LuaTypes.LUA_TUSERDATA:
                    string s = ToObject(L, stackPos) as string;
                    if (s != null)
                    {
                        return s;
                    }
                    break;
            }
            throw LuaMisc.ArgError(L, stackPos, "string");
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos)
        {
            LuaTypes t = LuaDLL.lua_type(L, stackPos);
            if (t == LuaTypes.LUA_TNIL)
            {
                return null;
            }
            if (t != LuaTypes.LUA_TFUNCTION)
            {
                throw LuaMisc.ArgError(L, stackPos, "function");
            }
            return ToLuaFunction(L, stackPos);
        }

        public static LuaTable CheckLuaTable(IntPtr L, int stackPos)
        {
            LuaTypes t = LuaDLL.lua_type(L, stackPos);
            if (t == LuaTypes.LUA_TNIL)
            {
                return null;
            }
            if (t != LuaTypes.LUA_TTABLE)
            {
                throw LuaMisc.ArgError(L, stackPos, "table");
            }
            return ToLuaTable(L, stackPos);
        }

        public static T CheckObject<T>(IntPtr L, int stackPos)
        {
            return (T)CheckObject(L, stackPos, typeof(T));
        }

        public static object CheckObject(IntPtr L, int stackPos, Type type)
        {
            LuaTypes lt = LuaDLL.lua_type(L, stackPos);
            if (lt == LuaTypes.LUA_TNIL || lt == LuaTypes.LUA_TNONE)
            {
                return DefaultOf(type);
            }
            object o = ToObject(L, stackPos);
            if (lt == LuaTypes.LUA_TUSERDATA)
            {
                if (o == null)
                {
                    return DefaultOf(type);
                }
                if (type.IsInstanceOfType(o))
                {
                    return o;
                }
            }
            try
            {
                return ChangeType(o, type);
            }
            catch (Exception)
            {
                throw LuaMisc.ArgError(L, stackPos, type);
            }
        }

        public static T ToGeneric<T>(IntPtr L, int stackPos)
        {
            return (T)ChangeType(ToObject(L, stackPos), typeof(T));
        }

        public static T CheckGeneric<T>(IntPtr L, int stackPos)
        {
            return CheckObject<T>(L, stackPos);
        }

        public static Delegate CheckDelegate<T>(IntPtr L, int stackPos)
        {
            switch (LuaDLL.lua_type(L, stackPos))
            {
                case LuaTypes.LUA_TNIL:
                    return null;
                case LuaTypes.LUA_TFUNCTION:
                    return DelegateTraits<T>.Create(ToLuaFunction(L, stackPos));
                case LuaTypes.LUA_TUSERDATA:
                    object o = ToObject(L, stackPos);
                    if (o == null || o is T)
                    {
                        return (Delegate)o;
                    }
                    break;
            }
            throw LuaMisc.ArgError(L, stackPos, typeof(T));
        }

        public static Delegate CheckDelegate(Type t, IntPtr L, int stackPos)
        {
            object o = ToObject(L, stackPos);
            if (o == null)
            {
                return null;
            }
            return (Delegate)ChangeType(o, t);
        }

        public static T? CheckNullable<T>(IntPtr L, int stackPos) where T : struct
        {
            if (LuaDLL.lua_isnoneornil(L, stackPos))
            {
                return null;
            }
            return (T)CheckObject(L, stackPos, typeof(T));
        }

        public static IntPtr CheckIntPtr(IntPtr L, int stackPos)
        {
            switch (LuaDLL.lua_type(L, stackPos))
            {
                case LuaTypes.LUA_TNIL:
                    return IntPtr.Zero;
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    return LuaDLL.lua_touserdata(L, stackPos);
                case LuaTypes.LUA_TNUMBER:
                    return new IntPtr(LuaDLL.tolua_toint64(L, stackPos));
                case LuaTypes.LUA_TUSERDATA:
                    object o = ToObject(L, stackPos);
                    if (o is IntPtr)
                    {
                        return (IntPtr)o;
                    }
                    break;
            }
            throw LuaMisc.ArgError(L, stackPos, "IntPtr");
        }

        public static byte[] CheckByteBuffer(IntPtr L, int stackPos)
        {
            switch (LuaDLL.lua_type(L, stackPos))
            {
                case LuaTypes.LUA_TNIL:
                    return null;
                case LuaTypes.LUA_TSTRING:
                    return LuaDLL.tolua_tobytes(L, stackPos);
                case LuaTypes.LUA_TUSERDATA:
                    byte[] b = ToObject(L, stackPos) as byte[];
                    if (b != null)
                    {
                        return b;
                    }
                    break;
                case LuaTypes.LUA_TTABLE:
                    return CheckNumberArray<byte>(L, stackPos);
            }
            throw LuaMisc.ArgError(L, stackPos, "byte[]");
        }

        public static string[] CheckStringArray(IntPtr L, int stackPos)
        {
            return (string[])CheckArray(L, stackPos, typeof(string));
        }

        public static T[] CheckNumberArray<T>(IntPtr L, int stackPos)
        {
            return (T[])CheckArray(L, stackPos, typeof(T));
        }

        public static T[] CheckStructArray<T>(IntPtr L, int stackPos) where T : struct
        {
            return (T[])CheckArray(L, stackPos, typeof(T));
        }

        public static T[] ToStructArray<T>(IntPtr L, int stackPos) where T : struct
        {
            try
            {
                return (T[])CheckArray(L, stackPos, typeof(T));
            }
            catch (LuaException)
            {
                return null;
            }
        }

        public static T[] CheckObjectArray<T>(IntPtr L, int stackPos)
        {
            return (T[])CheckArray(L, stackPos, typeof(T));
        }

        // An array from a Lua array table (elements converted) or from a userdata holding one.
        public static Array CheckArray(IntPtr L, int stackPos, Type elementType)
        {
            LuaTypes lt = LuaDLL.lua_type(L, stackPos);
            if (lt == LuaTypes.LUA_TNIL)
            {
                return null;
            }
            if (lt == LuaTypes.LUA_TUSERDATA)
            {
                object o = ToObject(L, stackPos);
                if (o == null || o.GetType() == elementType.MakeArrayType())
                {
                    return (Array)o;
                }
                throw LuaMisc.ArgError(L, stackPos, elementType.MakeArrayType());
            }
            if (lt != LuaTypes.LUA_TTABLE)
            {
                throw LuaMisc.ArgError(L, stackPos, elementType.MakeArrayType());
            }
            int abs = LuaDLL.lua_absindex(L, stackPos);
            int n = LuaDLL.lua_objlen(L, abs);
            Array arr = Array.CreateInstance(elementType, n);
            for (int i = 0; i < n; i++)
            {
                LuaDLL.lua_rawgeti(L, abs, i + 1);
                try
                {
                    arr.SetValue(ConvertAt(L, -1, elementType), i);
                }
                catch (Exception)
                {
                    LuaDLL.lua_pop(L, 1);
                    throw LuaMisc.ArgError(L, stackPos, elementType.MakeArrayType());
                }
                LuaDLL.lua_pop(L, 1);
            }
            return arr;
        }

        // The value at pos as the given type, with Unity values read straight from their tables.
        private static object ConvertAt(IntPtr L, int pos, Type t)
        {
            if (t == typeof(Vector3)) return ToVector3(L, pos);
            if (t == typeof(Vector2)) return ToVector2(L, pos);
            if (t == typeof(Vector4)) return ToVector4(L, pos);
            if (t == typeof(Quaternion)) return ToQuaternion(L, pos);
            if (t == typeof(Color)) return ToColor(L, pos);
            return ChangeType(ToObject(L, pos), t);
        }

        private static object DefaultOf(Type t)
        {
            return t.IsValueType && Nullable.GetUnderlyingType(t) == null ? Activator.CreateInstance(t) : null;
        }

        // Converts a value read from Lua to the given type (numbers, enums, strings, Unity values from tables,
        // arrays from tables, delegates from functions); throws a LuaException when it cannot.
        public static object ChangeType(object o, Type t)
        {
            if (t == null || t == typeof(object))
            {
                return o;
            }
            if (o == null)
            {
                return DefaultOf(t);
            }
            if (t.IsInstanceOfType(o))
            {
                return o;
            }
            Type under = Nullable.GetUnderlyingType(t);
            if (under != null)
            {
                return ChangeType(o, under);
            }
            if (t.IsEnum)
            {
                if (o is string)
                {
                    return Enum.Parse(t, (string)o);
                }
                return Enum.ToObject(t, Convert.ToInt64(o, CultureInfo.InvariantCulture));
            }
            if (t == typeof(string))
            {
                if (o is double)
                {
                    return ((double)o).ToString("G14", CultureInfo.InvariantCulture);
                }
                return Convert.ToString(o, CultureInfo.InvariantCulture);
            }
            if (t == typeof(char) && o is double)
            {
                return (char)(int)(double)o;
            }
            if (t.IsPrimitive && o is IConvertible)
            {
                if (o is double && t != typeof(float) && t != typeof(double) && t != typeof(bool))
                {
                    o = Math.Truncate((double)o);
                }
                return Convert.ChangeType(o, t, CultureInfo.InvariantCulture);
            }
            if (t == typeof(byte[]) && o is string)
            {
                return LuaDLL.encoding.GetBytes((string)o);
            }
            LuaTable table = o as LuaTable;
            if (table != null)
            {
                if (t == typeof(Vector3)) return new Vector3(TableNumber(table, "x"), TableNumber(table, "y"), TableNumber(table, "z"));
                if (t == typeof(Vector2)) return new Vector2(TableNumber(table, "x"), TableNumber(table, "y"));
                if (t == typeof(Vector4)) return new Vector4(TableNumber(table, "x"), TableNumber(table, "y"), TableNumber(table, "z"), TableNumber(table, "w"));
                if (t == typeof(Quaternion)) return new Quaternion(TableNumber(table, "x"), TableNumber(table, "y"), TableNumber(table, "z"), TableNumber(table, "w"));
                if (t == typeof(Color))
                {
                    object a = table["a"];
                    return new Color(TableNumber(table, "r"), TableNumber(table, "g"), TableNumber(table, "b"), a == null ? 1f : Convert.ToSingle(a, CultureInfo.InvariantCulture));
                }
                if (t.IsArray)
                {
                    object[] items = table.ToArray();
                    Array arr = Array.CreateInstance(t.GetElementType(), items.Length);
                    for (int i = 0; i < items.Length; i++)
                    {
                        arr.SetValue(ChangeType(items[i], t.GetElementType()), i);
                    }
                    return arr;
                }
            }
            LuaFunction func = o as LuaFunction;
            if (func != null && typeof(Delegate).IsAssignableFrom(t))
            {
                Type traits = typeof(DelegateTraits<>).MakeGenericType(t);
                return traits.GetMethod("Create", new Type[] { typeof(LuaFunction) }).Invoke(null, new object[] { func });
            }
            throw new LuaException(string.Format("cannot convert {0} to {1}", LuaMisc.GetTypeName(o.GetType()), LuaMisc.GetTypeName(t)));
        }

        private static float TableNumber(LuaTable t, string key)
        {
            object o = t[key];
            return o == null ? 0f : Convert.ToSingle(o, CultureInfo.InvariantCulture);
        }

        private static float FieldNumber(IntPtr L, int abs, string key)
        {
            LuaDLL.lua_getfield(L, abs, key);
            float f = (float)LuaDLL.lua_tonumber(L, -1);
            LuaDLL.lua_pop(L, 1);
            return f;
        }

        private static bool IsTable(IntPtr L, int stackPos)
        {
            return LuaDLL.lua_type(L, stackPos) == LuaTypes.LUA_TTABLE;
        }

        public static Vector2 ToVector2(IntPtr L, int stackPos)
        {
            if (IsTable(L, stackPos))
            {
                int abs = LuaDLL.lua_absindex(L, stackPos);
                return new Vector2(FieldNumber(L, abs, "x"), FieldNumber(L, abs, "y"));
            }
            object o = ToObject(L, stackPos);
            return o is Vector2 ? (Vector2)o : o is Vector3 ? (Vector2)(Vector3)o : default(Vector2);
        }

        public static Vector3 ToVector3(IntPtr L, int stackPos)
        {
            if (IsTable(L, stackPos))
            {
                int abs = LuaDLL.lua_absindex(L, stackPos);
                return new Vector3(FieldNumber(L, abs, "x"), FieldNumber(L, abs, "y"), FieldNumber(L, abs, "z"));
            }
            object o = ToObject(L, stackPos);
            return o is Vector3 ? (Vector3)o : o is Vector2 ? (Vector3)(Vector2)o : default(Vector3);
        }

        public static Vector4 ToVector4(IntPtr L, int stackPos)
        {
            if (IsTable(L, stackPos))
            {
                int abs = LuaDLL.lua_absindex(L, stackPos);
                return new Vector4(FieldNumber(L, abs, "x"), FieldNumber(L, abs, "y"), FieldNumber(L, abs, "z"), FieldNumber(L, abs, "w"));
            }
            object o = ToObject(L, stackPos);
            return o is Vector4 ? (Vector4)o : default(Vector4);
        }

        public static Quaternion ToQuaternion(IntPtr L, int stackPos)
        {
            if (IsTable(L, stackPos))
            {
                int abs = LuaDLL.lua_absindex(L, stackPos);
                return new Quaternion(FieldNumber(L, abs, "x"), FieldNumber(L, abs, "y"), FieldNumber(L, abs, "z"), FieldNumber(L, abs, "w"));
            }
            object o = ToObject(L, stackPos);
            return o is Quaternion ? (Quaternion)o : new Quaternion(0f, 0f, 0f, 1f);
        }

        public static Color ToColor(IntPtr L, int stackPos)
        {
            if (IsTable(L, stackPos))
            {
                int abs = LuaDLL.lua_absindex(L, stackPos);
                LuaDLL.lua_getfield(L, abs, "a");
                float a = LuaDLL.lua_isnil(L, -1) ? 1f : (float)LuaDLL.lua_tonumber(L, -1);
                LuaDLL.lua_pop(L, 1);
                return new Color(FieldNumber(L, abs, "r"), FieldNumber(L, abs, "g"), FieldNumber(L, abs, "b"), a);
            }
            object o = ToObject(L, stackPos);
            return o is Color ? (Color)o : default(Color);
        }

        private static void CheckValueArg(IntPtr L, int stackPos, Type t)
        {
            LuaTypes lt = LuaDLL.lua_type(L, stackPos);
            if (lt == LuaTypes.LUA_TTABLE)
            {
                return;
            }
            if (lt == LuaTypes.LUA_TUSERDATA && t.IsInstanceOfType(ToObject(L, stackPos)))
            {
                return;
            }
            throw LuaMisc.ArgError(L, stackPos, t);
        }

        public static Vector2 CheckVector2(IntPtr L, int stackPos) { CheckValueArg(L, stackPos, typeof(Vector2)); return ToVector2(L, stackPos); }
        public static Vector3 CheckVector3(IntPtr L, int stackPos) { CheckValueArg(L, stackPos, typeof(Vector3)); return ToVector3(L, stackPos); }
        public static Vector4 CheckVector4(IntPtr L, int stackPos) { CheckValueArg(L, stackPos, typeof(Vector4)); return ToVector4(L, stackPos); }
        public static Quaternion CheckQuaternion(IntPtr L, int stackPos) { CheckValueArg(L, stackPos, typeof(Quaternion)); return ToQuaternion(L, stackPos); }
        public static Color CheckColor(IntPtr L, int stackPos) { CheckValueArg(L, stackPos, typeof(Color)); return ToColor(L, stackPos); }

        #endregion

        #region pushing

        public static void Push(IntPtr L, bool b) { LuaDLL.lua_pushboolean(L, b); }
        public static void Push(IntPtr L, int n) { LuaDLL.lua_pushinteger(L, n); }
        public static void Push(IntPtr L, uint n) { LuaDLL.lua_pushinteger(L, n); }
        public static void Push(IntPtr L, long n) { LuaDLL.lua_pushinteger(L, n); }
        public static void Push(IntPtr L, ulong n) { LuaDLL.tolua_pushuint64(L, n); }
        public static void Push(IntPtr L, float n) { LuaDLL.lua_pushnumber(L, n); }
        public static void Push(IntPtr L, double n) { LuaDLL.lua_pushnumber(L, n); }
        public static void Push(IntPtr L, string s) { LuaDLL.lua_pushstring(L, s); }
        public static void Push(IntPtr L, IntPtr p) { LuaDLL.lua_pushlightuserdata(L, p); }
        /// <summary>
        /// This stub pushes an enum as a plain Lua integer, or as a uint64 value when its
        /// underlying type is ulong. ToLua pushes enums as userdata, so enum methods such as ToInt
        /// that scripts call on them have nothing to act on here.
        /// </summary>
        public static void Push(IntPtr L, Enum e) { PushEnum(L, e); }

        public static void Push(IntPtr L, Vector2 v) { PushValueTable(L, "Vector2", "x", v.x, "y", v.y); }
        public static void Push(IntPtr L, Vector3 v) { PushValueTable(L, "Vector3", "x", v.x, "y", v.y, "z", v.z); }
        public static void Push(IntPtr L, Vector4 v) { PushValueTable(L, "Vector4", "x", v.x, "y", v.y, "z", v.z, "w", v.w); }
        public static void Push(IntPtr L, Quaternion q) { PushValueTable(L, "Quaternion", "x", q.x, "y", q.y, "z", q.z, "w", q.w); }
        public static void Push(IntPtr L, Color c) { PushValueTable(L, "Color", "r", c.r, "g", c.g, "b", c.b, "a", c.a); }

        public static void Push(IntPtr L, LuaBaseRef lbr)
        {
            if (ReferenceEquals(lbr, null) || !lbr.IsAlive)
            {
                LuaDLL.lua_pushnil(L);
                return;
            }
            lbr.PushOn(L);
        }

        public static void Push(IntPtr L, LuaCSFunction func)
        {
            LuaState state = LuaState.Get(L);
            if (func == null || state == null)
            {
                LuaDLL.lua_pushnil(L);
                return;
            }
            state.PushLuaCSFunction(func);
            if (L != state.L)
            {
                LuaNative.lua_xmove(state.L, L, 1);
            }
        }

        public static void Push(IntPtr L, UnityEngine.Object obj)
        {
            if (LuaMisc.IsNull(obj))
            {
                LuaDLL.lua_pushnil(L);
                return;
            }
            PushUserObject(L, obj);
        }

        public static void Push(IntPtr L, Type t)
        {
            if (t == null)
            {
                LuaDLL.lua_pushnil(L);
                return;
            }
            PushUserObject(L, t);
        }

        public static void Push(IntPtr L, Delegate d)
        {
            if (d == null)
            {
                LuaDLL.lua_pushnil(L);
                return;
            }
            PushUserObject(L, d);
        }

        public static void Push(IntPtr L, Array a)
        {
            if (a == null)
            {
                LuaDLL.lua_pushnil(L);
                return;
            }
            PushUserObject(L, a);
        }

        // Pushes any value by its runtime type.
        public static void Push(IntPtr L, object obj)
        {
            if (obj == null)
            {
                LuaDLL.lua_pushnil(L);
                return;
            }
            switch (Type.GetTypeCode(obj.GetType()))
            {
                case TypeCode.Boolean: LuaDLL.lua_pushboolean(L, (bool)obj); return;
                case TypeCode.String: LuaDLL.lua_pushstring(L, (string)obj); return;
                case TypeCode.Double: LuaDLL.lua_pushnumber(L, (double)obj); return;
                case TypeCode.Single: LuaDLL.lua_pushnumber(L, (float)obj); return;
                case TypeCode.UInt64: LuaDLL.tolua_pushuint64(L, (ulong)obj); return;
                case TypeCode.Decimal: LuaDLL.lua_pushnumber(L, (double)(decimal)obj); return;
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Char:
                    if (obj is Enum)
                    {
                        PushEnum(L, (Enum)obj);
                    }
                    else
                    {
                        LuaDLL.lua_pushinteger(L, Convert.ToInt64(obj, CultureInfo.InvariantCulture));
                    }
                    return;
            }
            if (obj is Vector3) { Push(L, (Vector3)obj); return; }
            if (obj is Vector2) { Push(L, (Vector2)obj); return; }
            if (obj is Vector4) { Push(L, (Vector4)obj); return; }
            if (obj is Quaternion) { Push(L, (Quaternion)obj); return; }
            if (obj is Color) { Push(L, (Color)obj); return; }
            if (obj is IntPtr) { LuaDLL.lua_pushlightuserdata(L, (IntPtr)obj); return; }
            if (obj is LuaBaseRef) { Push(L, (LuaBaseRef)obj); return; }
            if (obj is LuaCSFunction) { Push(L, (LuaCSFunction)obj); return; }
            PushObject(L, obj);
        }

        public static void PushObject(IntPtr L, object obj)
        {
            if (LuaMisc.IsNull(obj))
            {
                LuaDLL.lua_pushnil(L);
                return;
            }
            if (obj is Vector3 || obj is Vector2 || obj is Vector4 || obj is Quaternion || obj is Color || obj is LuaBaseRef)
            {
                Push(L, obj);
                return;
            }
            PushUserObject(L, obj);
        }

        public static void PushSealed<T>(IntPtr L, T o)
        {
            PushObject(L, o);
        }

        public static void PushValue<T>(IntPtr L, T v) where T : struct
        {
            Push(L, (object)v);
        }

        public static void PushStruct<T>(IntPtr L, T v) where T : struct
        {
            Push(L, (object)v);
        }

        public static void PushGeneric<T>(IntPtr L, T o)
        {
            if (StackTraits<T>.Push != null)
            {
                StackTraits<T>.Push(L, o);
            }
            else
            {
                Push(L, (object)o);
            }
        }

        public static void PushUserObject(IntPtr L, object o)
        {
            LuaState state = LuaState.Get(L);
            if (state == null)
            {
                LuaDLL.lua_pushnil(L);
                return;
            }
            state.PushUserObject(L, o);
        }

        public static void PushUserData(IntPtr L, object o, int reference)
        {
            // The reference argument is ignored in this stub; ToLua uses it to pick the metatable
            // that the new userdata gets, while here the object goes through
            // LuaState.PushUserObject like any other.
            PushUserObject(L, o);
        }

        private static void PushEnum(IntPtr L, Enum e)
        {
            if (Enum.GetUnderlyingType(e.GetType()) == typeof(ulong))
            {
                LuaDLL.tolua_pushuint64(L, Convert.ToUInt64(e, CultureInfo.InvariantCulture));
            }
            else
            {
                LuaDLL.lua_pushinteger(L, Convert.ToInt64(e, CultureInfo.InvariantCulture));
            }
        }

        // A Unity value as a table of its fields; the table takes a Lua-side class of that name as metatable when the
        // scripts define one (a plain Lua table with __index, as ToLua's Vector3.lua is).
        private static void PushValueTable(IntPtr L, string className, params object[] kv)
        {
            LuaDLL.lua_createtable(L, 0, kv.Length / 2);
            for (int i = 0; i < kv.Length; i += 2)
            {
                LuaDLL.lua_pushstring(L, (string)kv[i]);
                LuaDLL.lua_pushnumber(L, (float)kv[i + 1]);
                LuaDLL.lua_rawset(L, -3);
            }
            LuaDLL.lua_pushglobaltable(L);
            LuaDLL.lua_getfield(L, -1, className);
            if (LuaDLL.lua_istable(L, -1))
            {
                LuaDLL.lua_getfield(L, -1, ".get");
                bool isWrap = !LuaDLL.lua_isnil(L, -1);
                LuaDLL.lua_pop(L, 1);
                LuaDLL.lua_getfield(L, -1, "__index");
                bool hasIndex = !LuaDLL.lua_isnil(L, -1);
                LuaDLL.lua_pop(L, 1);
                if (!isWrap && hasIndex)
                {
                    LuaDLL.lua_setmetatable(L, -3);
                    LuaDLL.lua_pop(L, 1);
                    return;
                }
            }
            LuaDLL.lua_pop(L, 2);
        }

        public static void SetBack(IntPtr L, int stackPos, object o)
        {
            int index;
            if (TryGetUdata(L, stackPos, out index))
            {
                ObjectTranslator translator = ObjectTranslator.Get(L);
                if (translator != null)
                {
                    translator.SetBack(index, o);
                }
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            object obj = ToObject(L, 1);
            LuaDLL.lua_pushstring(L, obj != null ? obj.ToString() : "null");
            return 1;
        }

        #endregion
    }
}
