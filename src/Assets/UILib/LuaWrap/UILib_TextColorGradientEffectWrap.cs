/*
 * Exposes UILib.TextColorGradientEffect, a BaseMeshEffect subclass, to Lua. Its ModifyMesh
 * overloads are dispatched on the type of the second argument. Its topColor and bottomColor
 * properties move whole Color values between Lua and C#. Because Color is a struct, Lua always
 * works on copies and must assign a color back through a setter for any change to take effect.
 */
using System;
using Object = UnityEngine.Object;

public class UILib_TextColorGradientEffectWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UILib.TextColorGradientEffect), typeof(UnityEngine.UI.BaseMeshEffect), "TextColorGradientEffect");
		L.RegFunction("ModifyMesh", new LuaInterface.LuaCSFunction(ModifyMesh));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("topColor", new LuaInterface.LuaCSFunction(get_topColor), new LuaInterface.LuaCSFunction(set_topColor));
		L.RegVar("bottomColor", new LuaInterface.LuaCSFunction(get_bottomColor), new LuaInterface.LuaCSFunction(set_bottomColor));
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
			// The count includes the receiver, so a valid call has exactly 2 values.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// VertexHelper is checked before Mesh. If argument 2 matches neither type, control
			// falls through to the throw below.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.UI.VertexHelper>(L, 2))
			{
				UILib.TextColorGradientEffect obj = (UILib.TextColorGradientEffect)LuaInterface.ToLua.CheckObject<UILib.TextColorGradientEffect>(L, 1);
				// CheckTypes already confirmed this argument's type, so an unchecked ToObject is
				// used.
				UnityEngine.UI.VertexHelper arg0 = (UnityEngine.UI.VertexHelper)LuaInterface.ToLua.ToObject(L, 2);
				obj.ModifyMesh(arg0);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Mesh>(L, 2))
			{
				UILib.TextColorGradientEffect obj = (UILib.TextColorGradientEffect)LuaInterface.ToLua.CheckObject<UILib.TextColorGradientEffect>(L, 1);
				UnityEngine.Mesh arg0 = (UnityEngine.Mesh)LuaInterface.ToLua.ToObject(L, 2);
				obj.ModifyMesh(arg0);
				return 0;
			}

			// Covers every other arity or argument type, for example a call with three values or a
			// string argument.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UILib.TextColorGradientEffect.ModifyMesh");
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
	private static int get_topColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.TextColorGradientEffect obj = (UILib.TextColorGradientEffect)o;
			// Color is a struct, so the value pushed is a copy. Editing one channel of it in Lua
			// does not change the effect.
			UnityEngine.Color ret = obj.topColor;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index topColor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_bottomColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.TextColorGradientEffect obj = (UILib.TextColorGradientEffect)o;
			UnityEngine.Color ret = obj.bottomColor;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bottomColor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_topColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.TextColorGradientEffect obj = (UILib.TextColorGradientEffect)o;
			// ToColor reads argument 2 as a Color. The whole struct is replaced, so changing one
			// channel from Lua takes a read, an edit and an assignment back.
			UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
			obj.topColor = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index topColor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_bottomColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.TextColorGradientEffect obj = (UILib.TextColorGradientEffect)o;
			// Same conversion as topColor, with bottomColor as the field that receives the value.
			UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
			obj.bottomColor = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bottomColor on a nil value");
		}
	}

	/// <summary>
	/// Pushed by GetClassType.
	/// </summary>
	static Type classType = typeof(UILib.TextColorGradientEffect);
}
