/*
 * Exposes the PlanarReflection component to Lua as a MonoBehaviour subclass, with Unity object
 * equality for ==, tostring support and a sharedMaterial property. The equality and property
 * callbacks read their objects from the Lua stack and report C# exceptions as Lua errors.
 * GetClassType lets Lua fetch the System.Type.
 */
using System;
using LuaInterface;
using UnityEngine;

public partial class PlanarReflectionWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(PlanarReflection), typeof(MonoBehaviour), "PlanarReflection");
		L.RegFunction("__eq", new LuaCSFunction(PlanarReflectionWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("sharedMaterial", new LuaCSFunction(PlanarReflectionWrap.get_sharedMaterial), new LuaCSFunction(PlanarReflectionWrap.set_sharedMaterial));

        L.RegFunction("GetClassType", new LuaCSFunction(PlanarReflectionWrap.GetClassType));
        L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, PlanarReflectionWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == makes a destroyed PlanarReflection compare equal to null.
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sharedMaterial(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// If index 1 holds nil, reading sharedMaterial throws inside the try. The catch then
			// passes obj and a message naming sharedMaterial to toluaL_exception.
			obj = ToLua.ToObject(L, 1);
			PlanarReflection planarReflection = (PlanarReflection)obj;
			Material o = planarReflection.sharedMaterial;
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index sharedMaterial on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Cached Type that GetClassType pushes on every call.
	/// </summary>
	private static Type classType = typeof(PlanarReflection);
}
