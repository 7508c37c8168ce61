/*
 * Exposes the CSceneFxManager singleton to Lua. It offers a no-argument constructor and a
 * create/destroy pair for SceneFx objects. A SceneFx returned by CreateSceneFx reaches Lua as
 * userdata, and Lua passes that same object back as the second argument to DestroySceneFx.
 */
using System;
using LuaInterface;

public class CSceneFxManagerWrap
{
	static Type classType = typeof(global::CSceneFxManager);

	public static void Register(LuaState L)
	{
		// The base is Singleton<CSceneFxManager>, so names not bound here are looked up on that
		// base's binding.
		L.BeginClass(typeof(global::CSceneFxManager), typeof(global::Singleton<global::CSceneFxManager>), "CSceneFxManager");
		L.RegFunction("GetInstance", new LuaCSFunction(GetInstance));
		L.RegFunction("CreateSceneFx", new LuaCSFunction(CreateSceneFx));
		L.RegFunction("DestroySceneFx", new LuaCSFunction(DestroySceneFx));
		L.RegFunction("New", new LuaCSFunction(_CreateCSceneFxManager));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegFunction("GetClassType", new LuaCSFunction(GetClassType));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCSceneFxManager(System.IntPtr L)
	{
		try
		{
			// New accepts only an empty call; any argument falls through to the throw below.
			if (LuaDLL.lua_gettop(L) == 0)
			{
				CSceneFxManager obj = new CSceneFxManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CSceneFxManager.New");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		ToLua.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInstance(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CSceneFxManager obj = CSceneFxManager.GetInstance();
			ToLua.PushObject(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateSceneFx(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSceneFxManager obj = (CSceneFxManager)ToLua.CheckObject<CSceneFxManager>(L, 1);
			SceneFx o = obj.CreateSceneFx();
			// The created effect is returned to Lua as an object reference, which Lua keeps until
			// it is passed to DestroySceneFx.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestroySceneFx(System.IntPtr L)
	{
		try
		{
			// Two slots are self plus the SceneFx to destroy; CheckObject rejects any other type
			// in slot 2.
			ToLua.CheckArgsCount(L, 2);
			CSceneFxManager obj = (CSceneFxManager)ToLua.CheckObject<CSceneFxManager>(L, 1);
			SceneFx arg0 = (SceneFx)ToLua.CheckObject<SceneFx>(L, 2);
			obj.DestroySceneFx(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
