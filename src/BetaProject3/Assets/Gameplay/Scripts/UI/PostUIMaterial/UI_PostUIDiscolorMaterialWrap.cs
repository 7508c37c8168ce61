/*
 * Exposes UI.PostUIDiscolorMaterial to Lua as PostUIDiscolorMaterial, with UI.BasePostUIMaterial
 * as its base. Register binds SetValue, equality, string conversion, the scale field and
 * GetClassType to the static callbacks below. Each callback converts Lua arguments to C# types,
 * calls the material, and returns the count of values it pushed. Any exception is turned into a
 * Lua error by toluaL_exception.
 */
using System;

public class UI_PostUIDiscolorMaterialWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Naming BasePostUIMaterial as the base lets Lua find members registered for that class
		// through this one. All registrations must come between BeginClass and EndClass.
		L.BeginClass(typeof(UI.PostUIDiscolorMaterial), typeof(UI.BasePostUIMaterial), "PostUIDiscolorMaterial");
		L.RegFunction("SetValue", new LuaInterface.LuaCSFunction(UI_PostUIDiscolorMaterialWrap.SetValue));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(UI_PostUIDiscolorMaterialWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("scale", new LuaInterface.LuaCSFunction(UI_PostUIDiscolorMaterialWrap.get_scale), new LuaInterface.LuaCSFunction(UI_PostUIDiscolorMaterialWrap.set_scale));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(UI_PostUIDiscolorMaterialWrap.GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua code call this static method in ahead-of-time builds. The
	/// method returns 1 for the single Type value it pushes.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UI_PostUIDiscolorMaterialWrap.classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetValue(IntPtr L)
	{
		int result;
		try
		{
			// The two arguments are the receiver and the value, as in material:SetValue(0.5). Any
			// other count raises an error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.PostUIDiscolorMaterial postUIDiscolorMaterial = (UI.PostUIDiscolorMaterial)LuaInterface.ToLua.CheckObject<UI.PostUIDiscolorMaterial>(L, 1);
			// Lua numbers are doubles, and narrowing to float loses precision. For example, 0.1
			// arrives as 0.100000001490116.
			float value = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			postUIDiscolorMaterial.SetValue(value);
			result = 0;
		}
		catch (Exception e)
		{
			// Reports the exception to Lua as an error and returns the value toluaL_exception
			// gives back.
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
			// The operands are not type-checked. A non-Unity value makes the cast throw, and the
			// catch reports that.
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
		// Declared before the try so the catch can include the receiver when it reports the
		// nil-index message.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			float scale = ((UI.PostUIDiscolorMaterial)obj).scale;
			// The float is widened to double for Lua. This is exact, but it shows float rounding,
			// for example 0.1f reads back as 0.100000001490116.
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
			// The receiver is cast without a type check, so a nil receiver or wrong type throws.
			// The new value must be a number, or luaL_checknumber raises an error.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UI.PostUIDiscolorMaterial postUIDiscolorMaterial = (UI.PostUIDiscolorMaterial)obj;
			float scale = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			postUIDiscolorMaterial.scale = scale;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index scale on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Holds the Type that GetClassType pushes.
	/// </summary>
	private static Type classType = typeof(UI.PostUIDiscolorMaterial);
}
