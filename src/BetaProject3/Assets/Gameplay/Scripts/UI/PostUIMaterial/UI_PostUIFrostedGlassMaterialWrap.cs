/*
 * Exposes UI.PostUIFrostedGlassMaterial to Lua as PostUIFrostedGlassMaterial, based on
 * UI.BasePostUIMaterial. Register binds SetValue, equality, string conversion, the scale field and
 * GetClassType to the callbacks below. Lua passes each callback its arguments on the stack at L.
 * The callback converts them, calls the material, and returns the number of values pushed.
 * Exceptions are caught and turned into Lua errors by toluaL_exception.
 */
using System;

public class UI_PostUIFrostedGlassMaterialWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// All registrations between BeginClass and EndClass attach to this class. The
		// BasePostUIMaterial base supplies members not listed here.
		L.BeginClass(typeof(UI.PostUIFrostedGlassMaterial), typeof(UI.BasePostUIMaterial), "PostUIFrostedGlassMaterial");
		L.RegFunction("SetValue", new LuaInterface.LuaCSFunction(UI_PostUIFrostedGlassMaterialWrap.SetValue));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(UI_PostUIFrostedGlassMaterialWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("scale", new LuaInterface.LuaCSFunction(UI_PostUIFrostedGlassMaterialWrap.get_scale), new LuaInterface.LuaCSFunction(UI_PostUIFrostedGlassMaterialWrap.set_scale));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(UI_PostUIFrostedGlassMaterialWrap.GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua code call this method in ahead-of-time builds. It pushes the
	/// cached Type and reports one result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UI_PostUIFrostedGlassMaterialWrap.classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetValue(IntPtr L)
	{
		int result;
		try
		{
			// Expects the receiver and one number, as in glass:SetValue(2). Any other count is
			// rejected.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.PostUIFrostedGlassMaterial postUIFrostedGlassMaterial = (UI.PostUIFrostedGlassMaterial)LuaInterface.ToLua.CheckObject<UI.PostUIFrostedGlassMaterial>(L, 1);
			// luaL_checknumber raises an error for non-numeric values. The double is then narrowed
			// to float.
			float value = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			postUIFrostedGlassMaterial.SetValue(value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// The cast is unchecked. A value that is not a UnityEngine.Object throws, and the
			// catch reports it.
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded == treats a destroyed object as equal to null.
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
	private static int get_scale(IntPtr L)
	{
		// Declared before the try so the catch can pass the receiver and the nil-index message to
		// toluaL_exception.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			float scale = ((UI.PostUIFrostedGlassMaterial)obj).scale;
			// The float is widened to double because Lua numbers are doubles.
			LuaInterface.LuaDLL.lua_pushnumber(L, (double)scale);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index scale on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_scale(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// The receiver is cast without a check, so a nil or mistyped receiver throws and is
			// reported as an error.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UI.PostUIFrostedGlassMaterial postUIFrostedGlassMaterial = (UI.PostUIFrostedGlassMaterial)obj;
			float scale = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			postUIFrostedGlassMaterial.scale = scale;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index scale on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Holds the Type pushed by GetClassType.
	/// </summary>
	private static Type classType = typeof(UI.PostUIFrostedGlassMaterial);
}
