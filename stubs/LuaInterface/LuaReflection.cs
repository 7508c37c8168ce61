// Stand-in helper for the Lua side of ToLua: public fields, properties and methods of a C# object that no wrap
// registers (e.g. engine objects handed to Lua callbacks) are reached through reflection; so are the public static
// members, constructors (New, a struct's default value too) and nested types of such a class, less those marked
// [NoToLua]/[DoNotToLua], and the class itself is found by its full name among the game's (Assembly-CSharp) and the
// engine stand-in's.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LuaInterface
{
    internal static class LuaReflection
    {
        private const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        private static readonly Dictionary<Type, Dictionary<string, MemberInfo[]>> cache = new Dictionary<Type, Dictionary<string, MemberInfo[]>>();
        private static readonly Dictionary<Assembly, Dictionary<string, Type>> types = new Dictionary<Assembly, Dictionary<string, Type>>();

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

        // The public classes of an assembly by full name; its namespaces map to null.
        private static Dictionary<string, Type> Types(Assembly a)
        {
            Dictionary<string, Type> byName;
            if (!types.TryGetValue(a, out byName))
            {
                byName = new Dictionary<string, Type>();
                foreach (Type t in a.GetExportedTypes())
                {
                    if (!t.IsNested)
                    {
                        byName[t.FullName] = t;
                        for (string ns = t.Namespace; !string.IsNullOrEmpty(ns) && !byName.ContainsKey(ns); ns = ns.Substring(0, Math.Max(ns.LastIndexOf('.'), 0)))
                        {
                            byName[ns] = null;
                        }
                    }
                }
                types[a] = byName;
            }
            return byName;
        }

        // The class or namespace at the full name at 1, of the state's game or of the engine stand-in: pushes its Type,
        // true for a namespace, or nil.
        public static int Find(IntPtr L)
        {
            string name = LuaDLL.lua_tostring(L, 1);
            LuaState state = LuaState.Get(L);
            Type t = null;
            bool found = false;
            foreach (Assembly a in new Assembly[] { state != null ? state.game : null, typeof(UnityEngine.Object).Assembly })
            {
                Type c;
                if (a != null && Types(a).TryGetValue(name, out c))
                {
                    found = true;
                    t = t ?? c;
                }
            }
            if (!found)
            {
                LuaDLL.lua_pushnil(L);
            }
            else if (t == null)
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            else
            {
                ToLua.Push(L, t);
            }
            return 1;
        }

        // The class whose members are looked for: the object's, or for a class's statics (o the Type) that Type, o set to null.
        private static Type Of(ref object o, bool statics)
        {
            Type t = statics ? (Type)o : o.GetType();
            o = statics ? null : o;
            return t;
        }

        // On an object every member is reached; on a class only static ones and constructors, less those marked
        // [NoToLua]/[DoNotToLua].
        private static bool Reachable(MemberInfo m, object o)
        {
            if (o != null)
            {
                return true;
            }
            FieldInfo f = m as FieldInfo;
            PropertyInfo p = m as PropertyInfo;
            MethodBase mb = p != null ? p.GetAccessors()[0] : m as MethodBase;
            bool isStatic = f != null ? f.IsStatic : mb == null || mb.IsStatic || mb is ConstructorInfo;
            return isStatic && !m.IsDefined(typeof(NoToLuaAttribute), true) && !m.IsDefined(typeof(DoNotToLuaAttribute), true);
        }

        // Pushes the member's value and returns 1, pushes the method marker for a method (or New), or returns 0 if there
        // is none; a nested type of a class comes back as its Type and true.
        public static int Index(IntPtr L, object o, string name, bool statics = false)
        {
            Type t = Of(ref o, statics);
            foreach (MemberInfo m in Members(t, name))
            {
                if (!Reachable(m, o))
                {
                    continue;
                }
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
            Type nested = statics ? t.GetNestedType(name) : null;
            if (nested != null && Reachable(nested, o))
            {
                ToLua.Push(L, nested);
                LuaDLL.lua_pushboolean(L, true);
                return 2;
            }
            if (statics && name == "New" && (t.IsValueType || Array.Exists(t.GetConstructors(), c => Reachable(c, o))))
            {
                LuaDLL.lua_pushlightuserdata(L, LuaState.MethodMarker);
                return 1;
            }
            return 0;
        }

        public static bool NewIndex(IntPtr L, object o, string name, int valuePos, bool statics = false)
        {
            foreach (MemberInfo m in Members(Of(ref o, statics), name))
            {
                if (!Reachable(m, o))
                {
                    continue;
                }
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
            return Invoke(L, false);
        }

        // The same for a static method (or New, the constructors) of the class whose Type is at argument 2.
        public static int InvokeStatic(IntPtr L)
        {
            return Invoke(L, true);
        }

        private static int Invoke(IntPtr L, bool statics)
        {
            string name = LuaDLL.lua_tostring(L, 1);
            object o = ToLua.ToObject(L, 2);
            if (o == null || name == null)
            {
                throw new LuaException("attempt to call method " + name + " on a nil value");
            }
            Type t = Of(ref o, statics);
            int nargs = LuaDLL.lua_gettop(L) - 2;
            MethodBase best = null;
            int bestScore = -1;
            foreach (MemberInfo m in statics && name == "New" ? t.GetConstructors() : Members(t, name))
            {
                MethodBase mi = m as MethodBase;
                if (mi == null || mi.IsGenericMethodDefinition || !Reachable(m, o))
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
                    ret = best is ConstructorInfo ? ((ConstructorInfo)best).Invoke(args) : best.Invoke(best.IsStatic ? null : o, args);
                }
                catch (TargetInvocationException e)
                {
                    throw new LuaException(LuaMisc.ExceptionMessage(e.InnerException ?? e), e.InnerException);
                }
                if (best is MethodInfo && ((MethodInfo)best).ReturnType == typeof(void))
                {
                    return 0;
                }
                ToLua.Push(L, ret);
                return 1;
            }
            if (statics && name == "New" && nargs == 0 && t.IsValueType)
            {
                ToLua.Push(L, Activator.CreateInstance(t)); // a struct's default value
                return 1;
            }
            throw new LuaException(string.Format("no overload of {0}.{1} takes these {2} arguments", LuaMisc.GetTypeName(t), name, nargs));
        }
    }
}
