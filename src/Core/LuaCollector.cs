// The program's own Lua garbage collector front: at start it runs a full Lua collection and reports the Lua heap size.
using LuaInterface;

public class LuaCollector : Singleton<LuaCollector>
{
    private int m_start_kb = 0;

    public void Init()
    {
        System.IntPtr L = Singleton<LuaScriptMgr>.Instance.lua.L;
        int before = LuaDLL.lua_gc(L, LuaGCOptions.LUA_GCCOUNT, 0);
        LuaDLL.lua_gc(L, LuaGCOptions.LUA_GCCOLLECT, 0);
        m_start_kb = LuaDLL.lua_gc(L, LuaGCOptions.LUA_GCCOUNT, 0);
        QLog.Log("[keypath] LuaCollector: Lua heap {0} KB -> {1} KB", before, m_start_kb);
    }
}
