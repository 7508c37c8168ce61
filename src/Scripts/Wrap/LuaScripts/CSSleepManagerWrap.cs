/*
 * Exposes CSSleepManager to Lua. Register binds each Lua-visible name to a static callback. Each
 * callback checks how many arguments Lua passed, takes the instance from stack slot 1, converts
 * any remaining slots, calls the matching C# member, and pushes any result. Lua code gets the
 * instance from GetInstance and then passes it as the first argument, usually with colon syntax,
 * to the other calls. Any exception inside a callback is caught and turned into a Lua error, so it
 * never unwinds through the native Lua stack.
 */
using System;
using LuaInterface;

public class CSSleepManagerWrap
{
	/// <summary>
	/// Cached once per class so GetClassType can push the same System.Type on every call.
	/// </summary>
	static Type classType = typeof(global::CSSleepManager);

	public static void Register(LuaState L)
	{
		// System.Object is registered as the base, so a name not bound here is looked up on
		// whatever is bound for System.Object.
		L.BeginClass(typeof(global::CSSleepManager), typeof(global::System.Object), "CSSleepManager");
		L.RegFunction("GetInstance", new LuaCSFunction(GetInstance));
		L.RegFunction("OnWakeUp", new LuaCSFunction(OnWakeUp));
		L.RegFunction("OnSleep", new LuaCSFunction(OnSleep));
		L.RegFunction("StartSleepManager", new LuaCSFunction(StartSleepManager));
		L.RegFunction("StopSleepManager", new LuaCSFunction(StopSleepManager));
		L.RegFunction("OnTick", new LuaCSFunction(OnTick));
		L.RegFunction("SetLight", new LuaCSFunction(SetLight));
		L.RegFunction("ResetLight", new LuaCSFunction(ResetLight));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each getter and setter pair makes the member read and write like a plain field from Lua.
		L.RegVar("canCheck", new LuaCSFunction(get_canCheck), new LuaCSFunction(set_canCheck));
		L.RegVar("IsWakeUp", new LuaCSFunction(get_IsWakeUp), new LuaCSFunction(set_IsWakeUp));
		L.RegFunction("GetClassType", new LuaCSFunction(GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua call this static method under ahead-of-time compilation. The
	/// int returned is the number of values left on the Lua stack as results.
	/// </summary>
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
			// Zero arguments means this must be called with dot syntax;
			// `CSSleepManager:GetInstance()` would pass one and fail the check.
			ToLua.CheckArgsCount(L, 0);
			CSSleepManager obj = CSSleepManager.GetInstance();
			ToLua.PushObject(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnWakeUp(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Slot 1 is the self argument; CheckObject raises a Lua error if it is not a
			// CSSleepManager.
			CSSleepManager obj = (CSSleepManager)ToLua.CheckObject<CSSleepManager>(L, 1);
			obj.OnWakeUp();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnSleep(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSSleepManager obj = (CSSleepManager)ToLua.CheckObject<CSSleepManager>(L, 1);
			obj.OnSleep();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartSleepManager(System.IntPtr L)
	{
		try
		{
			// Five slots are self plus four integers.
			ToLua.CheckArgsCount(L, 5);
			CSSleepManager obj = (CSSleepManager)ToLua.CheckObject<CSSleepManager>(L, 1);
			// luaL_checknumber yields a double and the cast truncates toward zero, so 7.9 becomes
			// 7 and -2.5 becomes -2.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
			obj.StartSleepManager(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopSleepManager(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::CSSleepManager obj = (global::CSSleepManager)ToLua.CheckObject<CSSleepManager>(L, 1);
			obj.StopSleepManager();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnTick(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSSleepManager obj = (CSSleepManager)ToLua.CheckObject<CSSleepManager>(L, 1);
			obj.OnTick();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLight(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSSleepManager obj = (CSSleepManager)ToLua.CheckObject<CSSleepManager>(L, 1);
			// The light value is truncated the same way, so 3.6 arrives as 3.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetLight(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetLight(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::CSSleepManager obj = (global::CSSleepManager)ToLua.CheckObject<CSSleepManager>(L, 1);
			obj.ResetLight();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_canCheck(System.IntPtr L)
	{
		// Declared outside the try so the catch can hand it to toluaL_exception.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			// If slot 1 is nil, o is null and this access throws; the catch then reports the
			// nil-index message.
			System.Boolean ret = ((CSSleepManager)o).canCheck;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index canCheck on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsWakeUp(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			System.Boolean ret = ((CSSleepManager)o).IsWakeUp;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsWakeUp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_canCheck(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			CSSleepManager obj = (CSSleepManager)o;
			// A non-boolean in slot 2 is rejected here, before the field is touched.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.canCheck = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index canCheck on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsWakeUp(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			CSSleepManager obj = (CSSleepManager)o;
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsWakeUp = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsWakeUp on a nil value");
		}
	}
}
