/*
 * Exposes UI.PostUIGrayMaterial to Lua as PostUIGrayMaterial, based on UI.BasePostUIMaterial.
 * Register binds equality, string conversion, GetClassType and the luminance field, and registers
 * no methods of this class. The luminance getter and setter move the value between a Lua double
 * and the C# float. Any failure is raised in Lua as an error.
 */
using System;

public class UI_PostUIGrayMaterialWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Registrations up to EndClass attach to this class. Other members come from the
		// BasePostUIMaterial binding.
		L.BeginClass(typeof(UI.PostUIGrayMaterial), typeof(UI.BasePostUIMaterial), "PostUIGrayMaterial");
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(UI_PostUIGrayMaterialWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("luminance", new LuaInterface.LuaCSFunction(UI_PostUIGrayMaterialWrap.get_luminance), new LuaInterface.LuaCSFunction(UI_PostUIGrayMaterialWrap.set_luminance));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(UI_PostUIGrayMaterialWrap.GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua code call this method in ahead-of-time builds. It returns 1
	/// for the pushed Type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UI_PostUIGrayMaterialWrap.classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// The operands are cast without a type check, so a non-Unity value throws and is
			// reported.
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's == treats a destroyed object as equal to null.
			bool b = obj == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_luminance(IntPtr L)
	{
		// Declared outside the try so the catch can include the receiver with the nil-index
		// message.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			float luminance = ((UI.PostUIGrayMaterial)obj).luminance;
			// The float is widened to a Lua double. For example, 0.3f reads back as
			// 0.300000011920929.
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)luminance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index luminance on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_luminance(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UI.PostUIGrayMaterial postUIGrayMaterial = (UI.PostUIGrayMaterial)obj;
			// A non-number raises an error, and a number is narrowed to float before the
			// assignment.
			float luminance = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			postUIGrayMaterial.luminance = luminance;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index luminance on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Holds the Type returned by GetClassType.
	/// </summary>
	private static Type classType = typeof(UI.PostUIGrayMaterial);
}
