/*
 * Exposes UILib.Shadow to Lua as an extension of the Unity Shadow binding. Only equality, string
 * conversion and the type query are registered, with no members of its own.
 */
using System;
using Object = UnityEngine.Object;

public class UILib_ShadowWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UILib.Shadow), typeof(UnityEngine.UI.Shadow), "Shadow");
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(GetClassType));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
		// Returns one value, the cached Type.
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Compares with UnityEngine.Object's ==, so a destroyed object equals nil. Arguments
			// of other types fail the cast and surface as Lua errors.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Type object returned by GetClassType.
	/// </summary>
	static Type classType = typeof(UILib.Shadow);
}
