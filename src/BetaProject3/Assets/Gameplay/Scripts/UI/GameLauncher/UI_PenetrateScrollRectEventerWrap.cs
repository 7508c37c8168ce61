/*
 * Exposes UI.PenetrateScrollRectEventer to Lua as the class PenetrateScrollRectEventer, with
 * MonoBehaviour as its base. Register binds three drag handlers, equality, string conversion, the
 * scrollRect field and GetClassType to the static callbacks below. Lua calls each callback with
 * its arguments on the stack at L. The callback forwards them to the component and returns the
 * number of values it pushed. An exception inside a callback is caught and reported to Lua as an
 * error by toluaL_exception.
 */
using System;

public class UI_PenetrateScrollRectEventerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the class that the following registrations attach to, and EndClass
		// closes it. The MonoBehaviour base lets members not listed here resolve through the base
		// class binding.
		L.BeginClass(typeof(UI.PenetrateScrollRectEventer), typeof(UnityEngine.MonoBehaviour), "PenetrateScrollRectEventer");
		L.RegFunction("OnBeginDrag", new LuaInterface.LuaCSFunction(UI_PenetrateScrollRectEventerWrap.OnBeginDrag));
		L.RegFunction("OnDrag", new LuaInterface.LuaCSFunction(UI_PenetrateScrollRectEventerWrap.OnDrag));
		L.RegFunction("OnEndDrag", new LuaInterface.LuaCSFunction(UI_PenetrateScrollRectEventerWrap.OnEndDrag));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(UI_PenetrateScrollRectEventerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Registers scrollRect as a read-write variable. Reads go through get_scrollRect and
		// assignments go through set_scrollRect.
		L.RegVar("scrollRect", new LuaInterface.LuaCSFunction(UI_PenetrateScrollRectEventerWrap.get_scrollRect), new LuaInterface.LuaCSFunction(UI_PenetrateScrollRectEventerWrap.set_scrollRect));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(UI_PenetrateScrollRectEventerWrap.GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// Pushes the cached Type and reports one return value. The attribute lets native Lua code call
	/// this static method in ahead-of-time builds.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UI_PenetrateScrollRectEventerWrap.classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnBeginDrag(IntPtr L)
	{
		int result;
		try
		{
			// Expects the receiver at index 1 and the event data at index 2, as produced by
			// eventer:OnBeginDrag(data). A different argument count or wrong types raise a Lua
			// error through the catch.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.PenetrateScrollRectEventer penetrateScrollRectEventer = (UI.PenetrateScrollRectEventer)LuaInterface.ToLua.CheckObject<UI.PenetrateScrollRectEventer>(L, 1);
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			penetrateScrollRectEventer.OnBeginDrag(eventData);
			// Nothing is pushed, so the Lua caller receives no return values.
			result = 0;
		}
		catch (Exception e)
		{
			// The exception becomes a Lua error, and the value returned by toluaL_exception is
			// returned as the result count.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnDrag(IntPtr L)
	{
		int result;
		try
		{
			// Follows the same argument contract as OnBeginDrag and passes the event data straight
			// to the component's OnDrag.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.PenetrateScrollRectEventer penetrateScrollRectEventer = (UI.PenetrateScrollRectEventer)LuaInterface.ToLua.CheckObject<UI.PenetrateScrollRectEventer>(L, 1);
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			penetrateScrollRectEventer.OnDrag(eventData);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnEndDrag(IntPtr L)
	{
		int result;
		try
		{
			// Follows the same argument contract as the other drag handlers, with a type-checked
			// receiver and event data.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.PenetrateScrollRectEventer penetrateScrollRectEventer = (UI.PenetrateScrollRectEventer)LuaInterface.ToLua.CheckObject<UI.PenetrateScrollRectEventer>(L, 1);
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			penetrateScrollRectEventer.OnEndDrag(eventData);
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
			// Both operands are fetched without a type check and cast to UnityEngine.Object. Any
			// other kind of value throws InvalidCastException, which is reported to Lua.
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's == is used, so a destroyed object equals null. Two wrappers of the same
			// component compare true.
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
	private static int get_scrollRect(IntPtr L)
	{
		// Kept outside the try so the catch can pass the receiver and the nil-index message to
		// toluaL_exception.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// A nil receiver throws on this field access and a wrong type throws on the cast.
			// Either way the catch reports it.
			UILib.ScrollRect scrollRect = ((UI.PenetrateScrollRectEventer)obj).scrollRect;
			// The cast to UnityEngine.Object selects ToLua's Push overload for Unity objects.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)scrollRect);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index scrollRect on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_scrollRect(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// The receiver is cast without a type check, unlike the new value. The value at index
			// 2 goes through CheckObject and must be a UILib.ScrollRect.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UI.PenetrateScrollRectEventer penetrateScrollRectEventer = (UI.PenetrateScrollRectEventer)obj;
			UILib.ScrollRect scrollRect = (UILib.ScrollRect)LuaInterface.ToLua.CheckObject<UILib.ScrollRect>(L, 2);
			penetrateScrollRectEventer.scrollRect = scrollRect;
			// Returns 0 because an assignment leaves nothing on the stack.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index scrollRect on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Holds the Type that GetClassType returns to Lua.
	/// </summary>
	private static Type classType = typeof(UI.PenetrateScrollRectEventer);
}
