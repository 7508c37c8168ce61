// Stand-in for ToLua's references to Lua values held by C#: LuaBaseRef, LuaFunction (calls through pcall, a Lua
// error becomes a LuaException), LuaTable, LuaDictTable and LuaDelegate (the base of DelegateFactory's delegate events).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace LuaInterface
{
    public abstract class LuaBaseRef : IDisposable
    {
        public string name = null;
        protected int reference = -1;
        protected LuaState luaState;
        protected int count = 0;
        protected volatile bool beDisposed;
        private IntPtr pointer;

        internal void Bind(LuaState state, int r, IntPtr ptr)
        {
            luaState = state;
            reference = r;
            pointer = ptr;
            count = 1;
        }

        ~LuaBaseRef()
        {
            if (!beDisposed && luaState != null && reference > 0)
            {
                luaState.EnqueueUnref(reference);
            }
        }

        public virtual void Dispose()
        {
            --count;
            if (count > 0)
            {
                return;
            }
            if (beDisposed)
            {
                return;
            }
            beDisposed = true;
            if (luaState != null)
            {
                luaState.Unref(reference);
            }
            reference = -1;
            GC.SuppressFinalize(this);
        }

        public void AddRef()
        {
            ++count;
        }

        public LuaState GetLuaState()
        {
            return luaState;
        }

        public int GetReference()
        {
            return reference;
        }

        public IntPtr GetLuaPointer()
        {
            return pointer;
        }

        public bool IsAlive
        {
            get { return !beDisposed && luaState != null && luaState.IsAlive && reference > 0; }
        }

        public void Push()
        {
            PushOn(luaState.L);
        }

        internal void PushOn(IntPtr L)
        {
            LuaDLL.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, reference);
        }

        public override bool Equals(object o)
        {
            LuaBaseRef other = o as LuaBaseRef;
            if (ReferenceEquals(other, null))
            {
                return !IsAlive && o == null;
            }
            return ReferenceEquals(this, other) || (IsAlive && other.IsAlive && luaState == other.luaState && pointer == other.pointer);
        }

        public override int GetHashCode()
        {
            return pointer.GetHashCode();
        }

        public static bool operator ==(LuaBaseRef a, LuaBaseRef b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null))
            {
                return !b.IsAlive;
            }
            if (ReferenceEquals(b, null))
            {
                return !a.IsAlive;
            }
            return a.Equals(b);
        }

        public static bool operator !=(LuaBaseRef a, LuaBaseRef b)
        {
            return !(a == b);
        }
    }

    public class LuaFunction : LuaBaseRef
    {
        private struct FuncData
        {
            public int oldTop;
            public int stackPos;
            public int argCount;
        }

        private FuncData cur = new FuncData { oldTop = -1 };
        private readonly Stack<FuncData> stack = new Stack<FuncData>();
        private IntPtr L;

        internal LuaFunction()
        {
        }

        public virtual void BeginPCall()
        {
            if (!IsAlive)
            {
                throw new LuaException("attempt to call a disposed Lua function");
            }
            L = luaState.L;
            luaState.CollectRefs();
            stack.Push(cur);
            cur.oldTop = LuaDLL.lua_gettop(L);
            cur.argCount = 0;
            cur.stackPos = -1;
            luaState.PushTraceback();
            LuaDLL.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, reference);
        }

        public virtual void PCall()
        {
            cur.stackPos = cur.oldTop + 2;
            try
            {
                luaState.PCall(cur.argCount, cur.oldTop + 1);
            }
            catch (Exception)
            {
                EndPCall();
                throw;
            }
        }

        public virtual void EndPCall()
        {
            if (cur.oldTop != -1 && L != IntPtr.Zero && luaState.IsAlive)
            {
                LuaDLL.lua_settop(L, cur.oldTop);
            }
            cur = stack.Count > 0 ? stack.Pop() : new FuncData { oldTop = -1 };
        }

        // Calls the function with the given arguments and gives back all its results.
        public object[] Call(params object[] args)
        {
            BeginPCall();
            PushArgs(args);
            PCall();
            object[] results = ToLua.ToObjects(L, cur.oldTop + 2, LuaDLL.lua_gettop(L));
            EndPCall();
            return results;
        }

        public void Call<T1>(T1 arg1)
        {
            BeginPCall();
            PushGeneric(arg1);
            PCall();
            EndPCall();
        }

        public void Call<T1, T2>(T1 arg1, T2 arg2)
        {
            BeginPCall();
            PushGeneric(arg1);
            PushGeneric(arg2);
            PCall();
            EndPCall();
        }

        public void Call<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3)
        {
            BeginPCall();
            PushGeneric(arg1);
            PushGeneric(arg2);
            PushGeneric(arg3);
            PCall();
            EndPCall();
        }

        public void Call<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            BeginPCall();
            PushGeneric(arg1);
            PushGeneric(arg2);
            PushGeneric(arg3);
            PushGeneric(arg4);
            PCall();
            EndPCall();
        }

        public void Call<T1, T2, T3, T4, T5>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            BeginPCall();
            PushGeneric(arg1);
            PushGeneric(arg2);
            PushGeneric(arg3);
            PushGeneric(arg4);
            PushGeneric(arg5);
            PCall();
            EndPCall();
        }

        public void Call<T1, T2, T3, T4, T5, T6>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6)
        {
            BeginPCall();
            PushGeneric(arg1);
            PushGeneric(arg2);
            PushGeneric(arg3);
            PushGeneric(arg4);
            PushGeneric(arg5);
            PushGeneric(arg6);
            PCall();
            EndPCall();
        }

        public R Invoke<R>()
        {
            BeginPCall();
            PCall();
            R ret = CheckValue<R>();
            EndPCall();
            return ret;
        }

        public R Invoke<T1, R>(T1 arg1)
        {
            BeginPCall();
            PushGeneric(arg1);
            PCall();
            R ret = CheckValue<R>();
            EndPCall();
            return ret;
        }

        public R Invoke<T1, T2, R>(T1 arg1, T2 arg2)
        {
            BeginPCall();
            PushGeneric(arg1);
            PushGeneric(arg2);
            PCall();
            R ret = CheckValue<R>();
            EndPCall();
            return ret;
        }

        public R Invoke<T1, T2, T3, R>(T1 arg1, T2 arg2, T3 arg3)
        {
            BeginPCall();
            PushGeneric(arg1);
            PushGeneric(arg2);
            PushGeneric(arg3);
            PCall();
            R ret = CheckValue<R>();
            EndPCall();
            return ret;
        }

        public R Invoke<T1, T2, T3, T4, R>(T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            BeginPCall();
            PushGeneric(arg1);
            PushGeneric(arg2);
            PushGeneric(arg3);
            PushGeneric(arg4);
            PCall();
            R ret = CheckValue<R>();
            EndPCall();
            return ret;
        }

        public object[] LazyCall(params object[] args)
        {
            return Call(args);
        }

        #region arguments

        public void Push(bool b) { LuaDLL.lua_pushboolean(L, b); ++cur.argCount; }
        public void Push(int n) { LuaDLL.lua_pushinteger(L, n); ++cur.argCount; }
        public void Push(uint n) { LuaDLL.lua_pushinteger(L, n); ++cur.argCount; }
        public void Push(long n) { LuaDLL.lua_pushinteger(L, n); ++cur.argCount; }
        public void Push(ulong n) { LuaDLL.tolua_pushuint64(L, n); ++cur.argCount; }
        public void Push(float n) { LuaDLL.lua_pushnumber(L, n); ++cur.argCount; }
        public void Push(double n) { LuaDLL.lua_pushnumber(L, n); ++cur.argCount; }
        public void Push(string s) { LuaDLL.lua_pushstring(L, s); ++cur.argCount; }
        public void Push(IntPtr p) { LuaDLL.lua_pushlightuserdata(L, p); ++cur.argCount; }
        public void Push(Enum e) { ToLua.Push(L, e); ++cur.argCount; }
        public void Push(Vector2 v) { ToLua.Push(L, v); ++cur.argCount; }
        public void Push(Vector3 v) { ToLua.Push(L, v); ++cur.argCount; }
        public void Push(Vector4 v) { ToLua.Push(L, v); ++cur.argCount; }
        public void Push(Quaternion q) { ToLua.Push(L, q); ++cur.argCount; }
        public void Push(Color c) { ToLua.Push(L, c); ++cur.argCount; }
        public void Push(LuaBaseRef lbr) { ToLua.Push(L, lbr); ++cur.argCount; }
        public void Push(UnityEngine.Object o) { ToLua.Push(L, o); ++cur.argCount; }
        public void Push(Type t) { ToLua.Push(L, t); ++cur.argCount; }
        public void Push(Delegate d) { ToLua.Push(L, d); ++cur.argCount; }
        public void Push(Array a) { ToLua.Push(L, a); ++cur.argCount; }
        public void Push(LuaCSFunction f) { ToLua.Push(L, f); ++cur.argCount; }
        public void Push(object o) { ToLua.Push(L, o); ++cur.argCount; }
        public void PushObject(object o) { ToLua.PushObject(L, o); ++cur.argCount; }
        public void PushSealed<T>(T o) { ToLua.PushSealed(L, o); ++cur.argCount; }
        public void PushValue<T>(T v) where T : struct { ToLua.PushValue(L, v); ++cur.argCount; }
        public void PushGeneric<T>(T o) { ToLua.PushGeneric(L, o); ++cur.argCount; }
        public void PushByteBuffer(byte[] buffer, int len = -1) { LuaDLL.lua_pushlstring(L, buffer, len < 0 ? (buffer == null ? 0 : buffer.Length) : len); ++cur.argCount; }

        public void PushArgs(object[] args)
        {
            if (args == null)
            {
                return;
            }
            for (int i = 0; i < args.Length; i++)
            {
                Push(args[i]);
            }
        }

        #endregion

        #region results

        private int NextResult()
        {
            return cur.stackPos++;
        }

        public double CheckNumber()
        {
            try { return LuaDLL.luaL_checknumber(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public int CheckInteger()
        {
            try { return LuaDLL.luaL_checkinteger(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public bool CheckBoolean()
        {
            try { return LuaDLL.luaL_checkboolean(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public string CheckString()
        {
            try { return ToLua.CheckString(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public long CheckLong()
        {
            try { return LuaDLL.tolua_checkint64(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public ulong CheckULong()
        {
            try { return LuaDLL.tolua_checkuint64(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public Vector2 CheckVector2()
        {
            try { return ToLua.CheckVector2(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public Vector3 CheckVector3()
        {
            try { return ToLua.CheckVector3(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public Vector4 CheckVector4()
        {
            try { return ToLua.CheckVector4(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public Quaternion CheckQuaternion()
        {
            try { return ToLua.CheckQuaternion(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public Color CheckColor()
        {
            try { return ToLua.CheckColor(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public object CheckObject(Type t)
        {
            try { return ToLua.CheckObject(L, NextResult(), t); }
            catch (Exception) { EndPCall(); throw; }
        }

        public LuaFunction CheckLuaFunction()
        {
            try { return ToLua.CheckLuaFunction(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public LuaTable CheckLuaTable()
        {
            try { return ToLua.CheckLuaTable(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public byte[] CheckByteBuffer()
        {
            try { return ToLua.CheckByteBuffer(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        public T CheckValue<T>()
        {
            try { return ToLua.CheckObject<T>(L, NextResult()); }
            catch (Exception) { EndPCall(); throw; }
        }

        #endregion

        public override string ToString()
        {
            return "function: " + GetLuaPointer().ToString("x");
        }
    }

    public class LuaTable : LuaBaseRef
    {
        internal LuaTable()
        {
        }

        private int PushSelf()
        {
            if (!IsAlive)
            {
                throw new LuaException("attempt to use a disposed Lua table");
            }
            IntPtr L = luaState.L;
            int top = LuaDLL.lua_gettop(L);
            PushOn(L);
            return top;
        }

        private object GetValue(IntPtr L, int top)
        {
            try
            {
                luaState.SafeGetTable(top + 1);
                return ToLua.ToObject(L, -1);
            }
            finally
            {
                LuaDLL.lua_settop(L, top);
            }
        }

        private void SetValue(IntPtr L, int top, object value)
        {
            try
            {
                ToLua.Push(L, value);
                luaState.SafeSetTable(top + 1);
            }
            finally
            {
                LuaDLL.lua_settop(L, top);
            }
        }

        public object this[string key]
        {
            get
            {
                int top = PushSelf();
                LuaDLL.lua_pushstring(luaState.L, key);
                return GetValue(luaState.L, top);
            }
            set
            {
                int top = PushSelf();
                LuaDLL.lua_pushstring(luaState.L, key);
                SetValue(luaState.L, top, value);
            }
        }

        public object this[int key]
        {
            get
            {
                int top = PushSelf();
                LuaDLL.lua_pushinteger(luaState.L, key);
                return GetValue(luaState.L, top);
            }
            set
            {
                int top = PushSelf();
                LuaDLL.lua_pushinteger(luaState.L, key);
                SetValue(luaState.L, top, value);
            }
        }

        public object RawGet(object key)
        {
            int top = PushSelf();
            IntPtr L = luaState.L;
            ToLua.Push(L, key);
            LuaDLL.lua_rawget(L, top + 1);
            object o = ToLua.ToObject(L, -1);
            LuaDLL.lua_settop(L, top);
            return o;
        }

        public void RawSet(object key, object value)
        {
            if (key == null || (key is double && double.IsNaN((double)key)) || (key is float && float.IsNaN((float)key)))
            {
                throw new LuaException("table index is nil or NaN");
            }
            int top = PushSelf();
            IntPtr L = luaState.L;
            ToLua.Push(L, key);
            if (LuaDLL.lua_isnil(L, -1))
            {
                LuaDLL.lua_settop(L, top);
                throw new LuaException("table index is nil");
            }
            ToLua.Push(L, value);
            LuaDLL.lua_rawset(L, top + 1);
            LuaDLL.lua_settop(L, top);
        }

        public int Length
        {
            get
            {
                int top = PushSelf();
                int n = LuaDLL.lua_objlen(luaState.L, -1);
                LuaDLL.lua_settop(luaState.L, top);
                return n;
            }
        }

        public LuaFunction GetLuaFunction(string key)
        {
            object o = this[key];
            LuaFunction f = o as LuaFunction;
            if (ReferenceEquals(f, null) && o is LuaBaseRef)
            {
                ((LuaBaseRef)o).Dispose();
            }
            return f;
        }

        public LuaTable GetMetaTable()
        {
            int top = PushSelf();
            IntPtr L = luaState.L;
            LuaTable mt = LuaDLL.lua_getmetatable(L, -1) ? ToLua.ToLuaTable(L, -1) : null;
            LuaDLL.lua_settop(L, top);
            return mt;
        }

        public object[] ToArray()
        {
            int top = PushSelf();
            IntPtr L = luaState.L;
            int n = LuaDLL.lua_objlen(L, -1);
            object[] r = new object[n];
            for (int i = 0; i < n; i++)
            {
                LuaDLL.lua_rawgeti(L, top + 1, i + 1);
                r[i] = ToLua.ToObject(L, -1);
                LuaDLL.lua_pop(L, 1);
            }
            LuaDLL.lua_settop(L, top);
            return r;
        }

        public LuaDictTable ToDictTable()
        {
            int top = PushSelf();
            IntPtr L = luaState.L;
            List<DictionaryEntry> list = new List<DictionaryEntry>();
            LuaDLL.lua_pushnil(L);
            while (LuaDLL.lua_next(L, top + 1) != 0)
            {
                object k = ToLua.ToObject(L, -2);
                object v = ToLua.ToObject(L, -1);
                list.Add(new DictionaryEntry(k, v));
                LuaDLL.lua_pop(L, 1);
            }
            LuaDLL.lua_settop(L, top);
            return new LuaDictTable(list);
        }

        public object[] Call(string name, params object[] args)
        {
            LuaFunction f = GetLuaFunction(name);
            if (ReferenceEquals(f, null))
            {
                throw new LuaException("Lua function " + name + " does not exist");
            }
            try
            {
                return f.Call(args);
            }
            finally
            {
                f.Dispose();
            }
        }

        public override string ToString()
        {
            return "table: " + GetLuaPointer().ToString("x");
        }
    }

    // The key/value pairs of a Lua table, read at once.
    public class LuaDictTable : IEnumerable<DictionaryEntry>, IDisposable
    {
        private readonly List<DictionaryEntry> entries;

        public LuaDictTable(List<DictionaryEntry> entries)
        {
            this.entries = entries;
        }

        public int Count
        {
            get { return entries.Count; }
        }

        /// <summary>
        /// This is a linear scan of the pairs copied when the table was read, so later writes to
        /// the Lua table are not seen here, unlike ToLua's LuaDictTable, which reads the table it
        /// wraps. A missing key gives null.
        /// </summary>
        public object this[object key]
        {
            get
            {
                foreach (DictionaryEntry e in entries)
                {
                    if (Equals(e.Key, key))
                    {
                        return e.Value;
                    }
                }
                return null;
            }
        }

        public IEnumerator<DictionaryEntry> GetEnumerator()
        {
            return entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return entries.GetEnumerator();
        }

        /// <summary>
        /// This is empty here because no Lua reference is held, only copied entries. ToLua's
        /// LuaDictTable disposes the LuaTable it wraps.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class LuaDelegate
    {
        public LuaFunction func = null;
        public LuaTable self = null;
        public MethodInfo method = null;

        public LuaDelegate(LuaFunction func)
        {
            this.func = func;
        }

        public LuaDelegate(LuaFunction func, LuaTable self)
        {
            this.func = func;
            this.self = self;
        }

        public virtual void Dispose()
        {
            method = null;
            if (!ReferenceEquals(func, null))
            {
                func.Dispose();
                func = null;
            }
            if (!ReferenceEquals(self, null))
            {
                self.Dispose();
                self = null;
            }
        }

        public override bool Equals(object o)
        {
            LuaDelegate other = o as LuaDelegate;
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return Equals(func, other.func) && (ReferenceEquals(self, null) ? ReferenceEquals(other.self, null) : self.Equals(other.self));
        }

        public override int GetHashCode()
        {
            return (ReferenceEquals(func, null) ? 0 : func.GetHashCode()) ^ (ReferenceEquals(self, null) ? 0 : self.GetHashCode());
        }

        public static bool operator ==(LuaDelegate a, LuaDelegate b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            return a.Equals(b);
        }

        public static bool operator !=(LuaDelegate a, LuaDelegate b)
        {
            return !(a == b);
        }
    }
}
