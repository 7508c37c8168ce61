/*
 * Exposes UILib.TextBoldEffect, a BaseMeshEffect subclass, to Lua: its two ModifyMesh overloads
 * plus the Alpha and Strength properties. ModifyMesh picks an overload at run time by testing the
 * type of the second stack value. The property accessors convert between Lua numbers and the C#
 * float and int members.
 */
using System;
using Object = UnityEngine.Object;

public class UILib_TextBoldEffectWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Uses BaseMeshEffect as the Lua base class, not the effect's Unity UI component.
		L.BeginClass(typeof(UILib.TextBoldEffect), typeof(UnityEngine.UI.BaseMeshEffect), "TextBoldEffect");
		L.RegFunction("ModifyMesh", new LuaInterface.LuaCSFunction(ModifyMesh));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("Alpha", new LuaInterface.LuaCSFunction(get_Alpha), new LuaInterface.LuaCSFunction(set_Alpha));
		L.RegVar("Strength", new LuaInterface.LuaCSFunction(get_Strength), new LuaInterface.LuaCSFunction(set_Strength));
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
	private static int ModifyMesh(IntPtr L)
	{
		try
		{
			// lua_gettop counts every value on the stack, including the receiver, so 2 means the
			// receiver plus one argument.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// VertexHelper is tested first. The Mesh overload is tried only when argument 2 is not
			// a VertexHelper.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.UI.VertexHelper>(L, 2))
			{
				UILib.TextBoldEffect obj = (UILib.TextBoldEffect)LuaInterface.ToLua.CheckObject<UILib.TextBoldEffect>(L, 1);
				// A plain ToObject is enough here because CheckTypes has already confirmed the
				// type.
				UnityEngine.UI.VertexHelper arg0 = (UnityEngine.UI.VertexHelper)LuaInterface.ToLua.ToObject(L, 2);
				obj.ModifyMesh(arg0);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Mesh>(L, 2))
			{
				UILib.TextBoldEffect obj = (UILib.TextBoldEffect)LuaInterface.ToLua.CheckObject<UILib.TextBoldEffect>(L, 1);
				UnityEngine.Mesh arg0 = (UnityEngine.Mesh)LuaInterface.ToLua.ToObject(L, 2);
				obj.ModifyMesh(arg0);
				return 0;
			}

			// Reached for any other count or argument type. For example, a call with no argument
			// (count 1) or with a number at index 2 ends here with this message.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UILib.TextBoldEffect.ModifyMesh");
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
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
	private static int get_Alpha(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.TextBoldEffect obj = (UILib.TextBoldEffect)o;
			float ret = obj.Alpha;
			// The float widens to a Lua number without loss.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Alpha on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Strength(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.TextBoldEffect obj = (UILib.TextBoldEffect)o;
			int ret = obj.Strength;
			// Pushed as a Lua integer, matching the C# int.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Strength on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Alpha(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.TextBoldEffect obj = (UILib.TextBoldEffect)o;
			// luaL_checknumber raises a Lua error when argument 2 is not a number. The double
			// result is narrowed to float.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Alpha = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Alpha on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Strength(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.TextBoldEffect obj = (UILib.TextBoldEffect)o;
			// The cast truncates toward zero: 2.7 becomes 2 and -1.5 becomes -1. No rounding or
			// range check is done here.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Strength = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Strength on a nil value");
		}
	}

	/// <summary>
	/// Type object returned by GetClassType.
	/// </summary>
	static Type classType = typeof(UILib.TextBoldEffect);
}
