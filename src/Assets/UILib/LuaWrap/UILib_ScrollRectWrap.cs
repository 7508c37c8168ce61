/*
 * Exposes UILib.ScrollRect to Lua scripts through tolua-style bindings. Register builds the Lua
 * class and ties each Lua-visible name to one of the static callbacks below. Each callback reads
 * its arguments from the Lua stack at L, calls the C# member, pushes any result, and returns how
 * many values it pushed. An exception inside a callback is turned into a Lua error so that it does
 * not cross back into native code.
 */
using System;
using Object = UnityEngine.Object;

public class UILib_ScrollRectWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Names UnityEngine.UI.ScrollRect as the base of this Lua class, so this class extends the
		// Unity type's binding instead of standing alone.
		L.BeginClass(typeof(UILib.ScrollRect), typeof(UnityEngine.UI.ScrollRect), "ScrollRect");
		L.RegFunction("OnBeginDrag", new LuaInterface.LuaCSFunction(OnBeginDrag));
		L.RegFunction("OnEndDrag", new LuaInterface.LuaCSFunction(OnEndDrag));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("onMoveCallback", new LuaInterface.LuaCSFunction(get_onMoveCallback), new LuaInterface.LuaCSFunction(set_onMoveCallback));
		// Passing null as the setter makes IsDraging read-only from Lua, because no setter
		// callback is registered for it.
		L.RegVar("IsDraging", new LuaInterface.LuaCSFunction(get_IsDraging), null);
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(GetClassType));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		// Pushes the cached classType field and reports one return value.
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnBeginDrag(IntPtr L)
	{
		try
		{
			// Exactly two stack values are required: the receiver at index 1, which colon-call
			// syntax supplies, and the pointer event data at index 2. Any other count throws, and
			// the catch block reports it as a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckObject validates the receiver's type here, unlike the plain ToObject casts in
			// the property accessors further down.
			UILib.ScrollRect obj = (UILib.ScrollRect)LuaInterface.ToLua.CheckObject<UILib.ScrollRect>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnBeginDrag(arg0);
			// Zero results, because the C# method returns void.
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnEndDrag(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UILib.ScrollRect obj = (UILib.ScrollRect)LuaInterface.ToLua.CheckObject<UILib.ScrollRect>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnEndDrag(arg0);
			return 0;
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
			// Uses UnityEngine.Object's overloaded ==, so a destroyed object compares equal to
			// nil. An argument that is not a UnityEngine.Object fails the cast and becomes a Lua
			// error.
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
	private static int get_onMoveCallback(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does no type check. A receiver of the wrong type fails at the cast below,
			// and a nil receiver becomes null, so the member access throws.
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.ScrollRect obj = (UILib.ScrollRect)o;
			LuaInterface.LuaFunction ret = obj.onMoveCallback;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The receiver and a nil-target message are passed so that the error report can
			// account for a missing receiver.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onMoveCallback on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_IsDraging(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.ScrollRect obj = (UILib.ScrollRect)o;
			bool ret = obj.IsDraging;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsDraging on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onMoveCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.ScrollRect obj = (UILib.ScrollRect)o;
			// Argument 2 is validated as a Lua function before the stored callback is replaced.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onMoveCallback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onMoveCallback on a nil value");
		}
	}

	/// <summary>
	/// Type object pushed by GetClassType. It is set once when the class loads.
	/// </summary>
	static Type classType = typeof(UILib.ScrollRect);
}
