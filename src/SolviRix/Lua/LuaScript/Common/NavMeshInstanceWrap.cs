/*
 * Exposes the NavMeshInstance navigation helper to Lua through ToLua. Register binds Lua names to
 * the static callbacks below, which read stack arguments, call NavMeshInstance and push any
 * result. Lua can reach the shared object through GetInstance, or build one with New, which
 * accepts no arguments. Init and IsBlock use the argument count to fill in a default: mask 128 for
 * Init and radius 0.08f for IsBlock when Lua omits them. FindPathList hands a Lua function to
 * NavMeshInstance and returns no values itself. A C# exception in any callback except GetClassType
 * is caught and raised as a Lua error.
 */
using System;
using LuaInterface;
using UnityEngine;

public class NavMeshInstanceWrap
{
	/// <summary>
	/// Singleton&lt;NavMeshInstance&gt; is named as the base class in the Lua binding, rather than
	/// object.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(NavMeshInstance), typeof(Singleton<NavMeshInstance>), "NavMeshInstance");
		L.RegFunction("GetInstance", new LuaCSFunction(NavMeshInstanceWrap.GetInstance));
		L.RegFunction("Init", new LuaCSFunction(NavMeshInstanceWrap.Init));
		L.RegFunction("FindPathList", new LuaCSFunction(NavMeshInstanceWrap.FindPathList));
		L.RegFunction("IsStraightLine", new LuaCSFunction(NavMeshInstanceWrap.IsStraightLine));
		L.RegFunction("FindStraightEnd", new LuaCSFunction(NavMeshInstanceWrap.FindStraightEnd));
		L.RegFunction("CreateNavMeshLink", new LuaCSFunction(NavMeshInstanceWrap.CreateNavMeshLink));
		L.RegFunction("RemoveNavMeshLink", new LuaCSFunction(NavMeshInstanceWrap.RemoveNavMeshLink));
		L.RegFunction("RemoveAllNavMeshLink", new LuaCSFunction(NavMeshInstanceWrap.RemoveAllNavMeshLink));
		L.RegFunction("IsBlock", new LuaCSFunction(NavMeshInstanceWrap.IsBlock));
		L.RegFunction("CreateNavMeshObstacle", new LuaCSFunction(NavMeshInstanceWrap.CreateNavMeshObstacle));
		L.RegFunction("RemoveAllNavMeshObstacles", new LuaCSFunction(NavMeshInstanceWrap.RemoveAllNavMeshObstacles));
		L.RegFunction("New", new LuaCSFunction(NavMeshInstanceWrap._CreateNavMeshInstance));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegFunction("GetClassType", new LuaCSFunction(NavMeshInstanceWrap.GetClassType));
		L.EndClass();
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateNavMeshInstance(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Only a call with no arguments constructs an instance. Something like
			// NavMeshInstance.New(1) raises a Lua error instead.
			if (num == 0)
			{
				global::NavMeshInstance obj = new global::NavMeshInstance();
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: NavMeshInstance.New");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, NavMeshInstanceWrap.classType);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetInstance(IntPtr L)
	{
		int result;
		try
		{
			// Takes no receiver, so Lua calls it with the dot syntax, as
			// NavMeshInstance.GetInstance(). Any argument makes the count check fail.
			ToLua.CheckArgsCount(L, 0);
			global::NavMeshInstance instance = global::NavMeshInstance.GetInstance();
			ToLua.PushObject(L, instance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		int result;
		try
		{
			// With only the receiver, Init is given 128 as the mask. With a second argument, for
			// example inst:Init(7.9), the number is truncated to 7 and used as the mask.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				global::NavMeshInstance navMeshInstance = (global::NavMeshInstance)ToLua.CheckObject<global::NavMeshInstance>(L, 1);
				navMeshInstance.Init(128);
				result = 0;
			}
			else if (num == 2)
			{
				global::NavMeshInstance navMeshInstance2 = (global::NavMeshInstance)ToLua.CheckObject<global::NavMeshInstance>(L, 1);
				int nNavMeshAreaMask = (int)LuaDLL.luaL_checknumber(L, 2);
				navMeshInstance2.Init(nNavMeshAreaMask);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: NavMeshInstance.Init");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FindPathList(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			global::NavMeshInstance navMeshInstance = (global::NavMeshInstance)ToLua.CheckObject<global::NavMeshInstance>(L, 1);
			UnityEngine.Vector3 start_pos = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 end_pos = ToLua.ToVector3(L, 3);
			// Slot 4 must be a Lua function, or CheckLuaFunction raises a Lua error. This wrapper
			// pushes nothing, so Lua gets no direct return value from the call. luafunc is simply
			// passed to NavMeshInstance.FindPathList.
			LuaInterface.LuaFunction luafunc = ToLua.CheckLuaFunction(L, 4);
			navMeshInstance.FindPathList(start_pos, end_pos, luafunc);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsStraightLine(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			global::NavMeshInstance navMeshInstance = (global::NavMeshInstance)ToLua.CheckObject<global::NavMeshInstance>(L, 1);
			UnityEngine.Vector3 start_pos = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 end_pos = ToLua.ToVector3(L, 3);
			// Both positions are full Vector3 values, and the boolean answer is pushed as the one
			// result.
			bool value = navMeshInstance.IsStraightLine(start_pos, end_pos);
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FindStraightEnd(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			global::NavMeshInstance navMeshInstance = (global::NavMeshInstance)ToLua.CheckObject<global::NavMeshInstance>(L, 1);
			UnityEngine.Vector3 startPos = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 endPos = ToLua.ToVector3(L, 3);
			// len is narrowed from double to float. The Vector3 that FindStraightEnd computes is
			// pushed back as one value.
			float len = (float)LuaDLL.luaL_checknumber(L, 4);
			UnityEngine.Vector3 d = navMeshInstance.FindStraightEnd(startPos, endPos, len);
			ToLua.Push(L, d);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateNavMeshLink(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 6);
			global::NavMeshInstance navMeshInstance = (global::NavMeshInstance)ToLua.CheckObject<global::NavMeshInstance>(L, 1);
			UnityEngine.Vector3 startPoint = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 endPoint = ToLua.ToVector3(L, 3);
			bool bActive = LuaDLL.luaL_checkboolean(L, 4);
			float startWidth = (float)LuaDLL.luaL_checknumber(L, 5);
			float endWidth = (float)LuaDLL.luaL_checknumber(L, 6);
			// Six slots are read in a fixed order: receiver, start, end, active flag, start width
			// and end width. The int returned by CreateNavMeshLink goes to Lua with
			// lua_pushinteger.
			int value = navMeshInstance.CreateNavMeshLink(startPoint, endPoint, bActive, startWidth, endWidth);
			LuaDLL.lua_pushinteger(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveNavMeshLink(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			global::NavMeshInstance navMeshInstance = (global::NavMeshInstance)ToLua.CheckObject<global::NavMeshInstance>(L, 1);
			// The id is truncated from a Lua number, so 4.7 becomes 4. RemoveNavMeshLink's boolean
			// outcome is pushed as the one result.
			int instanceId = (int)LuaDLL.luaL_checknumber(L, 2);
			bool value = navMeshInstance.RemoveNavMeshLink(instanceId);
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveAllNavMeshLink(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::NavMeshInstance navMeshInstance = (global::NavMeshInstance)ToLua.CheckObject<global::NavMeshInstance>(L, 1);
			navMeshInstance.RemoveAllNavMeshLink();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsBlock(IntPtr L)
	{
		int result;
		try
		{
			// Only x and z are taken, with no height. Three arguments use radius 0.08f, so
			// inst:IsBlock(10, 5) checks with 0.08. Four arguments pass the caller's radius, so
			// inst:IsBlock(10, 5, 0.5) checks with 0.5. Any other count raises a Lua error.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				global::NavMeshInstance navMeshInstance = (global::NavMeshInstance)ToLua.CheckObject<global::NavMeshInstance>(L, 1);
				float x = (float)LuaDLL.luaL_checknumber(L, 2);
				float z = (float)LuaDLL.luaL_checknumber(L, 3);
				bool value = navMeshInstance.IsBlock(x, z, 0.08f);
				LuaDLL.lua_pushboolean(L, value);
				result = 1;
			}
			else if (num == 4)
			{
				global::NavMeshInstance navMeshInstance2 = (global::NavMeshInstance)ToLua.CheckObject<global::NavMeshInstance>(L, 1);
				float x2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float z2 = (float)LuaDLL.luaL_checknumber(L, 3);
				float radius = (float)LuaDLL.luaL_checknumber(L, 4);
				bool value2 = navMeshInstance2.IsBlock(x2, z2, radius);
				LuaDLL.lua_pushboolean(L, value2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: NavMeshInstance.IsBlock");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateNavMeshObstacle(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			global::NavMeshInstance navMeshInstance = (global::NavMeshInstance)ToLua.CheckObject<global::NavMeshInstance>(L, 1);
			UnityEngine.Vector3 obstaclePoint = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 obstacleSize = ToLua.ToVector3(L, 3);
			bool bActive = LuaDLL.luaL_checkboolean(L, 4);
			// Unlike CreateNavMeshLink, this returns nothing to Lua. Among the functions bound
			// here, obstacles can only be removed as a group through RemoveAllNavMeshObstacles.
			navMeshInstance.CreateNavMeshObstacle(obstaclePoint, obstacleSize, bActive);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveAllNavMeshObstacles(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::NavMeshInstance navMeshInstance = (global::NavMeshInstance)ToLua.CheckObject<global::NavMeshInstance>(L, 1);
			navMeshInstance.RemoveAllNavMeshObstacles();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    /// <summary>
    /// The Type that GetClassType pushes, initialized once for the class.
    /// </summary>
    static Type classType = typeof(NavMeshInstance);
}
