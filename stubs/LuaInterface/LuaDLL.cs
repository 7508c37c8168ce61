// Stand-in for ToLua's LuaDLL: the Lua C API as ToLua names it (Lua 5.1 style), mapped onto the Lua 5.4 library
// that KeraLua ships (liblua54). Checks never raise a Lua error: they throw LuaException, which the wraps turn into an
// error marker (toluaL_exception) that the Lua-side wrapper raises.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr luaState);

    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    public enum LuaGCOptions
    {
        LUA_GCSTOP = 0,
        LUA_GCRESTART = 1,
        LUA_GCCOLLECT = 2,
        LUA_GCCOUNT = 3,
        LUA_GCCOUNTB = 4,
        LUA_GCSTEP = 5,
        LUA_GCSETPAUSE = 6,
        LUA_GCSETSTEPMUL = 7,
    }

    public enum LuaThreadStatus
    {
        LUA_OK = 0,
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5,
    }

    // The raw Lua 5.4 entry points of KeraLua's native library.
    internal static class LuaNative
    {
        const string DLL = "lua54";

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_absindex(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_gettop(IntPtr L);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_settop(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushvalue(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rotate(IntPtr L, int idx, int n);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_copy(IntPtr L, int from, int to);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_checkstack(IntPtr L, int n);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_type(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_isnumber(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_isstring(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_isinteger(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern double lua_tonumberx(IntPtr L, int idx, out int isnum);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern long lua_tointegerx(IntPtr L, int idx, out int isnum);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_toboolean(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_tolstring(IntPtr L, int idx, out UIntPtr len);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern UIntPtr lua_rawlen(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_touserdata(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_tothread(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_topointer(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_rawequal(IntPtr L, int idx1, int idx2);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushnil(IntPtr L);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushnumber(IntPtr L, double n);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushinteger(IntPtr L, long n);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_pushlstring(IntPtr L, byte[] s, UIntPtr len);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushcclosure(IntPtr L, LuaCSFunction fn, int n);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushboolean(IntPtr L, int b);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_pushlightuserdata(IntPtr L, IntPtr p);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_pushthread(IntPtr L);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_getglobal(IntPtr L, string name);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_rawget(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_rawgeti(IntPtr L, int idx, long n);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_createtable(IntPtr L, int narr, int nrec);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr lua_newuserdatauv(IntPtr L, UIntPtr sz, int nuvalue);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_getmetatable(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawset(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_rawseti(IntPtr L, int idx, long n);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_setmetatable(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_pcallk(IntPtr L, int nargs, int nresults, int errfunc, IntPtr ctx, IntPtr k);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void lua_xmove(IntPtr from, IntPtr to, int n);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int lua_next(IntPtr L, int idx);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int luaL_loadbufferx(IntPtr L, byte[] buff, UIntPtr sz, string name, string mode);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern int luaL_ref(IntPtr L, int t);
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void luaL_unref(IntPtr L, int t, int r);
    }

    public static class LuaDLL
    {
        /// <summary>
        /// Lua 5.4's pseudo-index, -1001000, which differs from the -10000 that ToLua uses on Lua
        /// 5.1, so an index written for the 5.1 value does not reach the registry here.
        /// </summary>
        public const int LUA_REGISTRYINDEX = -1000000 - 1000;
        public const int LUA_RIDX_MAINTHREAD = 1;
        public const int LUA_RIDX_GLOBALS = 2;
        public const int LUA_MULTRET = -1;

        internal static readonly Encoding encoding = new UTF8Encoding(false);

        public static int lua_upvalueindex(int i) { return LUA_REGISTRYINDEX - i; }

        public static int lua_gettop(IntPtr L) { return LuaNative.lua_gettop(L); }
        public static void lua_settop(IntPtr L, int idx) { LuaNative.lua_settop(L, idx); }
        public static void lua_pop(IntPtr L, int n) { LuaNative.lua_settop(L, -n - 1); }
        public static void lua_pushvalue(IntPtr L, int idx) { LuaNative.lua_pushvalue(L, idx); }
        public static int lua_absindex(IntPtr L, int idx) { return LuaNative.lua_absindex(L, idx); }
        public static void lua_insert(IntPtr L, int idx) { LuaNative.lua_rotate(L, idx, 1); }
        public static void lua_remove(IntPtr L, int idx) { LuaNative.lua_rotate(L, idx, -1); lua_pop(L, 1); }
        public static void lua_replace(IntPtr L, int idx) { LuaNative.lua_copy(L, -1, idx); lua_pop(L, 1); }
        public static bool lua_checkstack(IntPtr L, int n) { return LuaNative.lua_checkstack(L, n) != 0; }

        public static LuaTypes lua_type(IntPtr L, int idx) { return (LuaTypes)LuaNative.lua_type(L, idx); }
        public static string lua_typename(IntPtr L, LuaTypes t) { return LuaMisc.LuaTypeName(t); }
        public static string luaL_typename(IntPtr L, int idx) { return LuaMisc.LuaTypeName(lua_type(L, idx)); }
        public static bool lua_isnil(IntPtr L, int idx) { return lua_type(L, idx) == LuaTypes.LUA_TNIL; }
        public static bool lua_isnone(IntPtr L, int idx) { return lua_type(L, idx) == LuaTypes.LUA_TNONE; }
        public static bool lua_isnoneornil(IntPtr L, int idx) { return lua_type(L, idx) <= LuaTypes.LUA_TNIL; }
        public static bool lua_isboolean(IntPtr L, int idx) { return lua_type(L, idx) == LuaTypes.LUA_TBOOLEAN; }
        public static bool lua_isnumber(IntPtr L, int idx) { return LuaNative.lua_isnumber(L, idx) != 0; }
        public static bool lua_isinteger(IntPtr L, int idx) { return LuaNative.lua_isinteger(L, idx) != 0; }
        public static bool lua_isstring(IntPtr L, int idx) { return LuaNative.lua_isstring(L, idx) != 0; }
        public static bool lua_istable(IntPtr L, int idx) { return lua_type(L, idx) == LuaTypes.LUA_TTABLE; }
        public static bool lua_isfunction(IntPtr L, int idx) { return lua_type(L, idx) == LuaTypes.LUA_TFUNCTION; }
        public static bool lua_isuserdata(IntPtr L, int idx) { LuaTypes t = lua_type(L, idx); return t == LuaTypes.LUA_TUSERDATA || t == LuaTypes.LUA_TLIGHTUSERDATA; }
        public static bool lua_islightuserdata(IntPtr L, int idx) { return lua_type(L, idx) == LuaTypes.LUA_TLIGHTUSERDATA; }
        public static bool lua_isthread(IntPtr L, int idx) { return lua_type(L, idx) == LuaTypes.LUA_TTHREAD; }

        public static double lua_tonumber(IntPtr L, int idx) { int isnum; return LuaNative.lua_tonumberx(L, idx, out isnum); }
        public static int lua_tointeger(IntPtr L, int idx) { return (int)tolua_toint64(L, idx); }
        public static bool lua_toboolean(IntPtr L, int idx) { return LuaNative.lua_toboolean(L, idx) != 0; }
        public static IntPtr lua_touserdata(IntPtr L, int idx) { return LuaNative.lua_touserdata(L, idx); }
        public static IntPtr lua_tothread(IntPtr L, int idx) { return LuaNative.lua_tothread(L, idx); }
        public static IntPtr lua_topointer(IntPtr L, int idx) { return LuaNative.lua_topointer(L, idx); }
        public static int lua_objlen(IntPtr L, int idx) { return (int)LuaNative.lua_rawlen(L, idx).ToUInt64(); }
        public static int lua_rawlen(IntPtr L, int idx) { return lua_objlen(L, idx); }
        public static bool lua_rawequal(IntPtr L, int a, int b) { return LuaNative.lua_rawequal(L, a, b) != 0; }

        // Strings and numbers as text (a number is converted without changing the stack); null otherwise.
        public static string lua_tostring(IntPtr L, int idx)
        {
            LuaTypes t = lua_type(L, idx);
            if (t == LuaTypes.LUA_TSTRING)
            {
                byte[] b = tolua_tobytes(L, idx);
                return encoding.GetString(b);
            }
            if (t == LuaTypes.LUA_TNUMBER)
            {
                return LuaMisc.NumberToString(L, idx);
            }
            return null;
        }

        public static byte[] tolua_tobytes(IntPtr L, int idx)
        {
            if (lua_type(L, idx) != LuaTypes.LUA_TSTRING)
            {
                return null;
            }
            UIntPtr len;
            IntPtr p = LuaNative.lua_tolstring(L, idx, out len);
            byte[] b = new byte[(int)len.ToUInt64()];
            if (b.Length > 0)
            {
                Marshal.Copy(p, b, 0, b.Length);
            }
            return b;
        }

        public static void lua_pushnil(IntPtr L) { LuaNative.lua_pushnil(L); }

        // A number with an integral value goes to Lua as an integer, so that it prints as Lua 5.1 printed it.
        public static void lua_pushnumber(IntPtr L, double n)
        {
            if (n == Math.Floor(n) && n >= -9007199254740992.0 && n <= 9007199254740992.0 && !(n == 0 && double.IsNegativeInfinity(1 / n)))
            {
                LuaNative.lua_pushinteger(L, (long)n);
            }
            else
            {
                LuaNative.lua_pushnumber(L, n);
            }
        }

        public static void lua_pushinteger(IntPtr L, long n) { LuaNative.lua_pushinteger(L, n); }
        public static void lua_pushboolean(IntPtr L, bool b) { LuaNative.lua_pushboolean(L, b ? 1 : 0); }
        public static void lua_pushboolean(IntPtr L, int b) { LuaNative.lua_pushboolean(L, b); }
        public static void lua_pushlightuserdata(IntPtr L, IntPtr p) { LuaNative.lua_pushlightuserdata(L, p); }

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null)
            {
                LuaNative.lua_pushnil(L);
                return;
            }
            byte[] b = encoding.GetBytes(s);
            LuaNative.lua_pushlstring(L, b, new UIntPtr((uint)b.Length));
        }

        /// <summary>
        /// The size is clamped to the array: size 10 with a 4-byte array pushes 4 bytes, and a
        /// negative size pushes an empty string. A null array pushes nil.
        /// </summary>
        public static void lua_pushlstring(IntPtr L, byte[] str, int size)
        {
            if (str == null)
            {
                LuaNative.lua_pushnil(L);
                return;
            }
            size = Math.Max(0, Math.Min(size, str.Length));
            LuaNative.lua_pushlstring(L, str, new UIntPtr((uint)size));
        }

        public static void lua_pushbytes(IntPtr L, byte[] str) { lua_pushlstring(L, str, str == null ? 0 : str.Length); }

        public static void lua_createtable(IntPtr L, int narr, int nrec) { LuaNative.lua_createtable(L, narr, nrec); }
        public static void lua_newtable(IntPtr L) { LuaNative.lua_createtable(L, 0, 0); }
        public static void lua_rawget(IntPtr L, int idx) { LuaNative.lua_rawget(L, idx); }
        public static void lua_rawset(IntPtr L, int idx) { LuaNative.lua_rawset(L, idx); }
        public static void lua_rawgeti(IntPtr L, int idx, long n) { LuaNative.lua_rawgeti(L, idx, n); }
        public static void lua_rawseti(IntPtr L, int idx, long n) { LuaNative.lua_rawseti(L, idx, n); }
        public static bool lua_getmetatable(IntPtr L, int idx) { return LuaNative.lua_getmetatable(L, idx) != 0; }
        public static void lua_setmetatable(IntPtr L, int idx) { LuaNative.lua_setmetatable(L, idx); }
        public static int lua_next(IntPtr L, int idx) { return LuaNative.lua_next(L, idx); }
        public static void lua_pushglobaltable(IntPtr L) { LuaNative.lua_rawgeti(L, LUA_REGISTRYINDEX, LUA_RIDX_GLOBALS); }

        // Raw field access on the table at idx (no metamethods, so nothing can raise).
        public static void lua_getfield(IntPtr L, int idx, string key)
        {
            idx = LuaNative.lua_absindex(L, idx);
            lua_pushstring(L, key);
            LuaNative.lua_rawget(L, idx);
        }

        /// <summary>
        /// Unlike the C API lua_setfield, which may call __newindex, this stores raw. A null key
        /// throws a LuaException. The key is rotated under the value on top, so the raw set pops
        /// both and leaves the table in place.
        /// </summary>
        public static void lua_setfield(IntPtr L, int idx, string key)
        {
            if (key == null)
            {
                throw new LuaException("table index is nil");
            }
            idx = LuaNative.lua_absindex(L, idx);
            lua_pushstring(L, key);
            LuaNative.lua_rotate(L, -2, 1);
            LuaNative.lua_rawset(L, idx);
        }

        /// <summary>
        /// The global is read raw, so an __index on the globals table is never consulted, unlike
        /// the C API lua_getglobal. A missing name leaves nil on the stack.
        /// </summary>
        public static void lua_getglobal(IntPtr L, string name)
        {
            lua_pushglobaltable(L);
            lua_getfield(L, -1, name);
            lua_remove(L, -2);
        }

        /// <summary>
        /// The global is stored raw, skipping any __newindex on the globals table, unlike the C API
        /// lua_setglobal. The value on top goes beneath the globals table, is set, and the table is
        /// popped, so the stack ends one lower.
        /// </summary>
        public static void lua_setglobal(IntPtr L, string name)
        {
            lua_pushglobaltable(L);
            LuaNative.lua_rotate(L, -2, 1);
            lua_setfield(L, -2, name);
            lua_pop(L, 1);
        }

        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc) { return LuaNative.lua_pcallk(L, nArgs, nResults, errfunc, IntPtr.Zero, IntPtr.Zero); }

        public static int luaL_loadbuffer(IntPtr L, byte[] buff, int size, string name)
        {
            return LuaNative.luaL_loadbufferx(L, buff, new UIntPtr((uint)size), name, null);
        }

        public static int luaL_ref(IntPtr L, int t) { return LuaNative.luaL_ref(L, t); }
        public static void luaL_unref(IntPtr L, int t, int r) { LuaNative.luaL_unref(L, t, r); }

        /// <summary>
        /// This goes through LuaState rather than the native lua_gc. It gives 0 without doing
        /// anything when no LuaState is found for L.
        /// </summary>
        public static int lua_gc(IntPtr L, LuaGCOptions what, int data)
        {
            LuaState state = LuaState.Get(L);
            if (state == null)
            {
                return 0;
            }
            return state.GarbageCollect(what, data);
        }

        // Checks: a bad argument throws a LuaException (the wraps catch it), never a Lua error.
        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            int isnum;
            double d = LuaNative.lua_tonumberx(L, stackPos, out isnum);
            if (isnum == 0)
            {
                throw LuaMisc.ArgError(L, stackPos, "number");
            }
            return d;
        }

        public static int luaL_checkinteger(IntPtr L, int stackPos)
        {
            return (int)tolua_checkint64(L, stackPos);
        }

        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            if (lua_type(L, stackPos) != LuaTypes.LUA_TBOOLEAN)
            {
                throw LuaMisc.ArgError(L, stackPos, "boolean");
            }
            return LuaNative.lua_toboolean(L, stackPos) != 0;
        }

        public static string luaL_checkstring(IntPtr L, int stackPos)
        {
            string s = lua_tostring(L, stackPos);
            if (s == null)
            {
                throw LuaMisc.ArgError(L, stackPos, "string");
            }
            return s;
        }

        public static string luaL_checklstring(IntPtr L, int stackPos, out int len)
        {
            string s = luaL_checkstring(L, stackPos);
            len = encoding.GetByteCount(s);
            return s;
        }

        public static void luaL_checktype(IntPtr L, int stackPos, LuaTypes t)
        {
            if (lua_type(L, stackPos) != t)
            {
                throw LuaMisc.ArgError(L, stackPos, LuaMisc.LuaTypeName(t));
            }
        }

        public static long tolua_toint64(IntPtr L, int stackPos)
        {
            int isnum;
            long n = LuaNative.lua_tointegerx(L, stackPos, out isnum);
            if (isnum == 0)
            {
                double d = LuaNative.lua_tonumberx(L, stackPos, out isnum);
                n = isnum != 0 ? (long)d : 0;
            }
            return n;
        }

        public static long tolua_checkint64(IntPtr L, int stackPos)
        {
            int isnum;
            long n = LuaNative.lua_tointegerx(L, stackPos, out isnum);
            if (isnum != 0)
            {
                return n;
            }
            return (long)luaL_checknumber(L, stackPos);
        }

        public static ulong tolua_touint64(IntPtr L, int stackPos)
        {
            return unchecked((ulong)tolua_toint64(L, stackPos));
        }

        public static ulong tolua_checkuint64(IntPtr L, int stackPos)
        {
            if (lua_type(L, stackPos) == LuaTypes.LUA_TSTRING)
            {
                ulong u;
                if (ulong.TryParse(lua_tostring(L, stackPos), out u))
                {
                    return u;
                }
            }
            int isnum;
            long n = LuaNative.lua_tointegerx(L, stackPos, out isnum);
            if (isnum != 0)
            {
                return unchecked((ulong)n);
            }
            double d = luaL_checknumber(L, stackPos);
            return d >= 9223372036854775808.0 ? (ulong)d : unchecked((ulong)(long)d);
        }

        public static void tolua_pushint64(IntPtr L, long n) { LuaNative.lua_pushinteger(L, n); }
        /// <summary>
        /// Unlike ToLua, which pushes a uint64 userdata, this stub reinterprets the bits as a plain
        /// Lua integer. Values above long.MaxValue therefore arrive negative: ulong.MaxValue
        /// becomes -1, and tolua_checkuint64 casts it back.
        /// </summary>
        public static void tolua_pushuint64(IntPtr L, ulong n) { LuaNative.lua_pushinteger(L, unchecked((long)n)); }
        public static void tolua_pushint(IntPtr L, int n) { LuaNative.lua_pushinteger(L, n); }
        public static void tolua_pushuint(IntPtr L, uint n) { LuaNative.lua_pushinteger(L, n); }

        // Records an error for the Lua-side wrapper to raise: pushes the error marker and the message.
        public static int luaL_throw(IntPtr L, string message)
        {
            LuaNative.lua_pushlightuserdata(L, LuaState.ErrorMarker);
            lua_pushstring(L, message ?? "error");
            return 2;
        }

        /// <summary>
        /// Unlike the C API luaL_error, which raises and never returns, this only pushes the marker
        /// and the message and returns 2. The caller must return that count for the Lua-side
        /// wrapper to raise the error.
        /// </summary>
        public static int luaL_error(IntPtr L, string message) { return luaL_throw(L, message); }

        public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null)
        {
            string text;
            if (msg != null && LuaMisc.IsNull(o))
            {
                text = msg;
            }
            else
            {
                text = LuaMisc.ExceptionMessage(e);
            }
            return luaL_throw(L, text);
        }
    }
}
