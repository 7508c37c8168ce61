/*
 * Binds CookieManagerSpace.CookieManager into Lua under the short name "CookieManager". Lua can
 * reach an instance through GetInstance, sharedCookieManager or New, and then calls the
 * string-based cookie methods on it. The static m_state pointer crosses into Lua as light
 * userdata, so Lua can store it and hand it back but cannot inspect it.
 */
using System;
using LuaInterface;

/// <summary>
/// The wrapper's class name carries the namespace prefix, while the Lua-side name registered below
/// omits it.
/// </summary>
public class CookieManagerSpace_CookieManagerWrap
{
	static Type classType = typeof(global::CookieManagerSpace.CookieManager);

	public static void Register(LuaState L)
	{
		// Lua scripts refer to the class as "CookieManager" with no namespace, and the base is
		// Singleton<CookieManager>.
		L.BeginClass(typeof(global::CookieManagerSpace.CookieManager), typeof(global::Singleton<global::CookieManagerSpace.CookieManager>), "CookieManager");
		L.RegFunction("GetInstance", new LuaCSFunction(GetInstance));
		// Static like GetInstance, so it takes no self argument and is called with dot syntax.
		L.RegFunction("sharedCookieManager", new LuaCSFunction(sharedCookieManager));
		L.RegFunction("CreateCookie", new LuaCSFunction(CreateCookie));
		L.RegFunction("WriteAllCookie", new LuaCSFunction(WriteAllCookie));
		L.RegFunction("WriteSingleCookie", new LuaCSFunction(WriteSingleCookie));
		L.RegFunction("GetCookiePath", new LuaCSFunction(GetCookiePath));
		L.RegFunction("New", new LuaCSFunction(_CreateCookieManagerSpace_CookieManager));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_state", new LuaCSFunction(get_m_state), new LuaCSFunction(set_m_state));
		L.RegFunction("GetClassType", new LuaCSFunction(GetClassType));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCookieManagerSpace_CookieManager(System.IntPtr L)
	{
		try
		{
			if (LuaDLL.lua_gettop(L) == 0)
			{
				CookieManagerSpace.CookieManager obj = new CookieManagerSpace.CookieManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CookieManagerSpace.CookieManager.New");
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
			CookieManagerSpace.CookieManager obj = CookieManagerSpace.CookieManager.GetInstance();
			ToLua.PushObject(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int sharedCookieManager(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			global::CookieManagerSpace.CookieManager o = global::CookieManagerSpace.CookieManager.sharedCookieManager();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateCookie(System.IntPtr L)
	{
		try
		{
			// Three slots are self plus two strings; the bool that CreateCookie returns is pushed
			// as a Lua boolean.
			ToLua.CheckArgsCount(L, 3);
			global::CookieManagerSpace.CookieManager obj = (global::CookieManagerSpace.CookieManager)ToLua.CheckObject<CookieManagerSpace.CookieManager>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			System.Boolean o = obj.CreateCookie(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteAllCookie(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			global::CookieManagerSpace.CookieManager obj = (global::CookieManagerSpace.CookieManager)ToLua.CheckObject<CookieManagerSpace.CookieManager>(L, 1);
			// A single string is forwarded after self, so this call expects exactly two slots.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.WriteAllCookie(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteSingleCookie(System.IntPtr L)
	{
		try
		{
			// Four slots are self plus three strings, passed on in stack order.
			ToLua.CheckArgsCount(L, 4);
			global::CookieManagerSpace.CookieManager obj = (global::CookieManagerSpace.CookieManager)ToLua.CheckObject<CookieManagerSpace.CookieManager>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			System.String arg2 = ToLua.CheckString(L, 4);
			obj.WriteSingleCookie(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCookiePath(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::CookieManagerSpace.CookieManager obj = (global::CookieManagerSpace.CookieManager)ToLua.CheckObject<CookieManagerSpace.CookieManager>(L, 1);
			System.String o = obj.GetCookiePath();
			// The path comes back to Lua as a Lua string, which is the single result.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// This getter works on a static field, so it reads no instance from the stack and never hits
	/// the nil-index error the instance getters report.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_state(System.IntPtr L)
	{
		try
		{
			// The raw IntPtr is pushed as light userdata, which Lua can only hold or pass back.
			LuaDLL.lua_pushlightuserdata(L, CookieManagerSpace.CookieManager.m_state);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_state(System.IntPtr L)
	{
		try
		{
			// Only slot 2 is read and the argument count is not checked, so extra values are
			// ignored. The value must convert to an IntPtr, such as the light userdata that
			// get_m_state returns.
			CookieManagerSpace.CookieManager.m_state = ToLua.CheckIntPtr(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
