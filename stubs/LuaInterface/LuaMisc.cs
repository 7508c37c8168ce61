// Stand-in for ToLua's small helpers: LuaException, Debugger, LuaMisc and the binding attributes.
using System;
using System.Globalization;
using System.Text;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public static Exception luaStack;
        public static string projectFolder = null;
        public static int InstantiateCount = 0;
        public static int SendMsgCount = 0;

        /// <summary>
        /// The skip argument is ignored and the base Exception keeps its own stack trace, whereas
        /// ToLua's constructor uses skip to drop its own frames from the C# stack trace it builds
        /// for the message.
        /// </summary>
        public LuaException(string msg, Exception e = null, int skip = 1) : base(msg, e)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class DoNotToLuaAttribute : Attribute
    {
        public DoNotToLuaAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class NoToLuaAttribute : Attribute
    {
        public NoToLuaAttribute()
        {
        }
    }

    public static class Debugger
    {
        public static bool useLog = true;

        public static void Log(string str)
        {
            if (useLog)
            {
                UnityEngine.Debug.Log(str);
            }
        }

        public static void Log(object message)
        {
            if (useLog)
            {
                UnityEngine.Debug.Log(message);
            }
        }

        public static void Log(string format, params object[] args)
        {
            if (useLog)
            {
                UnityEngine.Debug.Log(string.Format(format, args));
            }
        }

        public static void LogWarning(string str)
        {
            UnityEngine.Debug.LogWarning(str);
        }

        public static void LogWarning(string format, params object[] args)
        {
            UnityEngine.Debug.LogWarning(string.Format(format, args));
        }

        public static void LogError(string str)
        {
            UnityEngine.Debug.LogError(str);
        }

        public static void LogError(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(string.Format(format, args));
        }

        public static void LogException(Exception e)
        {
            UnityEngine.Debug.LogError(LuaMisc.ExceptionMessage(e));
        }

        // level: 0 log, 1 warning, 2 and above error.
        public static void LuaLog(int level, string msg)
        {
            if (level <= 0)
            {
                Log(msg);
            }
            else if (level == 1)
            {
                LogWarning(msg);
            }
            else
            {
                LogError(msg);
            }
        }
    }

    public static class LuaMisc
    {
        public static string GetTypeName(Type t)
        {
            if (t == null)
            {
                return "null";
            }
            if (t.IsArray)
            {
                return GetTypeName(t.GetElementType()) + "[]";
            }
            if (t.IsGenericType)
            {
                string name = t.GetGenericTypeDefinition().FullName ?? t.Name;
                int tick = name.IndexOf('`');
                if (tick >= 0)
                {
                    name = name.Substring(0, tick);
                }
                StringBuilder sb = new StringBuilder(name.Replace('+', '.'));
                sb.Append('<');
                Type[] args = t.GetGenericArguments();
                for (int i = 0; i < args.Length; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(GetTypeName(args[i]));
                }
                sb.Append('>');
                return sb.ToString();
            }
            if (t == typeof(int)) return "int";
            if (t == typeof(float)) return "float";
            if (t == typeof(double)) return "double";
            if (t == typeof(bool)) return "bool";
            if (t == typeof(string)) return "string";
            if (t == typeof(long)) return "long";
            if (t == typeof(object)) return "object";
            return (t.FullName ?? t.Name).Replace('+', '.');
        }

        public static string LuaTypeName(LuaTypes t)
        {
            switch (t)
            {
                case LuaTypes.LUA_TNONE: return "no value";
                case LuaTypes.LUA_TNIL: return "nil";
                case LuaTypes.LUA_TBOOLEAN: return "boolean";
                case LuaTypes.LUA_TLIGHTUSERDATA: return "userdata";
                case LuaTypes.LUA_TNUMBER: return "number";
                case LuaTypes.LUA_TSTRING: return "string";
                case LuaTypes.LUA_TTABLE: return "table";
                case LuaTypes.LUA_TFUNCTION: return "function";
                case LuaTypes.LUA_TUSERDATA: return "userdata";
                case LuaTypes.LUA_TTHREAD: return "thread";
            }
            return "unknown";
        }

        // A number at idx as text, as Lua 5.1 printed it ("3", "1.5").
        public static string NumberToString(IntPtr L, int idx)
        {
            if (LuaDLL.lua_isinteger(L, idx))
            {
                return LuaDLL.tolua_toint64(L, idx).ToString(CultureInfo.InvariantCulture);
            }
            double d = LuaDLL.lua_tonumber(L, idx);
            if (double.IsNaN(d)) return "nan";
            if (double.IsPositiveInfinity(d)) return "inf";
            if (double.IsNegativeInfinity(d)) return "-inf";
            return d.ToString("G14", CultureInfo.InvariantCulture).Replace("E+", "e+").Replace("E-", "e-");
        }

        // What the value at idx is, for messages: a C# object's type name or the Lua type name.
        public static string DescribeValue(IntPtr L, int idx)
        {
            LuaTypes t = LuaDLL.lua_type(L, idx);
            if (t == LuaTypes.LUA_TUSERDATA)
            {
                object o = ToLua.ToObject(L, idx);
                if (o != null)
                {
                    return GetTypeName(o.GetType());
                }
            }
            return LuaTypeName(t);
        }

        public static LuaException ArgError(IntPtr L, int pos, string expected)
        {
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", pos, expected, DescribeValue(L, pos)));
        }

        public static LuaException ArgError(IntPtr L, int pos, Type expected)
        {
            return ArgError(L, pos, GetTypeName(expected));
        }

        // Null, or a destroyed engine object.
        public static bool IsNull(object o)
        {
            if (o == null)
            {
                return true;
            }
            UnityEngine.Object uo = o as UnityEngine.Object;
            return !ReferenceEquals(uo, null) && uo == null;
        }

        public static string ExceptionMessage(Exception e)
        {
            if (e == null)
            {
                return "error";
            }
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            if (e is LuaException)
            {
                return e.Message;
            }
            return e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
        }
    }
}
