/*
 * Binds the ModelObjectManager singleton to Lua so scripts can create, look up, link and remove
 * model objects. Register declares the type with Singleton<ModelObjectManager> as its base and
 * lists the callable names. Most callbacks follow one shape: check the argument count, fetch the
 * manager from slot 1 with a type-checked CheckObject, and convert the remaining slots. The
 * callback then calls the manager and pushes the results, returning how many it pushed. Overloads
 * are chosen by stack size, and out parameters or extra values become additional Lua return
 * values. Exceptions are converted into Lua errors.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class ModelObjectManagerWrap
{
	/// <summary>
	/// Returned to Lua by GetClassType.
	/// </summary>
	static Type classType = typeof(ModelObjectManager);

	public static void Register(LuaState L)
	{
		// Registering Singleton<ModelObjectManager> as the base lets lookups fall through to that
		// type's bindings.
		L.BeginClass(typeof(ModelObjectManager), typeof(Singleton<ModelObjectManager>), "ModelObjectManager");
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("GetModelObject", GetModelObject);
		L.RegFunction("CreateModelObject", CreateModelObject);
		L.RegFunction("RemoveModelData", RemoveModelData);
		L.RegFunction("CreateDummy", CreateDummy);
		L.RegFunction("AddDelayCallBackModel", AddDelayCallBackModel);
		L.RegFunction("UnLinkGameObject2Model", UnLinkGameObject2Model);
		L.RegFunction("LinkGameObject2Model", LinkGameObject2Model);
		L.RegFunction("GetSceneKeyByObject", GetSceneKeyByObject);
		L.RegFunction("GetModelObjectByObject", GetModelObjectByObject);
		L.RegFunction("GetModelObjectCount", GetModelObjectCount);
		L.RegFunction("GetHitEntitysByScreenPos", GetHitEntitysByScreenPos);
		L.RegFunction("SetModelDefaultResPath", SetModelDefaultResPath);
		L.RegFunction("GetModelMap", GetModelMap);
		// New reaches the public constructor, so Lua can build a separate manager besides the one
		// GetInstance returns.
		L.RegFunction("New", _CreateModelObjectManager);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateModelObjectManager(IntPtr L)
	{
		try
		{
			// The stack size is the Lua argument count; only a call with no arguments builds an
			// instance.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				ModelObjectManager obj = new ModelObjectManager();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any argument at all raises a Lua error instead of constructing.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ModelObjectManager.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetInstance(IntPtr L)
	{
		try
		{
			// Zero arguments are required, so Lua must call this with a dot; a colon call passes
			// self and fails the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ModelObjectManager o = ModelObjectManager.GetInstance();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetModelObject(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckObject verifies that slot 1 really is a ModelObjectManager and raises a Lua
			// error otherwise.
			ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
			// The number is truncated toward zero, so 3.7 becomes key 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			ModelObject o = obj.GetModelObject(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateModelObject(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The count includes self, so 5 means four arguments and the trailing bool defaults to
			// false; 6 supplies it explicitly.
			if (count == 5)
			{
				ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				// The Lua number is cast straight to the enum without a range check, so 99 becomes
				// (EntityType)99.
				EntityType arg1 = (EntityType)(int)LuaDLL.luaL_checknumber(L, 3);
				string arg2 = LuaInterface.ToLua.CheckString(L, 4);
				LuaFunction arg3 = LuaInterface.ToLua.CheckLuaFunction(L, 5);
				// false stands in for the omitted sixth argument, the same value a Lua caller
				// would otherwise pass.
				ModelObject o = obj.CreateModelObject(arg0, arg1, arg2, arg3, false);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 6)
			{
				ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				EntityType arg1 = (EntityType)(int)LuaDLL.luaL_checknumber(L, 3);
				string arg2 = LuaInterface.ToLua.CheckString(L, 4);
				LuaFunction arg3 = LuaInterface.ToLua.CheckLuaFunction(L, 5);
				bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
				ModelObject o = obj.CreateModelObject(arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: ModelObjectManager.CreateModelObject");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveModelData(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// The manager's bool result is handed back to Lua unchanged.
			bool o = obj.RemoveModelData(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateDummy(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
			// The Lua function is passed on as a LuaFunction; nothing is returned to Lua.
			LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.CreateDummy(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddDelayCallBackModel(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.AddDelayCallBackModel(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UnLinkGameObject2Model(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
			// Slot 2 must hold a GameObject; anything else raises a Lua error.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.UnLinkGameObject2Model(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LinkGameObject2Model(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.LinkGameObject2Model(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSceneKeyByObject(IntPtr L)
	{
		try
		{
			// Three slots are required although only two are read: slot 3 is a placeholder for the
			// out parameter and is ignored.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			int arg1;
			bool o = obj.GetSceneKeyByObject(arg0, out arg1);
			LuaDLL.lua_pushboolean(L, o);
			// The out key is pushed after the bool even when the lookup reports false, so Lua
			// always receives two values.
			LuaDLL.lua_pushinteger(L, arg1);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetModelObjectByObject(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			ModelObject o = obj.GetModelObjectByObject(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetModelObjectCount(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
			int o = obj.GetModelObjectCount();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetHitEntitysByScreenPos(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
			// The screen position is read from slot 2 as a Vector3.
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			// Slot 3 must be a Lua array of numbers, converted into an int[] filter.
			int[] arg1 = LuaInterface.ToLua.CheckNumberArray<int>(L, 3);
			int[] o = obj.GetHitEntitysByScreenPos(arg0, arg1);
			// The hit array is pushed first.
			LuaInterface.ToLua.Push(L, o);
            int num = o.Length;
            // The array length is pushed as a second result, so Lua gets both the hits and their
            // count, for example {5, 9} and 2.
            LuaScriptMgr.Push(L, num);
            return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetModelDefaultResPath(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.SetModelDefaultResPath(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetModelMap(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ModelObjectManager obj = (ModelObjectManager)LuaInterface.ToLua.CheckObject<ModelObjectManager>(L, 1);
			Dictionary<int, ModelObject> o = obj.GetModelMap();
			// The dictionary goes to Lua as userdata of its CLR type, not as a Lua table.
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
