// Stand-in for ToLua's per-type helpers: DelegateTraits (Lua function -> C# delegate through DelegateFactory's
// creators), TypeTraits (argument type checks), StackTraits (push/check/to) and TypeChecker (overload selection).
using System;
using UnityEngine;

namespace LuaInterface
{
    public static class DelegateTraits<T>
    {
        private static Func<LuaFunction, LuaTable, bool, Delegate> create;

        // creator: a DelegateFactory.DelegateCreate (LuaFunction func, LuaTable self, bool flag) -> Delegate.
        public static void Init(Delegate creator)
        {
            if (creator == null)
            {
                create = null;
                return;
            }
            // Unlike ToLua, whose Init takes a DelegateFactory.DelegateCreate, this Init accepts
            // any Delegate. A creator that is not already a Func of the (LuaFunction, LuaTable,
            // bool) shape is called through DynamicInvoke. The TargetInvocationException that
            // wraps its failures is unwrapped, so callers see the creator's own exception.
            create = creator as Func<LuaFunction, LuaTable, bool, Delegate>;
            if (create == null)
            {
                create = delegate(LuaFunction f, LuaTable s, bool flag)
                {
                    try
                    {
                        return (Delegate)creator.DynamicInvoke(f, s, flag);
                    }
                    catch (System.Reflection.TargetInvocationException e)
                    {
                        throw e.InnerException ?? e;
                    }
                };
            }
        }

        public static bool IsInited
        {
            get { return create != null; }
        }

        private static Func<LuaFunction, LuaTable, bool, Delegate> Creator
        {
            get
            {
                if (create == null)
                {
                    throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(typeof(T))));
                }
                return create;
            }
        }

        private static Delegate FromCache(LuaDelegate ld)
        {
            if (ld == null || ld.method == null)
            {
                return null;
            }
            try
            {
                return Delegate.CreateDelegate(typeof(T), ld, ld.method);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public static Delegate Create(LuaFunction func)
        {
            if (ReferenceEquals(func, null))
            {
                return Creator(null, null, false);
            }
            LuaState state = func.GetLuaState();
            Delegate d = FromCache(state.GetLuaDelegate(func));
            if (d != null)
            {
                return d;
            }
            d = Creator(func, null, false);
            LuaDelegate target = d.Target as LuaDelegate;
            if (target != null)
            {
                state.AddLuaDelegate(target, func);
            }
            return d;
        }

        public static Delegate Create(LuaFunction func, LuaTable self)
        {
            if (ReferenceEquals(func, null))
            {
                return Creator(null, null, true);
            }
            LuaState state = func.GetLuaState();
            Delegate d = FromCache(state.GetLuaDelegate(func, self));
            if (d != null)
            {
                return d;
            }
            d = Creator(func, self, true);
            LuaDelegate target = d.Target as LuaDelegate;
            if (target != null)
            {
                state.AddLuaDelegate(target, func, self);
            }
            return d;
        }
    }

    public static class TypeTraits<T>
    {
        private static Func<IntPtr, int, bool> checker;

        public static void Init(Func<IntPtr, int, bool> check)
        {
            checker = check;
        }

        public static bool Check(IntPtr L, int pos)
        {
            return checker != null ? checker(L, pos) : TypeChecker.CheckType(typeof(T), L, pos);
        }

        public static string GetTypeName()
        {
            return LuaMisc.GetTypeName(typeof(T));
        }
    }

    public static class StackTraits<T>
    {
        /// <summary>
        /// Push stays null here until Init supplies one, so calling it earlier throws
        /// NullReferenceException; ToLua's StackTraits picks a default pusher for the type instead.
        /// </summary>
        public static Action<IntPtr, T> Push = null;
        public static Func<IntPtr, int, T> Check = DefaultCheck;
        public static Func<IntPtr, int, T> To = DefaultTo;

        public static void Init(Action<IntPtr, T> push, Func<IntPtr, int, T> check, Func<IntPtr, int, T> to)
        {
            Push = push;
            Check = check ?? DefaultCheck;
            To = to ?? DefaultTo;
        }

        private static T DefaultCheck(IntPtr L, int pos)
        {
            return ToLua.CheckObject<T>(L, pos);
        }

        private static T DefaultTo(IntPtr L, int pos)
        {
            try
            {
                return ToLua.CheckObject<T>(L, pos);
            }
            catch (LuaException)
            {
                return default(T);
            }
        }
    }

    public static class TypeChecker
    {
        public static bool CheckTypes<T1>(IntPtr L, int pos)
        {
            return TypeTraits<T1>.Check(L, pos);
        }

        public static bool CheckTypes<T1, T2>(IntPtr L, int pos)
        {
            return TypeTraits<T1>.Check(L, pos) && TypeTraits<T2>.Check(L, pos + 1);
        }

        public static bool CheckTypes<T1, T2, T3>(IntPtr L, int pos)
        {
            return CheckTypes<T1, T2>(L, pos) && TypeTraits<T3>.Check(L, pos + 2);
        }

        public static bool CheckTypes<T1, T2, T3, T4>(IntPtr L, int pos)
        {
            return CheckTypes<T1, T2, T3>(L, pos) && TypeTraits<T4>.Check(L, pos + 3);
        }

        public static bool CheckTypes<T1, T2, T3, T4, T5>(IntPtr L, int pos)
        {
            return CheckTypes<T1, T2, T3, T4>(L, pos) && TypeTraits<T5>.Check(L, pos + 4);
        }

        public static bool CheckTypes<T1, T2, T3, T4, T5, T6>(IntPtr L, int pos)
        {
            return CheckTypes<T1, T2, T3, T4, T5>(L, pos) && TypeTraits<T6>.Check(L, pos + 5);
        }

        public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
        {
            for (int i = 0; i < types.Length; i++)
            {
                if (!CheckType(types[i], L, begin + i))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool CheckParamsType(Type t, IntPtr L, int begin, int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (!CheckType(t, L, begin + i))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool CheckType<T>(IntPtr L, int pos)
        {
            return TypeTraits<T>.Check(L, pos);
        }

        private static bool IsNumberType(Type t)
        {
            if (t.IsEnum)
            {
                return true;
            }
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                case TypeCode.Char:
                    return true;
            }
            return false;
        }

        private static bool IsTableValueType(Type t)
        {
            return t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Vector4) || t == typeof(Quaternion) || t == typeof(Color)
                || t == typeof(LuaTable) || t.IsArray;
        }

        // Whether the Lua value at pos can be taken as an argument of type t.
        public static bool CheckType(Type t, IntPtr L, int pos)
        {
            LuaTypes lt = LuaDLL.lua_type(L, pos);
            if (lt == LuaTypes.LUA_TNONE)
            {
                return false;
            }
            if (t == typeof(object))
            {
                return true;
            }
            Type under = Nullable.GetUnderlyingType(t);
            if (under != null)
            {
                return lt == LuaTypes.LUA_TNIL || CheckType(under, L, pos);
            }
            switch (lt)
            {
                case LuaTypes.LUA_TNIL:
                    return !t.IsValueType;
                case LuaTypes.LUA_TNUMBER:
                    return IsNumberType(t);
                case LuaTypes.LUA_TSTRING:
                    return t == typeof(string) || t == typeof(byte[]);
                case LuaTypes.LUA_TBOOLEAN:
                    return t == typeof(bool);
                case LuaTypes.LUA_TTABLE:
                    return IsTableValueType(t);
                case LuaTypes.LUA_TFUNCTION:
                    return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    return t == typeof(IntPtr) || t == typeof(UIntPtr);
                case LuaTypes.LUA_TUSERDATA:
                    object o = ToLua.ToObject(L, pos);
                    return o == null ? !t.IsValueType : t.IsInstanceOfType(o);
            }
            return false;
        }

        public static bool CheckDelegateType(Type type, IntPtr L, int pos)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TNIL:
                case LuaTypes.LUA_TFUNCTION:
                    return true;
                case LuaTypes.LUA_TUSERDATA:
                    object o = ToLua.ToObject(L, pos);
                    return o == null || type.IsInstanceOfType(o);
            }
            return false;
        }
    }
}
