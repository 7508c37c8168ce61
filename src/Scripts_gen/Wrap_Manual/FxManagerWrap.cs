/*
 * Exposes the FxManager singleton to Lua. Register builds a class table, registers the instance
 * methods, the string field accessors and one static flag, and each callback returns the number of
 * values it left on the Lua stack. Lua code fetches the shared instance with GetInstance and then
 * calls methods on it with the instance at stack index 1, which is why the argument counts checked
 * below include that receiver. PreInstanceMainRoleFx and PreLoadFxTemplate pick an overload by
 * argument count and, where counts tie, by the types of the trailing arguments. Every callback
 * converts exceptions into Lua errors through toluaL_exception.
 */
using UnityEngine;
using LuaInterface;
using System;

public class FxManagerWrap
{
	public static void Register(LuaState L)
	{
		// Singleton<FxManager> is passed as the base type here, unlike the System.Object base
		// given to the plain data wrappers.
		L.BeginClass(typeof(FxManager), typeof(Singleton<FxManager>), "FxManager");
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("PreInstanceMainRoleFx", PreInstanceMainRoleFx);
		L.RegFunction("PreLoadFxTemplate", PreLoadFxTemplate);
		L.RegFunction("ClearMainRoleGameObjectsPool", ClearMainRoleGameObjectsPool);
		L.RegFunction("SendEffectInitMessage", SendEffectInitMessage);
		// New calls the constructor directly and does not go through FxManager.GetInstance.
		L.RegFunction("New", _CreateFxManager);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("FakeGameObjectName", get_FakeGameObjectName, set_FakeGameObjectName);
		L.RegVar("HighLevelEffectPostFixName", get_HighLevelEffectPostFixName, set_HighLevelEffectPostFixName);
		L.RegVar("MidLevelEffectPostFixName", get_MidLevelEffectPostFixName, set_MidLevelEffectPostFixName);
		L.RegVar("HighLevelEffectPoolName", get_HighLevelEffectPoolName, set_HighLevelEffectPoolName);
		L.RegVar("MidLevelEffectPoolName", get_MidLevelEffectPoolName, set_MidLevelEffectPoolName);
		L.RegVar("UISpecialEffectPostFixName", get_UISpecialEffectPostFixName, set_UISpecialEffectPostFixName);
		// mIsOnlyChangeSceneRelease is static on FxManager, so its accessors below ignore the
		// receiver.
		L.RegVar("mIsOnlyChangeSceneRelease", get_mIsOnlyChangeSceneRelease, set_mIsOnlyChangeSceneRelease);
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFxManager(IntPtr L)
	{
		try
		{
		  int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				FxManager obj = new FxManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FxManager.New");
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
	static int GetInstance(IntPtr L)
	{
		try
		{
			// Exactly zero arguments are allowed, so this must be called as
			// FxManager.GetInstance() with a dot; the colon form passes the table as an argument
			// and fails the count check.
			ToLua.CheckArgsCount(L, 0);
			FxManager o = FxManager.GetInstance();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PreInstanceMainRoleFx(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Counts include the receiver at index 1, so five entries mean four method arguments:
			// a string, a Lua function, an FxWeight and an FxHideStrategy. Entry 5 is not
			// type-probed first, so a boolean there makes luaL_checknumber raise a Lua error.
			if (count == 5)
			{
				FxManager obj = (FxManager)ToLua.CheckObject<FxManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
				FxWeight arg2 = (FxWeight)LuaDLL.luaL_checknumber(L, 4);
				FxHideStrategy arg3 = (FxHideStrategy)LuaDLL.luaL_checknumber(L, 5);
				bool o = obj.PreInstanceMainRoleFx(arg0,arg1,arg2,arg3);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 6 && TypeChecker.CheckTypes<FxHideStrategy,AssetPRI>(L, 5))
			{
				FxManager obj = (FxManager)ToLua.CheckObject<FxManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
				FxWeight arg2 = (FxWeight)LuaDLL.luaL_checknumber(L, 4);
				FxHideStrategy arg3 = (FxHideStrategy)LuaDLL.luaL_checknumber(L, 5);
				AssetPRI arg4 = (AssetPRI)LuaDLL.luaL_checknumber(L, 6);
				bool o = obj.PreInstanceMainRoleFx(arg0,arg1,arg2,arg3,arg4);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 6 && TypeChecker.CheckTypes<bool,bool>(L, 5))
			{
				FxManager obj = (FxManager)ToLua.CheckObject<FxManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
				FxWeight arg2 = (FxWeight)LuaDLL.luaL_checknumber(L, 4);
				// lua_toboolean needs no check here because CheckTypes has already confirmed that
				// both entries are booleans.
				bool arg3 = LuaDLL.lua_toboolean(L, 5);
				bool arg4 = LuaDLL.lua_toboolean(L, 6);
				bool o = obj.PreInstanceMainRoleFx(arg0,arg1,arg2,arg3,arg4);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 7)
			{
				FxManager obj = (FxManager)ToLua.CheckObject<FxManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
				FxWeight arg2 = (FxWeight)LuaDLL.luaL_checknumber(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
				AssetPRI arg5 = (AssetPRI)LuaDLL.luaL_checknumber(L, 7);
				bool o = obj.PreInstanceMainRoleFx(arg0,arg1,arg2,arg3,arg4,arg5);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				// Any count outside 5 to 7 ends here, as does a six-entry call whose last two
				// arguments match neither type pair.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: FxManager.PreInstanceMainRoleFx");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PreLoadFxTemplate(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Five entries select the four-argument overload and six entries add an AssetPRI.
			// Unlike PreInstanceMainRoleFx, each count has one overload, so no type probing is
			// needed.
			if (count == 5)
			{
				FxManager obj = (FxManager)ToLua.CheckObject<FxManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
				FxWeight arg2 = (FxWeight)LuaDLL.luaL_checknumber(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				bool o = obj.PreLoadFxTemplate(arg0,arg1,arg2,arg3);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 6)
			{
				FxManager obj = (FxManager)ToLua.CheckObject<FxManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
				FxWeight arg2 = (FxWeight)LuaDLL.luaL_checknumber(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				AssetPRI arg4 = (AssetPRI)LuaDLL.luaL_checknumber(L, 6);
				bool o = obj.PreLoadFxTemplate(arg0,arg1,arg2,arg3,arg4);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: FxManager.PreLoadFxTemplate");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearMainRoleGameObjectsPool(IntPtr L)
	{
		try
		{
			// Only the receiver is allowed, so this is called as
			// obj:ClearMainRoleGameObjectsPool() with no arguments; the method pushes nothing, so
			// 0 is returned.
			ToLua.CheckArgsCount(L, 1);
			FxManager obj = (FxManager)ToLua.CheckObject<FxManager>(L, 1);
			obj.ClearMainRoleGameObjectsPool();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendEffectInitMessage(IntPtr L)
	{
		try
		{
			// The call takes the receiver plus exactly two string arguments.
			ToLua.CheckArgsCount(L, 3);
			FxManager obj = (FxManager)ToLua.CheckObject<FxManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			obj.SendEffectInitMessage(arg0,arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FakeGameObjectName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If the receiver is nil, obj is null and the field read throws, which the catch
			// reports along with the field name.
			FxManager obj = (FxManager)o;
			string ret = obj.FakeGameObjectName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index FakeGameObjectName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HighLevelEffectPostFixName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager obj = (FxManager)o;
			string ret = obj.HighLevelEffectPostFixName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HighLevelEffectPostFixName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MidLevelEffectPostFixName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager obj = (FxManager)o;
			string ret = obj.MidLevelEffectPostFixName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MidLevelEffectPostFixName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HighLevelEffectPoolName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager obj = (FxManager)o;
			string ret = obj.HighLevelEffectPoolName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HighLevelEffectPoolName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MidLevelEffectPoolName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager obj = (FxManager)o;
			string ret = obj.MidLevelEffectPoolName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MidLevelEffectPoolName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UISpecialEffectPostFixName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager obj = (FxManager)o;
			string ret = obj.UISpecialEffectPostFixName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UISpecialEffectPostFixName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mIsOnlyChangeSceneRelease(IntPtr L)
	{
		try
		{
			// The flag is static, so no receiver is read from the stack and the value is the same
			// for every FxManager.
			LuaDLL.lua_pushboolean(L, FxManager.mIsOnlyChangeSceneRelease);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FakeGameObjectName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager obj = (FxManager)o;
			// A setter writes nothing back to Lua, so it returns 0 results.
			string arg0 = ToLua.CheckString(L, 2);
			obj.FakeGameObjectName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index FakeGameObjectName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_HighLevelEffectPostFixName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager obj = (FxManager)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.HighLevelEffectPostFixName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HighLevelEffectPostFixName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MidLevelEffectPostFixName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager obj = (FxManager)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.MidLevelEffectPostFixName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MidLevelEffectPostFixName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_HighLevelEffectPoolName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager obj = (FxManager)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.HighLevelEffectPoolName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HighLevelEffectPoolName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MidLevelEffectPoolName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager obj = (FxManager)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.MidLevelEffectPoolName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MidLevelEffectPoolName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UISpecialEffectPostFixName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager obj = (FxManager)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.UISpecialEffectPostFixName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UISpecialEffectPostFixName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mIsOnlyChangeSceneRelease(IntPtr L)
	{
		try
		{
			// The new value is read from entry 2 because entry 1 holds the object being indexed,
			// which this static setter does not use.
			FxManager.mIsOnlyChangeSceneRelease = LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushed by GetClassType to give Lua the System.Type of FxManager.
	/// </summary>
	static Type classType = typeof(FxManager);
}
