/*
 * Registers UILib.AspectRatioFitter with Lua under the name AspectRatioFitter, with Unity's
 * AspectRatioFitter recorded as its base. It adds only the __eq and __tostring metamethods and
 * GetClassType; no members of its own are bound here.
 */
using System;
using LuaInterface;
using UILib;
using UnityEngine;
using UnityEngine.UI;

public class UILib_AspectRatioFitterWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UILib.AspectRatioFitter), typeof(UnityEngine.UI.AspectRatioFitter), "AspectRatioFitter");
		L.RegFunction("__eq", new LuaCSFunction(UILib_AspectRatioFitterWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegFunction("GetClassType", new LuaCSFunction(UILib_AspectRatioFitterWrap.GetClassType));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, UILib_AspectRatioFitterWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// A non-UnityEngine.Object operand becomes null through `as`, and Unity's == counts a
			// destroyed object as null, so either case can compare equal to nil.
			UnityEngine.Object obj = ToLua.ToObject(L, 1) as UnityEngine.Object;
			UnityEngine.Object obj2 = ToLua.ToObject(L, 2) as UnityEngine.Object;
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

	/// <summary>
	/// Returned by GetClassType.
	/// </summary>
	private static Type classType = typeof(UILib.AspectRatioFitter);
}
