/*
 * Exposes AvatarManager to Lua through ToLua, registering it under Singleton<AvatarManager> as its
 * base type. It provides callbacks for the shared instance, for clearing, and for creating and
 * destroying MyAvatar objects. Each callback checks its Lua stack arguments, forwards them to the
 * C# method and reports any exception back to Lua through toluaL_exception.
 */
using LuaInterface;
using System;

public class AvatarManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(AvatarManager), typeof(Singleton<AvatarManager>), "AvatarManager");
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("Clear", Clear);
		L.RegFunction("CreateAvatar", CreateAvatar);
		L.RegFunction("DestroyAvatar", DestroyAvatar);
		L.RegFunction("New", _CreateAvatarManager);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	/// <summary>
	/// New calls the AvatarManager constructor directly and pushes that object, independent of what
	/// GetInstance returns. Any argument makes it raise a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateAvatarManager(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				AvatarManager obj = new AvatarManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: AvatarManager.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	private static Type classType = typeof(AvatarManager);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Requires zero stack values, so it must be called as AvatarManager.GetInstance(); the colon
	/// form passes one value and fails the count check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInstance(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			AvatarManager o = AvatarManager.GetInstance();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AvatarManager obj = (AvatarManager)ToLua.CheckObject<AvatarManager>(L, 1);
			obj.Clear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Picks a CreateAvatar overload by stack size, counting the manager at index 1. Six values map
	/// to the five-parameter overload, seven add a second trailing bool and eight a third, e.g.
	/// mgr:CreateAvatar(model, 3, 4, 1.5, true) gives 6 and takes the first branch. Integer
	/// arguments are truncated from Lua numbers, so 3.9 passes 3, and any other count raises an
	/// error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateAvatar(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 6)
			{
				AvatarManager obj = (AvatarManager)ToLua.CheckObject<AvatarManager>(L, 1);
				ModelObject arg0 = (ModelObject)ToLua.CheckObject<ModelObject>(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
				MyAvatar o = obj.CreateAvatar(arg0, arg1, arg2, arg3, arg4);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 7)
			{
				AvatarManager obj = (AvatarManager)ToLua.CheckObject<AvatarManager>(L, 1);
				ModelObject arg0 = (ModelObject)ToLua.CheckObject<ModelObject>(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
				bool arg5 = LuaDLL.luaL_checkboolean(L, 7);
				MyAvatar o = obj.CreateAvatar(arg0, arg1, arg2, arg3, arg4, arg5);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 8)
			{
				AvatarManager obj = (AvatarManager)ToLua.CheckObject<AvatarManager>(L, 1);
				ModelObject arg0 = (ModelObject)ToLua.CheckObject<ModelObject>(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
				bool arg5 = LuaDLL.luaL_checkboolean(L, 7);
				bool arg6 = LuaDLL.luaL_checkboolean(L, 8);
				MyAvatar o = obj.CreateAvatar(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: AvatarManager.CreateAvatar");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes exactly two stack values, the manager and the MyAvatar to remove, and returns no
	/// results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestroyAvatar(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AvatarManager obj = (AvatarManager)ToLua.CheckObject<AvatarManager>(L, 1);
			MyAvatar arg0 = (MyAvatar)ToLua.CheckObject<MyAvatar>(L, 2);
			obj.DestroyAvatar(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
