// The program's own Lua manager: owns the LuaState, runs the Lua files, calls Lua's per-frame functions, and keeps the
// uLua-style static helpers (Push, GetNumber, GetString, ...) that older wraps such as ProtocalWrap call.
using System;
using System.IO;
using System.Text;
using LuaInterface;
using UnityEngine;

// A Lua string taken as raw bytes.
public class LuaStringBuffer
{
    public byte[] buffer;

    public LuaStringBuffer(byte[] buf)
    {
        buffer = buf;
    }
}

public class LuaScriptMgr : Singleton<LuaScriptMgr>
{
    // The folder of the Lua files when it is given by luapath.txt or --luapath; empty: the data folder's lua/.
    public static string m_lua_script_path = string.Empty;

    // Number of C# <-> Lua exchanges since the last reset (StatHelper reads and resets it).
    public static int getLuaObjectCount = 0;

    public LuaState lua;

    private LuaFunction m_update_func;
    private LuaFunction m_late_update_func;
    private LuaFunction m_fixed_update_func;

    private static TranslatorInfo s_translator_info;

    public LuaScriptMgr()
    {
        lua = new LuaState();
    }

    public static TranslatorInfo _translator
    {
        get
        {
            if (s_translator_info == null)
            {
                s_translator_info = new TranslatorInfo();
            }
            return s_translator_info;
        }
    }

    // A view of the object table that the Lua side holds C# objects in.
    public class TranslatorInfo
    {
        public LuaObjectPool objects
        {
            get { return ObjectTranslator.Get(Instance.lua.L).objects; }
        }

        public int GetObjCnt()
        {
            LuaObjectPool pool = objects;
            int count = 0;
            for (int i = 0; i < pool.Count; ++i)
            {
                if (pool[i] != null)
                {
                    ++count;
                }
            }
            return count;
        }

        public int GetNullObjCnt()
        {
            return objects.Count - GetObjCnt();
        }
    }

    #region running Lua

    public void DoString(string chunk)
    {
        DoString(chunk, "LuaScriptMgr.DoString");
    }

    public void DoString(string chunk, string chunkName)
    {
        ++getLuaObjectCount;
        lua.DoString(chunk, chunkName);
    }

    // Runs a Lua file found by LuaLoader (name relative to the Lua folder, ".lua" optional).
    public void DoFile(string fileName)
    {
        string path = Singleton<LuaLoader>.Instance.FindFile(fileName);
        if (path == null)
        {
            throw new LuaException(string.Format("cannot open {0}: no such Lua file", fileName));
        }
        DoString(File.ReadAllText(path, Encoding.UTF8), "@" + LuaLoader.ToModuleFile(fileName));
    }

    // Runs a module again: drops it from package.loaded, then requires it.
    public void ReloadFile(string moduleName)
    {
        string name = moduleName.EndsWith(".lua") ? moduleName.Substring(0, moduleName.Length - 4) : moduleName;
        name = name.Replace('/', '.').Replace("'", "\\'");
        DoString(string.Format("package.loaded['{0}'] = nil\nrequire('{0}')", name), "LuaScriptMgr.ReloadFile");
    }

    public LuaFunction GetLuaFunction(string name)
    {
        return GetValue(name) as LuaFunction;
    }

    public bool IsFuncExists(string name)
    {
        LuaFunction func = GetLuaFunction(name);
        if (func == null)
        {
            return false;
        }
        func.Dispose();
        return true;
    }

    public object[] CallLuaFunction(string name, params object[] args)
    {
        LuaFunction func = GetLuaFunction(name);
        if (func == null)
        {
            return null;
        }
        try
        {
            return func.Call(args ?? new object[0]);
        }
        finally
        {
            func.Dispose();
        }
    }

    // A table by its global name; dotted names ("PlatformTable.common") go down the nested tables. Null if missing.
    public LuaTable GetLuaTable(string name)
    {
        return GetValue(name) as LuaTable;
    }

    // The value of a (dotted) global, or null.
    private object GetValue(string name)
    {
        ++getLuaObjectCount;
        LuaTable parent;
        string key;
        if (!FindParent(name, out parent, out key))
        {
            return null;
        }
        object value = parent == null ? lua[key] : parent[key];
        if (parent != null)
        {
            parent.Dispose();
        }
        return value;
    }

    // Sets a (dotted) global to nil.
    public void ClearTable(string name)
    {
        LuaTable parent;
        string key;
        if (!FindParent(name, out parent, out key))
        {
            return;
        }
        if (parent == null)
        {
            lua[key] = null;
        }
        else
        {
            parent[key] = null;
            parent.Dispose();
        }
    }

    public void PushGlobalIndexToLua(string name, bool value)
    {
        lua[name] = value;
    }

    // parent == null means the global table. False if a table on the way is missing.
    private bool FindParent(string fullName, out LuaTable parent, out string key)
    {
        parent = null;
        string[] parts = fullName.Split('.');
        key = parts[parts.Length - 1];
        for (int i = 0; i < parts.Length - 1; ++i)
        {
            object next = parent == null ? lua[parts[i]] : parent[parts[i]];
            if (parent != null)
            {
                parent.Dispose();
            }
            parent = next as LuaTable;
            if (parent == null)
            {
                return false;
            }
        }
        return true;
    }

    #endregion

    #region per-frame calls

    public void SetLuaUpdateFun(string name)
    {
        SetFunc(ref m_update_func, name);
        // a Lua FixedUpdate, if the scripts define one, runs from FixedUpdate
        SetFunc(ref m_fixed_update_func, "FixedUpdate");
    }

    public void SetLuaLateUpdateFun(string name)
    {
        SetFunc(ref m_late_update_func, name);
    }

    private void SetFunc(ref LuaFunction slot, string name)
    {
        if (slot != null)
        {
            slot.Dispose();
        }
        slot = GetLuaFunction(name);
    }

    public void Update(float deltaTime)
    {
        CallFrameFunc(m_update_func, deltaTime);
    }

    public void LateUpdate(float deltaTime)
    {
        CallFrameFunc(m_late_update_func, deltaTime);
    }

    public void FixedUpdate()
    {
        CallFrameFunc(m_fixed_update_func, Time.fixedDeltaTime);
    }

    private void CallFrameFunc(LuaFunction func, float deltaTime)
    {
        if (func == null)
        {
            return;
        }
        ++getLuaObjectCount;
        try
        {
            func.BeginPCall();
            func.Push((double)deltaTime);
            func.PCall();
            func.EndPCall();
        }
        catch (Exception e)
        {
            QLog.LogError("LuaScriptMgr: {0}", e.Message);
        }
    }

    #endregion

    #region uLua-style static helpers

    public static void Push(IntPtr L, sbyte n) { ++getLuaObjectCount; LuaDLL.lua_pushinteger(L, n); }
    public static void Push(IntPtr L, byte n) { ++getLuaObjectCount; LuaDLL.lua_pushinteger(L, n); }
    public static void Push(IntPtr L, short n) { ++getLuaObjectCount; LuaDLL.lua_pushinteger(L, n); }
    public static void Push(IntPtr L, ushort n) { ++getLuaObjectCount; LuaDLL.lua_pushinteger(L, n); }
    public static void Push(IntPtr L, int n) { ++getLuaObjectCount; LuaDLL.lua_pushinteger(L, n); }
    public static void Push(IntPtr L, uint n) { ++getLuaObjectCount; LuaDLL.lua_pushnumber(L, n); }
    public static void Push(IntPtr L, long n) { ++getLuaObjectCount; LuaDLL.tolua_pushint64(L, n); }
    public static void Push(IntPtr L, ulong n) { ++getLuaObjectCount; LuaDLL.tolua_pushuint64(L, n); }
    public static void Push(IntPtr L, float n) { ++getLuaObjectCount; LuaDLL.lua_pushnumber(L, n); }
    public static void Push(IntPtr L, double n) { ++getLuaObjectCount; LuaDLL.lua_pushnumber(L, n); }
    public static void Push(IntPtr L, string s) { ++getLuaObjectCount; LuaDLL.lua_pushstring(L, s); }

    // The first len bytes of buf as a Lua string.
    public static void Push(IntPtr L, byte[] buf, int len)
    {
        ++getLuaObjectCount;
        LuaDLL.lua_pushlstring(L, buf, len);
    }

    public static void CheckArgsCount(IntPtr L, int count)
    {
        ToLua.CheckArgsCount(L, count);
    }

    public static double GetNumber(IntPtr L, int stackPos)
    {
        ++getLuaObjectCount;
        return LuaDLL.lua_tonumber(L, stackPos);
    }

    // The value at stackPos as text (numbers and booleans converted); null for nil.
    public static string GetLuaString(IntPtr L, int stackPos)
    {
        ++getLuaObjectCount;
        object o = ToLua.ToObject(L, stackPos);
        if (o == null)
        {
            return null;
        }
        string s = o as string;
        if (s != null)
        {
            return s;
        }
        if (o is bool)
        {
            return (bool)o ? "true" : "false";
        }
        return Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string GetString(IntPtr L, int stackPos)
    {
        string s = GetLuaString(L, stackPos);
        return s ?? string.Empty;
    }

    public static LuaStringBuffer GetStringBuffer(IntPtr L, int stackPos)
    {
        ++getLuaObjectCount;
        return new LuaStringBuffer(ToLua.CheckByteBuffer(L, stackPos) ?? new byte[0]);
    }

    public static T GetNetObject<T>(IntPtr L, int stackPos) where T : class
    {
        ++getLuaObjectCount;
        object o = ToLua.ToObject(L, stackPos);
        if (o is string && typeof(T) == typeof(byte[]))
        {
            return ToLua.CheckByteBuffer(L, stackPos) as T;
        }
        return o as T;
    }

    #endregion
}
