/*
 * Exposes GraphicColorGradientEffect to Lua under that name, with BaseMeshEffect recorded as its
 * base. It binds ModifyMesh, the __eq and __tostring metamethods, GetClassType, and four
 * properties: type, gradientAdjust, startColor and endColor. Each property has a getter that
 * pushes one value and a setter that reads the new value from stack index 2 and pushes nothing.
 * The accessors read the instance with ToObject rather than a checked read, so a nil or
 * wrong-typed receiver surfaces as an exception. The catch turns that exception into a Lua error
 * naming the property.
 */
using System;
using LuaInterface;
using UILib;
using UnityEngine;
using UnityEngine.UI;

public class UILib_GraphicColorGradientEffectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(GraphicColorGradientEffect), typeof(UnityEngine.UI.BaseMeshEffect), "GraphicColorGradientEffect");
		L.RegFunction("ModifyMesh", new LuaCSFunction(UILib_GraphicColorGradientEffectWrap.ModifyMesh));
		L.RegFunction("__eq", new LuaCSFunction(UILib_GraphicColorGradientEffectWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar pairs a getter and a setter under one field name, so reading or assigning the
		// field from Lua routes through the matching get_ or set_ callback.
		L.RegVar("type", new LuaCSFunction(UILib_GraphicColorGradientEffectWrap.get_type), new LuaCSFunction(UILib_GraphicColorGradientEffectWrap.set_type));
		L.RegVar("gradientAdjust", new LuaCSFunction(UILib_GraphicColorGradientEffectWrap.get_gradientAdjust), new LuaCSFunction(UILib_GraphicColorGradientEffectWrap.set_gradientAdjust));
		L.RegVar("startColor", new LuaCSFunction(UILib_GraphicColorGradientEffectWrap.get_startColor), new LuaCSFunction(UILib_GraphicColorGradientEffectWrap.set_startColor));
		L.RegVar("endColor", new LuaCSFunction(UILib_GraphicColorGradientEffectWrap.get_endColor), new LuaCSFunction(UILib_GraphicColorGradientEffectWrap.set_endColor));
		L.RegFunction("GetClassType", new LuaCSFunction(UILib_GraphicColorGradientEffectWrap.GetClassType));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, UILib_GraphicColorGradientEffectWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ModifyMesh(IntPtr L)
	{
		int result;
		try
		{
			// Both overloads take two arguments, so the type at index 2 decides. VertexHelper is
			// tested first, then Mesh; anything else, or a count other than two, raises the
			// invalid-arguments error.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2 && TypeChecker.CheckTypes<VertexHelper>(L, 2))
			{
				GraphicColorGradientEffect graphicColorGradientEffect = (GraphicColorGradientEffect)ToLua.CheckObject<GraphicColorGradientEffect>(L, 1);
				// The type was already confirmed by CheckTypes, so an unchecked ToObject and a
				// cast are enough here.
				VertexHelper vh = (VertexHelper)ToLua.ToObject(L, 2);
				graphicColorGradientEffect.ModifyMesh(vh);
				result = 0;
			}
			else if (num == 2 && TypeChecker.CheckTypes<Mesh>(L, 2))
			{
				GraphicColorGradientEffect graphicColorGradientEffect2 = (GraphicColorGradientEffect)ToLua.CheckObject<GraphicColorGradientEffect>(L, 1);
				Mesh mesh = (Mesh)ToLua.ToObject(L, 2);
				graphicColorGradientEffect2.ModifyMesh(mesh);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: UILib.GraphicColorGradientEffect.ModifyMesh");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Operands that are not UnityEngine.Object become null through `as`, and Unity's ==
			// treats destroyed objects as null, so a destroyed effect compares equal to nil.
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

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_type(IntPtr L)
	{
		// Declared outside the try so the catch can pass it to toluaL_exception. If ToObject
		// returned nil it is still null there, and the cast below throws on member access, which
		// is what leads to the nil-index message.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			GraphicColorGradientEffect.DirectionType directionType = ((GraphicColorGradientEffect)obj).type;
			// Pushes the DirectionType enum value back to Lua as the single return value.
			ToLua.Push(L, directionType);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index type on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_gradientAdjust(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float gradientAdjust = ((GraphicColorGradientEffect)obj).gradientAdjust;
			// The float is widened to double because Lua numbers are doubles.
			LuaDLL.lua_pushnumber(L, (double)gradientAdjust);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index gradientAdjust on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_startColor(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// Color is a struct, so the value pushed is a copy; changing it in Lua does not touch
			// the component until it is assigned back through set_startColor.
			UnityEngine.Color startColor = ((GraphicColorGradientEffect)obj).startColor;
			ToLua.Push(L, startColor);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index startColor on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_endColor(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// Also a struct copy; write it back through set_endColor for the change to take
			// effect.
			UnityEngine.Color endColor = ((GraphicColorGradientEffect)obj).endColor;
			ToLua.Push(L, endColor);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index endColor on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_type(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			GraphicColorGradientEffect graphicColorGradientEffect = (GraphicColorGradientEffect)obj;
			// The Lua number is truncated to int and cast to the enum with no check against its
			// defined members, so 1.7 becomes member value 1 and an undefined integer is stored as
			// is.
			GraphicColorGradientEffect.DirectionType type = (GraphicColorGradientEffect.DirectionType)((int)LuaDLL.luaL_checknumber(L, 2));
			graphicColorGradientEffect.type = type;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index type on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_gradientAdjust(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			GraphicColorGradientEffect graphicColorGradientEffect = (GraphicColorGradientEffect)obj;
			// Narrowed from double to float, so very precise Lua values lose precision.
			float gradientAdjust = (float)LuaDLL.luaL_checknumber(L, 2);
			graphicColorGradientEffect.gradientAdjust = gradientAdjust;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index gradientAdjust on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_startColor(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			GraphicColorGradientEffect graphicColorGradientEffect = (GraphicColorGradientEffect)obj;
			// ToColor converts the Lua value at index 2 into a UnityEngine.Color; the setter then
			// assigns it to the component.
			UnityEngine.Color startColor = ToLua.ToColor(L, 2);
			graphicColorGradientEffect.startColor = startColor;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index startColor on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_endColor(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			GraphicColorGradientEffect graphicColorGradientEffect = (GraphicColorGradientEffect)obj;
			// Same conversion as set_startColor, applied to the end color.
			UnityEngine.Color endColor = ToLua.ToColor(L, 2);
			graphicColorGradientEffect.endColor = endColor;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index endColor on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returned by GetClassType.
	/// </summary>
	private static Type classType = typeof(GraphicColorGradientEffect);
}
