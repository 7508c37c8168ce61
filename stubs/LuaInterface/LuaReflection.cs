// Stand-in helper for the Lua side of ToLua: public fields, properties and methods of a C# object that no wrap
// registers (e.g. engine objects handed to Lua callbacks) are reached through reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LuaInterface
{
    internal static class LuaReflection
    {
        private const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        private static readonly Dictionary<Type, Dictionary<string, MemberInfo[]>> cache = new Dictionary<Type, Dictionary<string, MemberInfo[]>>();

        private static MemberInfo[] Members(Type t, string name)
        {
            Dictionary<string, MemberInfo[]> byName;
            if (!cache.TryGetValue(t, out byName))
            {
                byName = new Dictionary<string, MemberInfo[]>();
                cache[t] = byName;
            }
            MemberInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                found = t.GetMember(name, MemberTypes.Field | MemberTypes.Property | MemberTypes.Method, Flags);
                byName[name] = found;
            }
            return found;
        }

        // Pushes the member's value and returns 1, pushes the method marker for a method, or returns 0 if there is none.
        public static int Index(IntPtr L, object o, string name)
        {
            foreach (MemberInfo m in Members(o.GetType(), name))
            {
                FieldInfo f = m as FieldInfo;
                if (f != null)
                {
                    ToLua.Push(L, f.GetValue(o));
                    return 1;
                }
                PropertyInfo p = m as PropertyInfo;
                if (p != null && p.CanRead && p.GetIndexParameters().Length == 0)
                {
                    ToLua.Push(L, p.GetValue(o, null));
                    return 1;
                }
                if (m is MethodInfo)
                {
                    LuaDLL.lua_pushlightuserdata(L, LuaState.MethodMarker);
                    return 1;
                }
            }
            return 0;
        }

        public static bool NewIndex(IntPtr L, object o, string name, int valuePos)
        {
            foreach (MemberInfo m in Members(o.GetType(), name))
            {
                FieldInfo f = m as FieldInfo;
                if (f != null && !f.IsInitOnly && !f.IsLiteral)
                {
                    f.SetValue(o, ToLua.CheckObject(L, valuePos, f.FieldType));
                    return true;
                }
                PropertyInfo p = m as PropertyInfo;
                if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
                {
                    p.SetValue(o, ToLua.CheckObject(L, valuePos, p.PropertyType), null);
                    return true;
                }
            }
            return false;
        }

        // How well the Lua arguments fit the parameters: -1 if they do not, more for closer types.
        private static int Score(IntPtr L, ParameterInfo[] ps, int nargs)
        {
            if (nargs > ps.Length)
            {
                return -1;
            }
            int score = 0;
            for (int i = 0; i < ps.Length; i++)
            {
                Type t = ps[i].ParameterType;
                if (i >= nargs)
                {
                    if (!ps[i].IsOptional)
                    {
                        return -1;
                    }
                    continue;
                }
                if (!TypeChecker.CheckType(t, L, i + 3))
                {
                    return -1;
                }
                LuaTypes lt = LuaDLL.lua_type(L, i + 3);
                if (lt == LuaTypes.LUA_TNUMBER)
                {
                    score += t == typeof(double) || t == typeof(float) ? 3 : t == typeof(int) || t == typeof(long) ? 2 : t == typeof(char) ? 0 : 1;
                }
                else if (lt == LuaTypes.LUA_TUSERDATA)
                {
                    object a = ToLua.ToObject(L, i + 3);
                    score += a != null && a.GetType() == t ? 3 : t == typeof(object) ? 0 : 2;
                }
                else
                {
                    score += t == typeof(object) ? 0 : 2;
                }
            }
            return score;
        }

        // Calls method `name` of the object at argument 2 with the arguments after it: the overload whose parameters
        // the Lua values fit best.
        public static int Invoke(IntPtr L)
        {
            string name = LuaDLL.lua_tostring(L, 1);
            object o = ToLua.ToObject(L, 2);
            if (o == null || name == null)
            {
                throw new LuaException("attempt to call method " + name + " on a nil value");
            }
            int nargs = LuaDLL.lua_gettop(L) - 2;
            MethodInfo best = null;
            int bestScore = -1;
            foreach (MemberInfo m in Members(o.GetType(), name))
            {
                MethodInfo mi = m as MethodInfo;
                if (mi == null || mi.IsGenericMethodDefinition)
                {
                    continue;
                }
                int score = Score(L, mi.GetParameters(), nargs);
                if (score > bestScore)
                {
                    best = mi;
                    bestScore = score;
                }
            }
            if (best != null)
            {
                ParameterInfo[] ps = best.GetParameters();
                object[] args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    args[i] = i < nargs ? ToLua.CheckObject(L, i + 3, ps[i].ParameterType) : ps[i].DefaultValue;
                }
                object ret;
                try
                {
                    ret = best.Invoke(best.IsStatic ? null : o, args);
                }
                catch (TargetInvocationException e)
                {
                    throw new LuaException(LuaMisc.ExceptionMessage(e.InnerException ?? e), e.InnerException);
                }
                if (best.ReturnType == typeof(void))
                {
                    return 0;
                }
                ToLua.Push(L, ret);
                return 1;
            }
            throw new LuaException(string.Format("no overload of {0}.{1} takes these {2} arguments", LuaMisc.GetTypeName(o.GetType()), name, nargs));
        }
    }
}
