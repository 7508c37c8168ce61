// Stand-in for ToLua's LuaState over KeraLua (Lua 5.4): the VM, the class registry that the *Wrap classes fill
// (BeginClass/RegFunction/RegVar/EndClass), C# objects as userdata, calls into Lua through pcall, and Lua file loading.
// A class of the game or the engine stand-in that no wrap registers is bound by reflection on first use of its name,
// behind the globals and the module tables (namespaces).
// Every C# function is called from Lua through a Lua-side wrapper: a failing C# function returns an error marker and
// its message, and the wrapper raises the Lua error, so no Lua error ever unwinds through a managed frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        internal const int UDATA_MAGIC = 0x70C5AB1E;
        internal static readonly IntPtr ErrorMarker = Marshal.AllocHGlobal(8);
        internal static readonly IntPtr MethodMarker = Marshal.AllocHGlobal(8);

        private static readonly Dictionary<IntPtr, LuaState> stateMap = new Dictionary<IntPtr, LuaState>();
        private static LuaState single;

        public IntPtr L;
        public LuaState mainState;
        // The game (Assembly-CSharp) whose classes Lua finds by name: the one that made this state, else the loaded one.
        internal readonly Assembly game;
        internal readonly ObjectTranslator translator = new ObjectTranslator();
        private KeraLua.Lua lua;
        private bool started;

        private sealed class Thunk
        {
            private readonly LuaCSFunction fn;

            public Thunk(LuaCSFunction fn)
            {
                this.fn = fn;
            }

            public int Invoke(IntPtr L)
            {
                try
                {
                    return fn(L);
                }
                catch (Exception e)
                {
                    return LuaDLL.toluaL_exception(L, e);
                }
            }
        }

        // Every delegate handed to native Lua stays referenced here for the life of the state.
        private readonly Dictionary<LuaCSFunction, LuaCSFunction> thunks = new Dictionary<LuaCSFunction, LuaCSFunction>();
        private readonly LuaCSFunction gcFunction = new LuaCSFunction(GCCallback);

        private int wrapRef = -1;
        private int newClassRef = -1;
        private int uboxRef = -1;
        private int tracebackRef = -1;
        private int getRef = -1;
        private int setRef = -1;
        private int moduleRef = -1;

        private readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        private readonly Dictionary<Type, int> metaCache = new Dictionary<Type, int>();
        private readonly List<int> moduleStack = new List<int>();
        private int currentClassRef = -1;

        /// <summary>
        /// The search paths start empty here, whereas ToLua's constructor adds its default Lua
        /// source folders when it is not loading from bundles, so DoFile and require find nothing
        /// until AddSearchPath is called.
        /// </summary>
        private readonly List<string> searchPaths = new List<string>();
        private readonly ConcurrentQueue<int> pendingUnrefs = new ConcurrentQueue<int>();
        private readonly List<LuaBaseRef> delayDispose = new List<LuaBaseRef>();
        private readonly Dictionary<long, WeakReference> delegateMap = new Dictionary<long, WeakReference>();

        private const string Prelude = @"
local MARK, gcfn, csindex, csnewindex, cstostring, cseq, cscall, csload, METHOD, csinvoke, csfind, csstatic = ...
local rawget, rawset, rawequal, error, type, getmetatable, setmetatable, tostring = rawget, rawset, rawequal, error, type, getmetatable, setmetatable, tostring
local traceback = debug.traceback

local function pass(first, ...)
    if rawequal(first, MARK) then error((...), 2) end
    return first, ...
end

local function wrap(f)
    return function(...) return pass(f(...)) end
end

local function lookup(t, obj, key)
    while t do
        local v = rawget(t, key)
        if v ~= nil then return true, v end
        local g = rawget(t, '.get')
        if g then
            local f = rawget(g, key)
            if f then
                local r, e = f(obj)
                if rawequal(r, MARK) then error(e, 3) end
                return true, r
            end
        end
        t = rawget(t, '.base')
    end
    return false
end

local function setvalue(t, obj, key, value)
    while t do
        local s = rawget(t, '.set')
        if s then
            local f = rawget(s, key)
            if f then
                local r, e = f(obj, value)
                if rawequal(r, MARK) then error(e, 3) end
                return true
            end
        end
        t = rawget(t, '.base')
    end
    return false
end

local methods = {}
local function getmethod(name)
    local m = methods[name]
    if m == nil then
        m = function(...) return pass(csinvoke(name, ...)) end
        methods[name] = m
    end
    return m
end

local function index(obj, key)
    local found, v = lookup(getmetatable(obj), obj, key)
    if found then return v end
    local r, e = csindex(obj, key)
    if rawequal(r, MARK) then error(e, 2) end
    if rawequal(r, METHOD) then return getmethod(key) end
    return r
end

local function newindex(obj, key, value)
    if setvalue(getmetatable(obj), obj, key, value) then return end
    local r, e = csnewindex(obj, key, value)
    if rawequal(r, MARK) then error(e, 2) end
    if not r then error('field or property ' .. tostring(key) .. ' does not exist', 2) end
end

local static, bindclass = {}
static.__index = function(t, key)
    local found, v = lookup(t, t, key)
    if found then return v end
    local tp = rawget(t, '.type')
    if tp == nil then
        -- a wrap's class: its nested types that no wrap registers
        local w = type(key) == 'string' and rawget(t, '.wrapped')
        local n = w and w:GetNestedType(key)
        if not n then return nil end
        n = bindclass(n, key)
        rawset(t, key, n)
        return n
    end
    local r, e = csindex(tp, key, true)
    if rawequal(r, MARK) then error(e, 2) end
    if rawequal(r, METHOD) then
        r = function(...) return pass(csstatic(key, tp, ...)) end
    elseif e ~= true then
        return r
    else
        r = bindclass(r, key)
    end
    rawset(t, key, r)
    return r
end
static.__newindex = function(t, key, value)
    if setvalue(t, t, key, value) then return end
    local tp = rawget(t, '.type')
    if tp ~= nil then
        local r, e = csnewindex(tp, key, value, true)
        if rawequal(r, MARK) then error(e, 2) end
        if r then return end
    end
    rawset(t, key, value)
end
static.__call = function(t, ...)
    local new = t.New
    if new == nil then error('attempt to call class ' .. tostring(rawget(t, '.name')), 2) end
    return new(...)
end

local deftostring, defeq, defcall = wrap(cstostring), wrap(cseq), wrap(cscall)

local function newclass(name, isobject)
    local T = {}
    T['.get'] = {}
    T['.set'] = {}
    T['.name'] = name
    T.__name = name
    T.__index = index
    T.__newindex = newindex
    T.__gc = gcfn
    T.__tostring = deftostring
    T.__eq = defeq
    if isobject then T.__call = defcall end
    return setmetatable(T, static)
end

bindclass = function(tp, name)
    local T = newclass(name, false)
    rawset(T, '.type', tp)
    rawset(T, 'GetClassType', function() return tp end)
    return T
end

local prefixes, missing, module = setmetatable({}, {__mode = 'k'}), {}, {}
local function newmodule(parent, key)
    local m, p = setmetatable({}, module), prefixes[parent]
    prefixes[m] = p and p .. key .. '.'
    rawset(parent, key, m)
    return m
end
module.__index = function(t, key)
    local p = prefixes[t]
    local name = p and type(key) == 'string' and p .. key
    if not name or missing[name] then return nil end
    local r = csfind(name)
    if r == true then return newmodule(t, key) end
    if r == nil or rawequal(r, MARK) then
        missing[name] = true
        return nil
    end
    r = bindclass(r, key)
    rawset(t, key, r)
    return r
end
prefixes[_G] = ''
setmetatable(_G, module)

local function handler(e)
    if type(e) == 'string' then return traceback(e, 2) end
    return e
end

local function get(t, k) return t[k] end
local function set(t, k, v) t[k] = v end

local function searcher(name)
    local f, extra = csload(name)
    if rawequal(f, MARK) then error(extra, 2) end
    if f == nil then return extra end
    return f, extra
end
if package and package.searchers then
    table.insert(package.searchers, 2, searcher)
end

return wrap, newclass, setmetatable({}, {__mode = 'v'}), handler, get, set, newmodule
";

        // What Lua 5.1/LuaJIT gave ToLua's scripts and Lua 5.4 names otherwise: unpack, loadstring, table.getn,
        // math.pow/mod and LuaJIT's bit library (32-bit results).
        private const string Compat = @"
unpack = unpack or table.unpack
loadstring = loadstring or load
table.getn = table.getn or function(t) return #t end
math.pow = math.pow or function(x, y) return x ^ y end
math.mod = math.mod or math.fmod
if not bit then
    local floor, select = math.floor, select
    local function u(x) return floor(x) & 0xFFFFFFFF end
    local function tobit(x) x = u(x) if x >= 0x80000000 then x = x - 0x100000000 end return x end
    local function fold(op)
        return function(x, ...)
            local r = u(x)
            for i = 1, select('#', ...) do r = op(r, u((select(i, ...)))) end
            return tobit(r)
        end
    end
    bit = {
        tobit = tobit,
        bnot = function(x) return tobit(~u(x)) end,
        band = fold(function(a, b) return a & b end),
        bor = fold(function(a, b) return a | b end),
        bxor = fold(function(a, b) return a ~ b end),
        lshift = function(x, n) return tobit(u(x) << (floor(n) & 31)) end,
        rshift = function(x, n) return tobit(u(x) >> (floor(n) & 31)) end,
        arshift = function(x, n) return tobit(tobit(x) // (1 << (floor(n) & 31))) end,
        tohex = function(x, n) n = n or 8 return string.format('%0' .. n .. 'x', u(x)):sub(-n) end,
    }
    package.loaded.bit = bit
end
";

        public LuaState()
        {
            game = Assembly.GetCallingAssembly();
            if (game.GetName().Name != "Assembly-CSharp")
            {
                game = Array.Find(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "Assembly-CSharp");
            }
            lua = new KeraLua.Lua(true);
            L = lua.Handle;
            mainState = this;
            stateMap[L] = this;
            single = stateMap.Count == 1 ? this : null;
            Init();
        }

        public bool IsAlive
        {
            get { return L != IntPtr.Zero; }
        }

        public static LuaState Get(IntPtr ptr)
        {
            if (single != null)
            {
                return single;
            }
            LuaState state;
            if (stateMap.TryGetValue(ptr, out state))
            {
                return state;
            }
            if (ptr == IntPtr.Zero)
            {
                return null;
            }
            LuaNative.lua_rawgeti(ptr, LuaDLL.LUA_REGISTRYINDEX, LuaDLL.LUA_RIDX_MAINTHREAD);
            IntPtr main = LuaNative.lua_tothread(ptr, -1);
            LuaDLL.lua_pop(ptr, 1);
            stateMap.TryGetValue(main, out state);
            return state;
        }

        public static ObjectTranslator GetTranslator(IntPtr ptr)
        {
            LuaState state = Get(ptr);
            return state != null ? state.translator : null;
        }

        private void Init()
        {
            byte[] code = LuaDLL.encoding.GetBytes(Prelude);
            if (LuaDLL.luaL_loadbuffer(L, code, code.Length, "=tolua") != 0)
            {
                throw new LuaException(LuaDLL.lua_tostring(L, -1));
            }
            LuaNative.lua_pushlightuserdata(L, ErrorMarker);
            LuaNative.lua_pushcclosure(L, gcFunction, 0);
            PushThunk(CSIndex);
            PushThunk(CSNewIndex);
            PushThunk(ToLua.op_ToString);
            PushThunk(CSEquals);
            PushThunk(CSCall);
            PushThunk(CSLoad);
            LuaNative.lua_pushlightuserdata(L, MethodMarker);
            PushThunk(LuaReflection.Invoke);
            PushThunk(LuaReflection.Find);
            PushThunk(LuaReflection.InvokeStatic);
            if (LuaDLL.lua_pcall(L, 12, 7, 0) != 0)
            {
                string err = LuaDLL.lua_tostring(L, -1);
                LuaDLL.lua_settop(L, 0);
                throw new LuaException(err);
            }
            moduleRef = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            setRef = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            getRef = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            tracebackRef = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            uboxRef = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            newClassRef = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            wrapRef = LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
            GetClassRef(typeof(object), "object");
            DoString(Compat, "=compat");
        }

        /// <summary>
        /// Here Start only sets the started flag and flushes pending unrefs, whereas ToLua's Start
        /// also loads its base Lua scripts, such as tolua.lua.
        /// </summary>
        public void Start()
        {
            started = true;
            Collect();
        }

        public bool IsStarted
        {
            get { return started; }
        }

        #region native callbacks

        private static int GCCallback(IntPtr L)
        {
            try
            {
                int index;
                if (ToLua.TryGetUdata(L, 1, out index))
                {
                    LuaState state = Get(L);
                    if (state != null)
                    {
                        state.translator.RemoveObject(index);
                    }
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }

        // Fallback member access when no wrap has the key: arrays and lists by 0-based index, Length, Count; else reflection.
        private static int CSIndex(IntPtr L)
        {
            object o = ToLua.ToObject(L, 1);
            LuaTypes kt = LuaDLL.lua_type(L, 2);
            System.Collections.IList list = o as System.Collections.IList;
            if (list != null)
            {
                if (kt == LuaTypes.LUA_TNUMBER)
                {
                    int i = (int)LuaDLL.lua_tonumber(L, 2);
                    if (i < 0 || i >= list.Count)
                    {
                        throw new LuaException(string.Format("index {0} out of range (count {1})", i, list.Count));
                    }
                    ToLua.Push(L, list[i]);
                    return 1;
                }
                string key = LuaDLL.lua_tostring(L, 2);
                if (key == "Length" || key == "Count")
                {
                    LuaDLL.lua_pushinteger(L, list.Count);
                    return 1;
                }
            }
            int n = o != null && kt == LuaTypes.LUA_TSTRING ? LuaReflection.Index(L, o, LuaDLL.lua_tostring(L, 2), LuaDLL.lua_toboolean(L, 3)) : 0;
            if (n > 0)
            {
                return n;
            }
            LuaDLL.lua_pushnil(L);
            return 1;
        }

        private static int CSNewIndex(IntPtr L)
        {
            object o = ToLua.ToObject(L, 1);
            System.Collections.IList list = o as System.Collections.IList;
            if (list != null && LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
            {
                int i = (int)LuaDLL.lua_tonumber(L, 2);
                Type elem = o is Array ? o.GetType().GetElementType() : typeof(object);
                if (!(o is Array) && o.GetType().IsGenericType)
                {
                    elem = o.GetType().GetGenericArguments()[0];
                }
                list[i] = ToLua.CheckObject(L, 3, elem);
                LuaDLL.lua_pushboolean(L, true);
                return 1;
            }
            bool done = o != null && LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TSTRING && LuaReflection.NewIndex(L, o, LuaDLL.lua_tostring(L, 2), 3, LuaDLL.lua_toboolean(L, 4));
            LuaDLL.lua_pushboolean(L, done);
            return 1;
        }

        private static int CSEquals(IntPtr L)
        {
            object a = ToLua.ToObject(L, 1);
            object b = ToLua.ToObject(L, 2);
            LuaDLL.lua_pushboolean(L, a == null ? b == null : a.Equals(b));
            return 1;
        }

        // Calling a C# delegate from Lua.
        private static int CSCall(IntPtr L)
        {
            Delegate d = ToLua.ToObject(L, 1) as Delegate;
            if (d == null)
            {
                throw new LuaException("attempt to call a " + LuaMisc.DescribeValue(L, 1) + " value");
            }
            ParameterInfo[] ps = d.Method.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                args[i] = ToLua.ChangeType(ToLua.ToObject(L, i + 2), ps[i].ParameterType);
            }
            object ret = d.DynamicInvoke(args);
            if (d.Method.ReturnType == typeof(void))
            {
                return 0;
            }
            ToLua.Push(L, ret);
            return 1;
        }

        // The require searcher over the search paths: chunk and file name, or nil and a "no file" message.
        private static int CSLoad(IntPtr L)
        {
            LuaState state = Get(L);
            string name = LuaDLL.lua_tostring(L, 1);
            string path = state != null && name != null ? state.FindFile(name) : null;
            if (path == null)
            {
                LuaDLL.lua_pushnil(L);
                LuaDLL.lua_pushstring(L, "\n\tno file '" + name + "' in the LuaState search paths");
                return 2;
            }
            byte[] code = File.ReadAllBytes(path);
            if (LuaDLL.luaL_loadbuffer(L, code, code.Length, "@" + path) != 0)
            {
                string err = LuaDLL.lua_tostring(L, -1);
                return LuaDLL.luaL_throw(L, "error loading module '" + name + "' from file '" + path + "':\n\t" + err);
            }
            LuaDLL.lua_pushstring(L, path);
            return 2;
        }

        #endregion

        #region registration

        // Pushes the native form of a C# function (no wrapper); the delegate is kept for the life of the state.
        internal void PushThunk(LuaCSFunction fn)
        {
            LuaCSFunction native;
            if (!thunks.TryGetValue(fn, out native))
            {
                native = new LuaCSFunction(new Thunk(fn).Invoke);
                thunks[fn] = native;
            }
            LuaNative.lua_pushcclosure(L, native, 0);
        }

        // Pushes a Lua function that calls the C# function and raises its recorded error, if any.
        public void PushLuaCSFunction(LuaCSFunction fn)
        {
            LuaNative.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, wrapRef);
            PushThunk(fn);
            LuaDLL.lua_pcall(L, 1, 1, 0);
        }

        private int GetClassRef(Type t, string name)
        {
            int cref;
            if (classRefs.TryGetValue(t, out cref))
            {
                return cref;
            }
            cref = NewClassRef(name, t == typeof(object));
            classRefs[t] = cref;
            metaCache.Clear();
            return cref;
        }

        private int NewClassRef(string name, bool isObject)
        {
            LuaNative.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, newClassRef);
            LuaDLL.lua_pushstring(L, name);
            LuaDLL.lua_pushboolean(L, isObject);
            LuaDLL.lua_pcall(L, 2, 1, 0);
            return LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX);
        }

        private void PushCurrentModule()
        {
            if (moduleStack.Count == 0 || moduleStack[moduleStack.Count - 1] < 0)
            {
                LuaDLL.lua_pushglobaltable(L);
            }
            else
            {
                LuaNative.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, moduleStack[moduleStack.Count - 1]);
            }
        }

        private void Publish(string name, int cref)
        {
            PushCurrentModule();
            LuaDLL.lua_pushstring(L, name);
            LuaNative.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, cref);
            LuaDLL.lua_rawset(L, -3);
            LuaDLL.lua_pop(L, 1);
        }

        private void SetField(int tableRef, string key)
        {
            LuaNative.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, tableRef);
            LuaDLL.lua_pushstring(L, key);
            LuaNative.lua_rotate(L, -3, -1);
            LuaDLL.lua_rawset(L, -3);
            LuaDLL.lua_pop(L, 1);
        }

        public void BeginModule(string name)
        {
            if (name == null)
            {
                moduleStack.Add(-1);
                return;
            }
            PushCurrentModule();
            LuaDLL.lua_getfield(L, -1, name);
            if (LuaDLL.lua_type(L, -1) != LuaTypes.LUA_TTABLE)
            {
                LuaDLL.lua_pop(L, 1);
                LuaNative.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, moduleRef);
                LuaDLL.lua_pushvalue(L, -2);
                LuaDLL.lua_pushstring(L, name);
                LuaDLL.lua_pcall(L, 2, 1, 0);
            }
            moduleStack.Add(LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX));
            LuaDLL.lua_pop(L, 1);
        }

        public void EndModule()
        {
            if (moduleStack.Count > 0)
            {
                int r = moduleStack[moduleStack.Count - 1];
                moduleStack.RemoveAt(moduleStack.Count - 1);
                if (r > 0)
                {
                    LuaDLL.luaL_unref(L, LuaDLL.LUA_REGISTRYINDEX, r);
                }
            }
        }

        public int BeginClass(Type t, Type baseType, string name = null)
        {
            if (name == null)
            {
                name = t.Name;
            }
            int cref = GetClassRef(t, name);
            LuaDLL.lua_pushstring(L, name);
            SetField(cref, ".name");
            LuaDLL.lua_pushstring(L, name);
            SetField(cref, "__name");
            ToLua.Push(L, t);
            SetField(cref, ".wrapped");
            if (baseType != null && baseType != t)
            {
                int bref = GetClassRef(baseType, baseType.Name);
                LuaNative.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, bref);
                SetField(cref, ".base");
            }
            Publish(name, cref);
            currentClassRef = cref;
            return cref;
        }

        public void EndClass()
        {
            currentClassRef = -1;
        }

        public int BeginEnum(Type t)
        {
            return BeginClass(t, null, t.Name);
        }

        public void EndEnum()
        {
            EndClass();
        }

        public void BeginStaticLibs(string name)
        {
            int cref = NewClassRef(name, false);
            Publish(name, cref);
            currentClassRef = cref;
        }

        public void EndStaticLibs()
        {
            if (currentClassRef > 0)
            {
                LuaDLL.luaL_unref(L, LuaDLL.LUA_REGISTRYINDEX, currentClassRef);
            }
            currentClassRef = -1;
        }

        private void PushTarget()
        {
            if (currentClassRef > 0)
            {
                LuaNative.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, currentClassRef);
            }
            else
            {
                PushCurrentModule();
            }
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            if (func == null)
            {
                return;
            }
            PushTarget();
            LuaDLL.lua_pushstring(L, name);
            PushLuaCSFunction(func);
            LuaDLL.lua_rawset(L, -3);
            LuaDLL.lua_pop(L, 1);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            PushTarget();
            if (get != null)
            {
                LuaDLL.lua_getfield(L, -1, ".get");
                LuaDLL.lua_pushstring(L, name);
                PushThunk(get);
                LuaDLL.lua_rawset(L, -3);
                LuaDLL.lua_pop(L, 1);
            }
            if (set != null)
            {
                LuaDLL.lua_getfield(L, -1, ".set");
                LuaDLL.lua_pushstring(L, name);
                PushThunk(set);
                LuaDLL.lua_rawset(L, -3);
                LuaDLL.lua_pop(L, 1);
            }
            LuaDLL.lua_pop(L, 1);
        }

        public void RegConstant(string name, double d)
        {
            PushTarget();
            LuaDLL.lua_pushstring(L, name);
            LuaDLL.lua_pushnumber(L, d);
            LuaDLL.lua_rawset(L, -3);
            LuaDLL.lua_pop(L, 1);
        }

        public void RegConstant(string name, bool flag)
        {
            PushTarget();
            LuaDLL.lua_pushstring(L, name);
            LuaDLL.lua_pushboolean(L, flag);
            LuaDLL.lua_rawset(L, -3);
            LuaDLL.lua_pop(L, 1);
        }

        public bool IsRegistered(Type t)
        {
            return classRefs.ContainsKey(t);
        }

        #endregion

        #region objects

        // The class table for a runtime type: its own, or its nearest registered base, or object's.
        private int GetMetaRef(Type t)
        {
            int cref;
            if (!metaCache.TryGetValue(t, out cref))
            {
                Type k = t;
                while (k != null && !classRefs.TryGetValue(k, out cref))
                {
                    k = k.BaseType;
                }
                if (k == null)
                {
                    cref = classRefs[typeof(object)];
                }
                metaCache[t] = cref;
            }
            return cref;
        }

        internal void PushUserObject(IntPtr l, object o)
        {
            int index;
            if (translator.Getudata(o, out index))
            {
                LuaNative.lua_rawgeti(l, LuaDLL.LUA_REGISTRYINDEX, uboxRef);
                LuaNative.lua_rawgeti(l, -1, index);
                if (LuaNative.lua_type(l, -1) == (int)LuaTypes.LUA_TUSERDATA)
                {
                    LuaDLL.lua_remove(l, -2);
                    return;
                }
                LuaDLL.lua_pop(l, 2);
            }
            index = translator.AddObject(o);
            IntPtr p = LuaNative.lua_newuserdatauv(l, new UIntPtr(8), 1);
            Marshal.WriteInt32(p, index);
            Marshal.WriteInt32(p, 4, UDATA_MAGIC);
            LuaNative.lua_rawgeti(l, LuaDLL.LUA_REGISTRYINDEX, GetMetaRef(o.GetType()));
            LuaNative.lua_setmetatable(l, -2);
            LuaNative.lua_rawgeti(l, LuaDLL.LUA_REGISTRYINDEX, uboxRef);
            LuaNative.lua_pushvalue(l, -2);
            LuaNative.lua_rawseti(l, -2, index);
            LuaDLL.lua_pop(l, 1);
        }

        #endregion

        #region running code

        public object[] DoString(string chunk, string chunkName = "LuaState.cs")
        {
            byte[] buffer = LuaDLL.encoding.GetBytes(chunk);
            return LuaLoadBuffer(buffer, chunkName);
        }

        public T DoString<T>(string chunk, string chunkName = "LuaState.cs")
        {
            object[] r = DoString(chunk, chunkName);
            return r != null && r.Length > 0 ? (T)ToLua.ChangeType(r[0], typeof(T)) : default(T);
        }

        public object[] DoFile(string fileName)
        {
            string path = FindFile(fileName);
            if (path == null)
            {
                throw new LuaException(string.Format("cannot open {0}: no such file in the search paths", fileName));
            }
            return LuaLoadBuffer(File.ReadAllBytes(path), "@" + path);
        }

        public T DoFile<T>(string fileName)
        {
            object[] r = DoFile(fileName);
            return r != null && r.Length > 0 ? (T)ToLua.ChangeType(r[0], typeof(T)) : default(T);
        }

        public object[] Require(string fileName)
        {
            string name = fileName.EndsWith(".lua") ? fileName.Substring(0, fileName.Length - 4) : fileName;
            LuaDLL.lua_getglobal(L, "require");
            LuaFunction require = ToLua.ToLuaFunction(L, -1);
            LuaDLL.lua_pop(L, 1);
            if (require == null)
            {
                throw new LuaException("require is missing");
            }
            try
            {
                return require.Call(new object[] { name.Replace('/', '.') });
            }
            finally
            {
                require.Dispose();
            }
        }

        public T Require<T>(string fileName)
        {
            object[] r = Require(fileName);
            return r != null && r.Length > 0 ? (T)ToLua.ChangeType(r[0], typeof(T)) : default(T);
        }

        // Loads and runs a chunk; its results come back as C# values.
        public object[] LuaLoadBuffer(byte[] buffer, string chunkName)
        {
            int oldTop = LuaDLL.lua_gettop(L);
            PushTraceback();
            if (LuaDLL.luaL_loadbuffer(L, buffer, buffer.Length, chunkName) != 0)
            {
                string err = LuaDLL.lua_tostring(L, -1);
                LuaDLL.lua_settop(L, oldTop);
                throw new LuaException(err);
            }
            if (LuaDLL.lua_pcall(L, 0, LuaDLL.LUA_MULTRET, oldTop + 1) != 0)
            {
                string err = ErrorText(L, -1);
                LuaDLL.lua_settop(L, oldTop);
                throw new LuaException(err);
            }
            object[] results = ToLua.ToObjects(L, oldTop + 2, LuaDLL.lua_gettop(L));
            LuaDLL.lua_settop(L, oldTop);
            return results;
        }

        internal static string ErrorText(IntPtr l, int idx)
        {
            string err = LuaDLL.lua_tostring(l, idx);
            if (err == null)
            {
                object o = ToLua.ToObject(l, idx);
                err = o != null ? o.ToString() : "error object is nil";
            }
            return err;
        }

        internal void PushTraceback()
        {
            LuaNative.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, tracebackRef);
        }

        // Calls the function at the stack top - nArgs - 1 with nArgs arguments under pcall; an error becomes a LuaException.
        internal void PCall(int nArgs, int errFunc)
        {
            if (LuaDLL.lua_pcall(L, nArgs, LuaDLL.LUA_MULTRET, errFunc) != 0)
            {
                string err = ErrorText(L, -1);
                LuaDLL.lua_pop(L, 1);
                throw new LuaException(err);
            }
        }

        // t[k] with metamethods, under pcall: t at tIndex, key on the top; leaves the value on the top.
        internal void SafeGetTable(int tIndex)
        {
            tIndex = LuaDLL.lua_absindex(L, tIndex);
            if (LuaNative.lua_type(L, tIndex) == (int)LuaTypes.LUA_TTABLE)
            {
                LuaNative.lua_pushvalue(L, -1);
                LuaNative.lua_rawget(L, tIndex);
                if (LuaNative.lua_type(L, -1) != (int)LuaTypes.LUA_TNIL || LuaNative.lua_getmetatable(L, tIndex) == 0)
                {
                    LuaDLL.lua_remove(L, -2);
                    return;
                }
                LuaDLL.lua_pop(L, 2);
            }
            int top = LuaDLL.lua_gettop(L);
            LuaNative.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, getRef);
            LuaNative.lua_pushvalue(L, tIndex);
            LuaNative.lua_pushvalue(L, top);
            if (LuaDLL.lua_pcall(L, 2, 1, 0) != 0)
            {
                string err = ErrorText(L, -1);
                LuaDLL.lua_settop(L, top - 1);
                throw new LuaException(err);
            }
            LuaDLL.lua_remove(L, top);
        }

        // t[k] = v with metamethods, under pcall: t at tIndex, key and value on the top (both popped).
        internal void SafeSetTable(int tIndex)
        {
            tIndex = LuaDLL.lua_absindex(L, tIndex);
            LuaTypes kt = LuaDLL.lua_type(L, -2);
            if (kt == LuaTypes.LUA_TNIL || (kt == LuaTypes.LUA_TNUMBER && double.IsNaN(LuaDLL.lua_tonumber(L, -2))))
            {
                LuaDLL.lua_pop(L, 2);
                throw new LuaException("table index is nil or NaN");
            }
            if (LuaNative.lua_type(L, tIndex) == (int)LuaTypes.LUA_TTABLE)
            {
                if (LuaNative.lua_getmetatable(L, tIndex) == 0)
                {
                    LuaNative.lua_rawset(L, tIndex);
                    return;
                }
                LuaDLL.lua_pop(L, 1);
            }
            int top = LuaDLL.lua_gettop(L);
            LuaNative.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, setRef);
            LuaNative.lua_pushvalue(L, tIndex);
            LuaNative.lua_pushvalue(L, top - 1);
            LuaNative.lua_pushvalue(L, top);
            int status = LuaDLL.lua_pcall(L, 3, 0, 0);
            string err = status != 0 ? ErrorText(L, -1) : null;
            LuaDLL.lua_settop(L, top - 2);
            if (err != null)
            {
                throw new LuaException(err);
            }
        }

        // A global by (dotted) name: the value is left on the stack; false (and nothing pushed) if a table on the way is missing.
        private bool PushPath(string fullPath)
        {
            string[] parts = fullPath.Split('.');
            LuaDLL.lua_pushglobaltable(L);
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0 && LuaDLL.lua_type(L, -1) != LuaTypes.LUA_TTABLE && LuaDLL.lua_type(L, -1) != LuaTypes.LUA_TUSERDATA)
                {
                    LuaDLL.lua_pop(L, 1);
                    return false;
                }
                LuaDLL.lua_pushstring(L, parts[i]);
                try
                {
                    SafeGetTable(-2);
                }
                catch (LuaException)
                {
                    LuaDLL.lua_pop(L, 1);
                    throw;
                }
                LuaDLL.lua_remove(L, -2);
            }
            return true;
        }

        public object this[string fullPath]
        {
            get
            {
                int top = LuaDLL.lua_gettop(L);
                try
                {
                    if (!PushPath(fullPath))
                    {
                        return null;
                    }
                    return ToLua.ToVarObject(L, -1);
                }
                finally
                {
                    LuaDLL.lua_settop(L, top);
                }
            }
            set
            {
                int top = LuaDLL.lua_gettop(L);
                try
                {
                    int dot = fullPath.LastIndexOf('.');
                    if (dot < 0)
                    {
                        LuaDLL.lua_pushglobaltable(L);
                    }
                    else if (!PushPath(fullPath.Substring(0, dot)) || LuaDLL.lua_type(L, -1) != LuaTypes.LUA_TTABLE)
                    {
                        throw new LuaException("no table to set " + fullPath + " in");
                    }
                    LuaDLL.lua_pushstring(L, fullPath.Substring(dot + 1));
                    ToLua.Push(L, value);
                    SafeSetTable(-3);
                }
                finally
                {
                    LuaDLL.lua_settop(L, top);
                }
            }
        }

        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            object o = this[name];
            LuaFunction func = o as LuaFunction;
            if (func == null)
            {
                if (o is LuaBaseRef)
                {
                    ((LuaBaseRef)o).Dispose();
                }
                if (beLogMiss)
                {
                    Debugger.LogWarning("Lua function " + name + " does not exist");
                }
            }
            return func;
        }

        public LuaTable GetTable(string name, bool beLogMiss = true)
        {
            object o = this[name];
            LuaTable table = o as LuaTable;
            if (table == null)
            {
                if (o is LuaBaseRef)
                {
                    ((LuaBaseRef)o).Dispose();
                }
                if (beLogMiss)
                {
                    Debugger.LogWarning("Lua table " + name + " does not exist");
                }
            }
            return table;
        }

        public object[] Call(string name, params object[] args)
        {
            LuaFunction func = GetFunction(name, false);
            if (func == null)
            {
                throw new LuaException("Lua function " + name + " does not exist");
            }
            try
            {
                return func.Call(args);
            }
            finally
            {
                func.Dispose();
            }
        }

        public LuaTable NewTable(int narr = 0, int nrec = 0)
        {
            LuaDLL.lua_createtable(L, narr, nrec);
            LuaTable t = ToLua.ToLuaTable(L, -1);
            LuaDLL.lua_pop(L, 1);
            return t;
        }

        public void Push(object o)
        {
            ToLua.Push(L, o);
        }

        #endregion

        #region search paths

        public void AddSearchPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            path = Path.GetFullPath(path);
            if (!searchPaths.Contains(path))
            {
                searchPaths.Add(path);
            }
        }

        public void RemoveSeachPath(string path)
        {
            searchPaths.Remove(Path.GetFullPath(path));
        }

        public string[] GetSearchPaths()
        {
            return searchPaths.ToArray();
        }

        // A Lua file by name ("a.b", "a/b" or "a/b.lua"), relative to a search path, or an existing path as given.
        public string FindFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            string name = fileName.EndsWith(".lua") ? fileName.Substring(0, fileName.Length - 4) : fileName;
            if (name.IndexOf('/') < 0 && name.IndexOf('\\') < 0)
            {
                name = name.Replace('.', '/');
            }
            name += ".lua";
            if (Path.IsPathRooted(fileName) && File.Exists(fileName))
            {
                return fileName;
            }
            foreach (string dir in searchPaths)
            {
                string full = Path.Combine(dir, name);
                if (File.Exists(full))
                {
                    return full;
                }
            }
            return File.Exists(fileName) ? fileName : null;
        }

        #endregion

        #region garbage and references

        public int GarbageCollect(LuaGCOptions what, int data)
        {
            return lua.GarbageCollector((KeraLua.LuaGC)(int)what, data);
        }

        public int LuaGC(LuaGCOptions what, int data = 0)
        {
            return GarbageCollect(what, data);
        }

        public void CheckTop()
        {
            int top = LuaDLL.lua_gettop(L);
            if (top != 0)
            {
                Debugger.LogWarning(string.Format("Lua stack top is {0}", top));
                LuaDLL.lua_settop(L, 0);
            }
        }

        // Frees what finalized LuaFunction/LuaTable objects held and the refs given to DelayDispose.
        public void Collect()
        {
            CollectRefs();
            if (delayDispose.Count > 0)
            {
                LuaBaseRef[] list = delayDispose.ToArray();
                delayDispose.Clear();
                foreach (LuaBaseRef lr in list)
                {
                    lr.Dispose();
                }
            }
        }

        internal void CollectRefs()
        {
            int r;
            while (pendingUnrefs.TryDequeue(out r))
            {
                if (L != IntPtr.Zero)
                {
                    LuaDLL.luaL_unref(L, LuaDLL.LUA_REGISTRYINDEX, r);
                }
            }
        }

        internal void EnqueueUnref(int reference)
        {
            pendingUnrefs.Enqueue(reference);
        }

        internal void Unref(int reference)
        {
            if (L != IntPtr.Zero && reference > 0)
            {
                LuaDLL.luaL_unref(L, LuaDLL.LUA_REGISTRYINDEX, reference);
            }
        }

        public void DelayDispose(LuaBaseRef br)
        {
            if (br != null)
            {
                delayDispose.Add(br);
            }
        }

        private static long DelegateKey(LuaFunction func, LuaTable self)
        {
            long a = func.GetLuaPointer().ToInt64();
            long b = self != null ? self.GetLuaPointer().ToInt64() : 0;
            return a * 31 + b;
        }

        public LuaDelegate GetLuaDelegate(LuaFunction func)
        {
            return GetLuaDelegate(func, null);
        }

        public LuaDelegate GetLuaDelegate(LuaFunction func, LuaTable self)
        {
            if (func == null)
            {
                return null;
            }
            WeakReference wr;
            if (delegateMap.TryGetValue(DelegateKey(func, self), out wr))
            {
                LuaDelegate ld = wr.Target as LuaDelegate;
                if (ld != null && ld.func != null && ld.func.IsAlive && ld.func.Equals(func) && (self == null ? ld.self == null : self.Equals(ld.self)))
                {
                    return ld;
                }
            }
            return null;
        }

        public void AddLuaDelegate(LuaDelegate target, LuaFunction func)
        {
            AddLuaDelegate(target, func, null);
        }

        public void AddLuaDelegate(LuaDelegate target, LuaFunction func, LuaTable self)
        {
            if (target == null || func == null)
            {
                return;
            }
            if (delegateMap.Count > 256)
            {
                List<long> dead = new List<long>();
                foreach (KeyValuePair<long, WeakReference> kv in delegateMap)
                {
                    if (!kv.Value.IsAlive)
                    {
                        dead.Add(kv.Key);
                    }
                }
                foreach (long k in dead)
                {
                    delegateMap.Remove(k);
                }
            }
            delegateMap[DelegateKey(func, self)] = new WeakReference(target);
        }

        public void Dispose()
        {
            if (L == IntPtr.Zero)
            {
                return;
            }
            IntPtr l = L;
            lua.Close();
            stateMap.Remove(l);
            L = IntPtr.Zero;
            single = null;
            if (stateMap.Count == 1)
            {
                foreach (LuaState s in stateMap.Values)
                {
                    single = s;
                }
            }
            delegateMap.Clear();
            delayDispose.Clear();
        }

        #endregion
    }
}
