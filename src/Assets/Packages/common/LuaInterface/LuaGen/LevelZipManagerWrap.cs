/*
 * Exposes LevelZipManager to Lua scripts as a class whose Lua-side base is
 * Singleton<LevelZipManager>, so Lua code can reach its pack info, zip download, extraction and
 * progress methods. Register must run against a LuaState to build the class table. After that,
 * each static callback reads its arguments off the Lua stack, calls the matching static or
 * instance method, pushes any result and returns how many values it pushed. Instance callbacks
 * expect the object in stack slot 1, as Lua's colon call syntax supplies it. Every callback except
 * GetClassType turns a thrown exception into a Lua error through toluaL_exception.
 */
using System;
using UnityEngine;

public class LevelZipManagerWrap
{
	/// <summary>
	/// BeginClass and EndClass must bracket the RegFunction calls, and each callback is reachable
	/// from Lua only under the name string given here. The second type handed to BeginClass names
	/// the base class for the Lua-side table.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(LevelZipManager), typeof(Singleton<LevelZipManager>), "LevelZipManager");
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("SaveAvailableJson", SaveAvailableJson);
		L.RegFunction("SetLocalLevel", SetLocalLevel);
		L.RegFunction("SaveLocalPackInfo", SaveLocalPackInfo);
		L.RegFunction("GetLocalPackInfo", GetLocalPackInfo);
		L.RegFunction("GetAvailableZip", GetAvailableZip);
		L.RegFunction("DownloadLevelZip", DownloadLevelZip);
		L.RegFunction("ExtractZip", ExtractZip);
		L.RegFunction("GetUnzipBytes", GetUnzipBytes);
		L.RegFunction("GetByteDownloaded", GetByteDownloaded);
		L.RegFunction("StopZipFile", StopZipFile);
		// "New" maps the Lua constructor onto _CreateLevelZipManager, and "__tostring" lets Lua's
		// tostring use the shared ToLua formatter.
		L.RegFunction("New", _CreateLevelZipManager);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateLevelZipManager(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values passed. Only a call with zero arguments builds
			// an object, so LevelZipManager.New(x) takes the luaL_throw branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				LevelZipManager obj = new LevelZipManager();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LevelZipManager.New");
			}
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Computed once, so GetClassType pushes the same Type object on every call. GetClassType has
	/// no argument check and no try block, so it pushes classType whatever the caller passed.
	/// </summary>
	static System.Type classType = typeof(LevelZipManager);
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetInstance(IntPtr L)
	{
		try
		{
			// Zero arguments, because GetInstance is called on the class table rather than on an
			// object, e.g. LevelZipManager.GetInstance() with a dot, not a colon.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LevelZipManager o = LevelZipManager.GetInstance();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SaveAvailableJson(IntPtr L)
	{
		try
		{
			// A count of 2 covers the object in slot 1 plus the JsonData in slot 2. A missing or
			// extra value fails the check before SaveAvailableJson is called.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelZipManager obj = (LevelZipManager)LuaInterface.ToLua.CheckObject<LevelZipManager>(L, 1);
			LitJson.JsonData arg0 = (LitJson.JsonData)LuaInterface.ToLua.CheckObject<LitJson.JsonData>(L, 2);
			obj.SaveAvailableJson(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetLocalLevel(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelZipManager obj = (LevelZipManager)LuaInterface.ToLua.CheckObject<LevelZipManager>(L, 1);
			// luaL_checknumber yields a double and the cast truncates toward zero, so a Lua 3.9
			// arrives as level 3 and -1.5 arrives as -1.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetLocalLevel(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SaveLocalPackInfo(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelZipManager obj = (LevelZipManager)LuaInterface.ToLua.CheckObject<LevelZipManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.SaveLocalPackInfo(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetLocalPackInfo(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LevelZipManager obj = (LevelZipManager)LuaInterface.ToLua.CheckObject<LevelZipManager>(L, 1);
			String o = obj.GetLocalPackInfo();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetAvailableZip(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelZipManager obj = (LevelZipManager)LuaInterface.ToLua.CheckObject<LevelZipManager>(L, 1);
			// CheckLuaFunction requires a function in slot 2 and wraps it as a LuaFunction
			// reference, which stays valid after this callback returns, unlike the raw stack slot.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.GetAvailableZip(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DownloadLevelZip(IntPtr L)
	{
		try
		{
			// Four slots are required: the object, two strings and a callback function. The int
			// that DownloadLevelZip returns goes back to Lua as one integer.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			LevelZipManager obj = (LevelZipManager)LuaInterface.ToLua.CheckObject<LevelZipManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
			int o = obj.DownloadLevelZip(arg0, arg1, arg2);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ExtractZip(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LevelZipManager obj = (LevelZipManager)LuaInterface.ToLua.CheckObject<LevelZipManager>(L, 1);
			// CheckStringArray converts the Lua value in slot 2 into a C# string[] before
			// ExtractZip sees it.
			string[] arg0 = LuaInterface.ToLua.CheckStringArray(L, 2);
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 3);
			int o = obj.ExtractZip(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetUnzipBytes(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelZipManager obj = (LevelZipManager)LuaInterface.ToLua.CheckObject<LevelZipManager>(L, 1);
			// The index is truncated to int the same way as in SetLocalLevel, and the int result
			// is pushed as a Lua integer.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int o = obj.GetUnzipBytes(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetByteDownloaded(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelZipManager obj = (LevelZipManager)LuaInterface.ToLua.CheckObject<LevelZipManager>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			long o = obj.GetByteDownloaded(arg0);
			// tolua_pushint64 is used because GetByteDownloaded returns a long, while the other
			// callbacks in this class push int results with lua_pushinteger.
			LuaInterface.LuaDLL.tolua_pushint64(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StopZipFile(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LevelZipManager obj = (LevelZipManager)LuaInterface.ToLua.CheckObject<LevelZipManager>(L, 1);
			// luaL_checkboolean requires an actual boolean in slot 2 before StopZipFile runs, and
			// nothing is returned to Lua.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.StopZipFile(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
