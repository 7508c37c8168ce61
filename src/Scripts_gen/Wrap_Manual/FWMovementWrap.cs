/*
 * Exposes FWMovement objects to Lua. Register builds the Lua class table with a zero-argument New
 * constructor, ToString, and a getter/setter pair for each of the four fields. Each static
 * callback receives the Lua state pointer, reads its arguments by stack index and returns how many
 * values it pushed. Getters and setters expect the instance at stack index 1, and setters take the
 * new value at index 2. Exceptions inside a callback are caught and handed to toluaL_exception
 * instead of escaping into native Lua code.
 */
using UnityEngine;
using LuaInterface;
using System;

public class FWMovementWrap
{
	public static void Register(LuaState L)
	{
		// Everything registered between BeginClass and EndClass is attached to the FWMovement
		// table, and each RegVar pairs a getter with a setter so Lua field reads and writes go
		// through them.
		L.BeginClass(typeof(FWMovement), typeof(System.Object), "FWMovement");
		L.RegFunction("ToString", ToString);
		L.RegFunction("New", _CreateFWMovement);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("start_point", get_start_point, set_start_point);
		L.RegVar("end_point", get_end_point, set_end_point);
		L.RegVar("type", get_type, set_type);
		L.RegVar("way_config", get_way_config, set_way_config);
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFWMovement(IntPtr L)
	{
		try
		{
		  int count = LuaDLL.lua_gettop(L);

			// Only an empty argument list is accepted; New(x) with any argument raises a Lua error
			// through luaL_throw instead of ignoring the extra value.
			if (count == 0)
			{
				FWMovement obj = new FWMovement();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FWMovement.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToString(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FWMovement obj = (FWMovement)ToLua.CheckObject<FWMovement>(L, 1);
			string str = obj.ToString();
			LuaDLL.lua_pushstring(L, str);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_start_point(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If ToObject yields null for a nil receiver, obj is null, so the field read throws
			// and the catch reports it with the nil-index message.
			FWMovement obj = (FWMovement)o;
			// Vector2 is a struct, so ret is a copy of the field; changing the stored point takes
			// an assignment that goes through set_start_point.
			Vector2 ret = obj.start_point;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index start_point on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_end_point(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FWMovement obj = (FWMovement)o;
			Vector2 ret = obj.end_point;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index end_point on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_type(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FWMovement obj = (FWMovement)o;
			FWMoveType ret = obj.type;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index type on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_way_config(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FWMovement obj = (FWMovement)o;
			int ret = obj.way_config;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index way_config on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_start_point(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FWMovement obj = (FWMovement)o;
			Vector2 arg0 = ToLua.ToVector2(L, 2);
			obj.start_point = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index start_point on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_end_point(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FWMovement obj = (FWMovement)o;
			Vector2 arg0 = ToLua.ToVector2(L, 2);
			obj.end_point = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index end_point on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_type(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FWMovement obj = (FWMovement)o;
			// The Lua number is cast straight to the enum with no range check, and a fractional
			// value is truncated, so 2.9 becomes enum value 2.
			FWMoveType arg0 = (FWMoveType)LuaDLL.luaL_checknumber(L, 2);
			obj.type = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index type on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_way_config(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FWMovement obj = (FWMovement)o;
			// The cast drops any fraction toward zero, so 4.7 stores 4 and -4.7 stores -4.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.way_config = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index way_config on a nil value");
		}
	}

	/// <summary>
	/// Pushed by GetClassType so Lua code can obtain the System.Type of FWMovement.
	/// </summary>
	static Type classType = typeof(FWMovement);
}
