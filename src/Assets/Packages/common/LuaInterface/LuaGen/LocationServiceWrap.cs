/*
 * Exposes LocationService to Lua with Singleton<LocationService> as its Lua-side base, giving
 * scripts permission checks, starting and stopping of location updates, GPS readings, distance
 * calculation and callback registration. Register builds the class table first. Each callback then
 * validates the argument count, takes the LocationService from slot 1 for instance calls, forwards
 * the remaining arguments, pushes a result where the method returns one and returns the number of
 * values pushed. Exceptions from the wrapped methods are caught and passed to toluaL_exception, so
 * they surface as Lua errors.
 */
using System;
using UnityEngine;

public class LocationServiceWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(LocationService), typeof(Singleton<LocationService>), "LocationService");
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("isLocatingPermitted", isLocatingPermitted);
		L.RegFunction("isLocatingDenied", isLocatingDenied);
		L.RegFunction("startUpdatingLocation", startUpdatingLocation);
		L.RegFunction("stopUpdatingLocation", stopUpdatingLocation);
		L.RegFunction("getGPSLocation", getGPSLocation);
		L.RegFunction("getGPSLatitude", getGPSLatitude);
		L.RegFunction("getGPSLongitude", getGPSLongitude);
		// "_update" and "update" are registered as separate Lua names, each bound to its own
		// callback that calls the C# method of the same name.
		L.RegFunction("_update", _update);
		L.RegFunction("update", update);
		L.RegFunction("calcGPSDistance", calcGPSDistance);
		L.RegFunction("SetCallBack", SetCallBack);
		L.RegFunction("UnsetCallBack", UnsetCallBack);
		L.RegFunction("New", _CreateLocationService);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateLocationService(IntPtr L)
	{
		try
		{
			// Only LocationService.New() with no arguments creates an instance. Any argument leads
			// to luaL_throw, with a message naming LocationService.New.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				LocationService obj = new LocationService();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LocationService.New");
			}
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	static System.Type classType = typeof(LocationService);
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// No argument count is checked and there is no try block; the cached classType is pushed
		// whatever the caller passed.
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetInstance(IntPtr L)
	{
		try
		{
			// Static access on the class table, so no object occupies slot 1 and the count must be
			// zero.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LocationService o = LocationService.GetInstance();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int isLocatingPermitted(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LocationService obj = (LocationService)LuaInterface.ToLua.CheckObject<LocationService>(L, 1);
			bool o = obj.isLocatingPermitted();
			// lua_pushboolean hands the C# bool to Lua as true or false, the single value this
			// callback returns.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int isLocatingDenied(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LocationService obj = (LocationService)LuaInterface.ToLua.CheckObject<LocationService>(L, 1);
			bool o = obj.isLocatingDenied();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int startUpdatingLocation(IntPtr L)
	{
		try
		{
			// A count of 1 is just the object itself, since startUpdatingLocation takes no
			// parameters. Nothing is pushed, so the callback returns 0.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LocationService obj = (LocationService)LuaInterface.ToLua.CheckObject<LocationService>(L, 1);
			obj.startUpdatingLocation();
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int stopUpdatingLocation(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LocationService obj = (LocationService)LuaInterface.ToLua.CheckObject<LocationService>(L, 1);
			obj.stopUpdatingLocation();
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int getGPSLocation(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LocationService obj = (LocationService)LuaInterface.ToLua.CheckObject<LocationService>(L, 1);
			UnityEngine.Vector2 o = obj.getGPSLocation();
			// ToLua.Push gives the Vector2 its Lua-side representation rather than a plain number,
			// unlike the latitude and longitude readings below.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int getGPSLatitude(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LocationService obj = (LocationService)LuaInterface.ToLua.CheckObject<LocationService>(L, 1);
			float o = obj.getGPSLatitude();
			// The float widens to the double that lua_pushnumber takes, so a latitude of 31.5f
			// reaches Lua as 31.5.
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int getGPSLongitude(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LocationService obj = (LocationService)LuaInterface.ToLua.CheckObject<LocationService>(L, 1);
			float o = obj.getGPSLongitude();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _update(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LocationService obj = (LocationService)LuaInterface.ToLua.CheckObject<LocationService>(L, 1);
			obj._update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int update(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LocationService obj = (LocationService)LuaInterface.ToLua.CheckObject<LocationService>(L, 1);
			obj.update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int calcGPSDistance(IntPtr L)
	{
		try
		{
			// Three slots are required: the object, then the two points, read from slots 2 and 3
			// with ToVector2 and passed in that order. The float distance comes back as one Lua
			// number.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LocationService obj = (LocationService)LuaInterface.ToLua.CheckObject<LocationService>(L, 1);
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
			UnityEngine.Vector2 arg1 = LuaInterface.ToLua.ToVector2(L, 3);
			float o = obj.calcGPSDistance(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetCallBack(IntPtr L)
	{
		try
		{
			// Two slots: the object and the Lua function to register. A missing or non-function
			// second value fails before SetCallBack runs.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LocationService obj = (LocationService)LuaInterface.ToLua.CheckObject<LocationService>(L, 1);
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.SetCallBack(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UnsetCallBack(IntPtr L)
	{
		try
		{
			// Takes the same arguments as SetCallBack, with the function to remove in slot 2, and
			// returns no values to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LocationService obj = (LocationService)LuaInterface.ToLua.CheckObject<LocationService>(L, 1);
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.UnsetCallBack(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
