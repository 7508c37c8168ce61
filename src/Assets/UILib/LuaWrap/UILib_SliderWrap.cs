/*
 * Exposes UILib.Slider to Lua on top of the Unity Slider binding. Beyond equality, string
 * conversion and the type query, it binds one read-write property, OnValueChangeCallback, which
 * holds a Lua function. Lua code can read that function back or replace it through the getter and
 * setter callbacks below.
 */
using System;
using Object = UnityEngine.Object;

public class UILib_SliderWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UILib.Slider), typeof(UnityEngine.UI.Slider), "Slider");
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// The getter and setter pair lets Lua both read and replace the stored Lua callback.
		L.RegVar("OnValueChangeCallback", new LuaInterface.LuaCSFunction(get_OnValueChangeCallback), new LuaInterface.LuaCSFunction(set_OnValueChangeCallback));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(GetClassType));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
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
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_OnValueChangeCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.Slider obj = (UILib.Slider)o;
			// The stored LuaFunction is pushed back as-is, so Lua receives the same function it
			// assigned.
			LuaInterface.LuaFunction ret = obj.OnValueChangeCallback;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The receiver and a nil-target message go to the error report, so a call on a missing
			// slider is described as indexing nil.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnValueChangeCallback on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_OnValueChangeCallback(IntPtr L)
	{
		object o = null;

		try
		{
			// No type check on the receiver. A wrong type fails at the cast, and a nil receiver
			// fails at the assignment.
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.Slider obj = (UILib.Slider)o;
			// Argument 2 must pass CheckLuaFunction before the previous callback is overwritten.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.OnValueChangeCallback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OnValueChangeCallback on a nil value");
		}
	}

	/// <summary>
	/// Pushed by GetClassType.
	/// </summary>
	static Type classType = typeof(UILib.Slider);
}
