/*
 * Exposes the nested FxManager.ShareTexture type to Lua, pairing a Texture2D with an integer
 * loadingRef. New requires both values, and the other callbacks read or replace either field on an
 * instance passed at stack index 1. Each callback returns the number of values it pushed and turns
 * exceptions into Lua errors.
 */
using UnityEngine;
using LuaInterface;
using System;

public class FxManager_ShareTextureWrap
{
	public static void Register(LuaState L)
	{
		// The Lua class name is ShareTexture rather than the nested C# name, so Lua code refers to
		// it without the FxManager prefix.
		L.BeginClass(typeof(FxManager.ShareTexture), typeof(System.Object), "ShareTexture");
		L.RegFunction("New", _CreateFxManager_ShareTexture);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("tex", get_tex, set_tex);
		L.RegVar("loadingRef", get_loadingRef, set_loadingRef);
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFxManager_ShareTexture(IntPtr L)
	{
		try
		{
		  int count = LuaDLL.lua_gettop(L);

			// Only the two-argument form exists, a Texture2D first and then an integer; any other
			// count raises an error.
			if (count == 2)
			{
				Texture2D arg0 = (Texture2D)ToLua.CheckObject(L, 1, typeof(Texture2D));
				// A fractional number is truncated before it reaches the constructor, so 1.8
				// passes 1.
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				FxManager.ShareTexture obj = new FxManager.ShareTexture(arg0,arg1);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FxManager.ShareTexture.New");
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
	static int get_tex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager.ShareTexture obj = (FxManager.ShareTexture)o;
			Texture2D ret = obj.tex;
			// PushSealed is used because Texture2D is a sealed class, so the exact type is known
			// without checking the runtime type.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index tex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_loadingRef(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager.ShareTexture obj = (FxManager.ShareTexture)o;
			int ret = obj.loadingRef;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loadingRef on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_tex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager.ShareTexture obj = (FxManager.ShareTexture)o;
			// CheckObject with typeof(Texture2D) rejects a value of any other type before the
			// field is replaced.
			Texture2D arg0 = (Texture2D)ToLua.CheckObject(L, 2, typeof(Texture2D));
			obj.tex = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index tex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_loadingRef(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FxManager.ShareTexture obj = (FxManager.ShareTexture)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.loadingRef = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loadingRef on a nil value");
		}
	}

	/// <summary>
	/// Returned by GetClassType as the System.Type of FxManager.ShareTexture.
	/// </summary>
	static Type classType = typeof(FxManager.ShareTexture);
}
