/*
 * Exposes UI.PenetratePointerEventer to Lua through ToLua. Register builds a Lua class named
 * PenetratePointerEventer with MonoBehaviour as its base. It binds the class's members to the
 * static callbacks below: three pointer handlers, equality, string conversion, the isPenetrateOnce
 * field and GetClassType. Each callback reads its arguments from the Lua stack at L, calls the C#
 * member, and returns how many values it pushed back. A failure inside a callback does not escape
 * as a C# exception. It is turned into a Lua error by toluaL_exception.
 */
using System;

public class UI_PenetratePointerEventerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Passing MonoBehaviour as the base lets Lua look up members not registered here on the
		// base class binding. Every RegFunction and RegVar call must sit between this BeginClass
		// and EndClass to land on this class.
		L.BeginClass(typeof(UI.PenetratePointerEventer), typeof(UnityEngine.MonoBehaviour), "PenetratePointerEventer");
		L.RegFunction("OnPointerDown", new LuaInterface.LuaCSFunction(UI_PenetratePointerEventerWrap.OnPointerDown));
		L.RegFunction("OnPointerUp", new LuaInterface.LuaCSFunction(UI_PenetratePointerEventerWrap.OnPointerUp));
		L.RegFunction("OnPointerClick", new LuaInterface.LuaCSFunction(UI_PenetratePointerEventerWrap.OnPointerClick));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(UI_PenetratePointerEventerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Registers isPenetrateOnce as a field-like variable. A Lua read runs get_isPenetrateOnce
		// and a Lua assignment runs set_isPenetrateOnce.
		L.RegVar("isPenetrateOnce", new LuaInterface.LuaCSFunction(UI_PenetratePointerEventerWrap.get_isPenetrateOnce), new LuaInterface.LuaCSFunction(UI_PenetratePointerEventerWrap.set_isPenetrateOnce));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(UI_PenetratePointerEventerWrap.GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute lets native Lua code call this static method when the
	/// build is compiled ahead of time. The method returns 1 because it leaves exactly one value,
	/// the cached Type, on the stack.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UI_PenetratePointerEventerWrap.classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerDown(IntPtr L)
	{
		int result;
		try
		{
			// Lua method syntax puts the receiver at index 1. A call such as
			// eventer:OnPointerDown(data) therefore has two arguments, and CheckArgsCount rejects
			// any other count. CheckObject rejects values of the wrong type at either index.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.PenetratePointerEventer penetratePointerEventer = (UI.PenetratePointerEventer)LuaInterface.ToLua.CheckObject<UI.PenetratePointerEventer>(L, 1);
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			penetratePointerEventer.OnPointerDown(eventData);
			// Returns 0 because nothing was pushed, so the Lua call yields no values.
			result = 0;
		}
		catch (Exception e)
		{
			// toluaL_exception raises the C# exception as a Lua error. Its return value is passed
			// back in place of a result count.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerUp(IntPtr L)
	{
		int result;
		try
		{
			// Uses the same two-argument check as OnPointerDown. The event data is forwarded
			// unchanged to the component.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.PenetratePointerEventer penetratePointerEventer = (UI.PenetratePointerEventer)LuaInterface.ToLua.CheckObject<UI.PenetratePointerEventer>(L, 1);
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			penetratePointerEventer.OnPointerUp(eventData);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerClick(IntPtr L)
	{
		int result;
		try
		{
			// Uses the same receiver and event-data checks as the other two pointer handlers.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.PenetratePointerEventer penetratePointerEventer = (UI.PenetratePointerEventer)LuaInterface.ToLua.CheckObject<UI.PenetratePointerEventer>(L, 1);
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			penetratePointerEventer.OnPointerClick(eventData);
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
			// ToObject does no type check. A value that is not a UnityEngine.Object makes the cast
			// throw, and the catch turns that into a Lua error.
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==. Two references to one component compare
			// true, and a destroyed component compares equal to null, which is what a Lua nil
			// reads as.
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
	private static int get_isPenetrateOnce(IntPtr L)
	{
		// obj is declared before the try so the catch can pass whatever was read to
		// toluaL_exception along with the nil-index message.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// The receiver is read without a type check. A nil receiver fails on the field read
			// and a value of another type fails on the cast, and both go to the catch.
			bool isPenetrateOnce = ((UI.PenetratePointerEventer)obj).isPenetrateOnce;
			LuaInterface.LuaDLL.lua_pushboolean(L, isPenetrateOnce);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isPenetrateOnce on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isPenetrateOnce(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UI.PenetratePointerEventer penetratePointerEventer = (UI.PenetratePointerEventer)obj;
			// luaL_checkboolean raises a Lua error for a non-boolean value. Assigning nil or a
			// number therefore fails instead of being treated as false.
			bool isPenetrateOnce = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			penetratePointerEventer.isPenetrateOnce = isPenetrateOnce;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isPenetrateOnce on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Holds the Type that GetClassType pushes, so Lua can obtain the System.Type of the wrapped
	/// class.
	/// </summary>
	private static Type classType = typeof(UI.PenetratePointerEventer);
}
