/*
 * Exposes the UI.EventLuaListener component to Lua through the ToLua binding layer. Register must
 * run on a LuaState before any script can use the type. It declares the class with EventTrigger as
 * its base, then binds each static callback below under a Lua name, either as a plain function or
 * as a property backed by a getter and setter pair. Every callback reads its arguments from the
 * Lua stack behind the IntPtr, calls into the listener, pushes any result and returns how many
 * values it pushed. Each catch turns a C# exception into a Lua error instead of letting it leave
 * the callback.
 */
using System;

/// <summary>
/// All members are static and the callbacks are private, so Lua can reach them only through the
/// delegates handed over in Register.
/// </summary>
public class UI_EventLuaListenerWrap
{
	/// <summary>
	/// The registrations belong to the class opened by BeginClass, so every RegFunction and RegVar
	/// call must stay between BeginClass and EndClass. EventTrigger is passed as the base type,
	/// which links this Lua class to its EventTrigger parent.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UI.EventLuaListener), typeof(UnityEngine.EventSystems.EventTrigger), "EventLuaListener");
		// Get is bound as a plain function taking a GameObject or Component, so a script can
		// obtain a listener without already holding one.
		L.RegFunction("Get", new LuaInterface.LuaCSFunction(Get));
		// These entries forward Unity event-system calls. Lua must pass the listener as the first
		// argument, so scripts are expected to use the colon call form, which supplies self.
		L.RegFunction("OnPointerDown", new LuaInterface.LuaCSFunction(OnPointerDown));
		L.RegFunction("OnPointerUp", new LuaInterface.LuaCSFunction(OnPointerUp));
		L.RegFunction("OnPointerClick", new LuaInterface.LuaCSFunction(OnPointerClick));
		L.RegFunction("OnBeginDrag", new LuaInterface.LuaCSFunction(OnBeginDrag));
		L.RegFunction("OnDrag", new LuaInterface.LuaCSFunction(OnDrag));
		L.RegFunction("OnEndDrag", new LuaInterface.LuaCSFunction(OnEndDrag));
		L.RegFunction("OnPointerEnter", new LuaInterface.LuaCSFunction(OnPointerEnter));
		L.RegFunction("OnPointerExit", new LuaInterface.LuaCSFunction(OnPointerExit));
		L.RegFunction("OnScroll", new LuaInterface.LuaCSFunction(OnScroll));
		L.RegFunction("OnSubmit", new LuaInterface.LuaCSFunction(OnSubmit));
		L.RegFunction("OnSelect", new LuaInterface.LuaCSFunction(OnSelect));
		L.RegFunction("OnDeselect", new LuaInterface.LuaCSFunction(OnDeselect));
		L.RegFunction("OnUpdateSelected", new LuaInterface.LuaCSFunction(OnUpdateSelected));
		// __eq and __tostring are Lua metamethods. Binding __eq makes == in Lua compare two
		// wrapped listeners with Unity's object equality rather than Lua's default rule.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter, so the field reads and writes like a Lua
		// property. The string is the name scripts must use, which is why the last one is
		// onUpdateSelect, while the method bound above is OnUpdateSelected.
		L.RegVar("onClickDown", new LuaInterface.LuaCSFunction(get_onClickDown), new LuaInterface.LuaCSFunction(set_onClickDown));
		L.RegVar("onClickUp", new LuaInterface.LuaCSFunction(get_onClickUp), new LuaInterface.LuaCSFunction(set_onClickUp));
		L.RegVar("onClick", new LuaInterface.LuaCSFunction(get_onClick), new LuaInterface.LuaCSFunction(set_onClick));
		L.RegVar("onBeginDrag", new LuaInterface.LuaCSFunction(get_onBeginDrag), new LuaInterface.LuaCSFunction(set_onBeginDrag));
		L.RegVar("onDrag", new LuaInterface.LuaCSFunction(get_onDrag), new LuaInterface.LuaCSFunction(set_onDrag));
		L.RegVar("onEndDrag", new LuaInterface.LuaCSFunction(get_onEndDrag), new LuaInterface.LuaCSFunction(set_onEndDrag));
		L.RegVar("onPointerEnter", new LuaInterface.LuaCSFunction(get_onPointerEnter), new LuaInterface.LuaCSFunction(set_onPointerEnter));
		L.RegVar("onPointerExit", new LuaInterface.LuaCSFunction(get_onPointerExit), new LuaInterface.LuaCSFunction(set_onPointerExit));
		L.RegVar("onScroll", new LuaInterface.LuaCSFunction(get_onScroll), new LuaInterface.LuaCSFunction(set_onScroll));
		L.RegVar("onSubmit", new LuaInterface.LuaCSFunction(get_onSubmit), new LuaInterface.LuaCSFunction(set_onSubmit));
		L.RegVar("onSelect", new LuaInterface.LuaCSFunction(get_onSelect), new LuaInterface.LuaCSFunction(set_onSelect));
		L.RegVar("onDeselect", new LuaInterface.LuaCSFunction(get_onDeselect), new LuaInterface.LuaCSFunction(set_onDeselect));
		L.RegVar("onUpdateSelect", new LuaInterface.LuaCSFunction(get_onUpdateSelect), new LuaInterface.LuaCSFunction(set_onUpdateSelect));
		// Lets scripts obtain the System.Type of the listener, for example to pass to C# APIs that
		// take a Type argument.
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// Read only by GetClassType. Because it is static, the same Type object is shared by every Lua
	/// state that registers this wrapper.
	/// </summary>
	private static Type classType = typeof(UI.EventLuaListener);

	/// <summary>
	/// The attribute marks the method as a callback from native code, which AOT targets such as
	/// IL2CPP need before the Lua runtime can invoke the delegate.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
		// Returning 1 tells Lua that exactly one value, the Type, was pushed.
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Get(System.IntPtr L)
	{
		try
		{
			// Arguments occupy the stack from index 1 upward, so the top index equals the argument
			// count.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The overload is chosen by the runtime type of the single argument. The GameObject
			// test runs first and the Component test second. Example: Get(someButton) with a
			// Button component fails the first test and takes the second branch.
			if (count == 1 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.GameObject>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				// The result of UI.EventLuaListener.Get is pushed unchanged. This wrapper does no
				// lookup or creation of its own.
				UI.EventLuaListener o = UI.EventLuaListener.Get(arg0);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 1 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Component>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				UI.EventLuaListener o = UI.EventLuaListener.Get(arg0);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// Any other call, such as no arguments, two arguments or a number, raises a Lua
				// error naming the method instead of throwing.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UI.EventLuaListener.Get");
			}
		}
		catch (Exception e)
		{
			// Converts any exception from the type checks, the casts or the listener's Get into a
			// Lua error raised in the calling script.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerDown(System.IntPtr L)
	{
		try
		{
			// Exactly two stack values are required: the listener as self and the event data. A
			// dot-form call that passes only the event data fails here.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckObject validates the type at each index before the cast, so a wrong argument is
			// reported as an argument error for that position.
			UI.EventLuaListener obj = (UI.EventLuaListener)LuaInterface.ToLua.CheckObject<UI.EventLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			// Calls the listener's handler directly. This is the same handler the event system
			// reaches through the EventTrigger interfaces, so its effects happen exactly as for
			// real input.
			obj.OnPointerDown(arg0);
			// Returns 0 because nothing is pushed back to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerUp(System.IntPtr L)
	{
		try
		{
			// Same two-argument contract as OnPointerDown: self first, then PointerEventData for
			// the pointer release.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.EventLuaListener obj = (UI.EventLuaListener)LuaInterface.ToLua.CheckObject<UI.EventLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			// Forwards the release data unchanged. The data object is the one Lua supplied and is
			// not copied here.
			obj.OnPointerUp(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerClick(System.IntPtr L)
	{
		try
		{
			// A click needs the same listener and PointerEventData pair. No count other than two
			// is accepted.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.EventLuaListener obj = (UI.EventLuaListener)LuaInterface.ToLua.CheckObject<UI.EventLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerClick(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnBeginDrag(System.IntPtr L)
	{
		try
		{
			// The drag entries below all share this shape and differ only in which listener method
			// receives the data.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.EventLuaListener obj = (UI.EventLuaListener)LuaInterface.ToLua.CheckObject<UI.EventLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			// Begin, drag and end are separate calls. This wrapper does not enforce their order,
			// so Lua may invoke them in any sequence.
			obj.OnBeginDrag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.EventLuaListener obj = (UI.EventLuaListener)LuaInterface.ToLua.CheckObject<UI.EventLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			// Each call forwards one drag step. Repeated calls from Lua each reach the listener's
			// OnDrag.
			obj.OnDrag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnEndDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.EventLuaListener obj = (UI.EventLuaListener)LuaInterface.ToLua.CheckObject<UI.EventLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			// Ends the drag sequence from Lua's side by handing the data to OnEndDrag.
			obj.OnEndDrag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerEnter(System.IntPtr L)
	{
		try
		{
			// Enter and exit take PointerEventData just like the click and drag entries.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.EventLuaListener obj = (UI.EventLuaListener)LuaInterface.ToLua.CheckObject<UI.EventLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			// Forwards hover entry. Pairing it with OnPointerExit is left to the caller.
			obj.OnPointerEnter(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerExit(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.EventLuaListener obj = (UI.EventLuaListener)LuaInterface.ToLua.CheckObject<UI.EventLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			// Forwards hover exit with the same data contract.
			obj.OnPointerExit(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnScroll(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.EventLuaListener obj = (UI.EventLuaListener)LuaInterface.ToLua.CheckObject<UI.EventLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			// Scroll also uses PointerEventData, the type that carries the scroll input.
			obj.OnScroll(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnSubmit(System.IntPtr L)
	{
		try
		{
			// Submit, select, deselect and update-selected take BaseEventData, the base of
			// PointerEventData, rather than pointer-specific data.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.EventLuaListener obj = (UI.EventLuaListener)LuaInterface.ToLua.CheckObject<UI.EventLuaListener>(L, 1);
			UnityEngine.EventSystems.BaseEventData arg0 = (UnityEngine.EventSystems.BaseEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.BaseEventData>(L, 2);
			// Forwards the submit event with the base data.
			obj.OnSubmit(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnSelect(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.EventLuaListener obj = (UI.EventLuaListener)LuaInterface.ToLua.CheckObject<UI.EventLuaListener>(L, 1);
			UnityEngine.EventSystems.BaseEventData arg0 = (UnityEngine.EventSystems.BaseEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.BaseEventData>(L, 2);
			// Forwards selection with the base data.
			obj.OnSelect(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnDeselect(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.EventLuaListener obj = (UI.EventLuaListener)LuaInterface.ToLua.CheckObject<UI.EventLuaListener>(L, 1);
			UnityEngine.EventSystems.BaseEventData arg0 = (UnityEngine.EventSystems.BaseEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.BaseEventData>(L, 2);
			// Forwards deselection with the base data, under the same two-argument rule.
			obj.OnDeselect(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnUpdateSelected(System.IntPtr L)
	{
		try
		{
			// This is the last forwarding entry. It is registered under the name OnUpdateSelected,
			// which differs from the onUpdateSelect property.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.EventLuaListener obj = (UI.EventLuaListener)LuaInterface.ToLua.CheckObject<UI.EventLuaListener>(L, 1);
			UnityEngine.EventSystems.BaseEventData arg0 = (UnityEngine.EventSystems.BaseEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.BaseEventData>(L, 2);
			// Passes the base event data to the listener's update-selected handler.
			obj.OnUpdateSelected(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both operands are read with ToObject without a type check. An operand that is not a
			// UnityEngine.Object makes the cast throw, and the catch turns that into a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This uses Unity's overloaded == for UnityEngine.Object, so it compares the
			// underlying objects. Example: two Lua references to the same listener give true,
			// while the listener and a different component give false.
			bool o = arg0 == arg1;
			// Pushes one boolean, matching the return of 1 that the metamethod needs for its
			// single result.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onClickDown(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass it on. It stays null if the first
		// argument is nil or if the read throws.
		object o = null;

		try
		{
			// ToObject does no type check. A null object makes the field access throw, and a
			// non-listener makes the cast throw; both cases end in the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The field holds a LuaFunction, so a handler assigned through the setter comes back
			// as the same reference.
			LuaInterface.LuaFunction ret = ((UI.EventLuaListener)o).onClickDown;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// Passes the object and a message naming the field along with the exception, so the
			// Lua error can identify which property was being read.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClickDown on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onClickUp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Same read pattern, for the release handler field.
			LuaInterface.LuaFunction ret = ((UI.EventLuaListener)o).onClickUp;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClickUp on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onClick(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Reads the click handler. A nil first argument produces the onClick message in the
			// catch.
			LuaInterface.LuaFunction ret = ((UI.EventLuaListener)o).onClick;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClick on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onBeginDrag(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The drag getters below differ only in the field they read and the field named in
			// their error text.
			LuaInterface.LuaFunction ret = ((UI.EventLuaListener)o).onBeginDrag;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onBeginDrag on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onDrag(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Reads the per-step drag handler.
			LuaInterface.LuaFunction ret = ((UI.EventLuaListener)o).onDrag;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onDrag on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onEndDrag(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Reads the end-of-drag handler.
			LuaInterface.LuaFunction ret = ((UI.EventLuaListener)o).onEndDrag;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onEndDrag on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onPointerEnter(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Reads the hover-entry handler.
			LuaInterface.LuaFunction ret = ((UI.EventLuaListener)o).onPointerEnter;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onPointerEnter on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onPointerExit(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Reads the hover-exit handler.
			LuaInterface.LuaFunction ret = ((UI.EventLuaListener)o).onPointerExit;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onPointerExit on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onScroll(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Reads the scroll handler.
			LuaInterface.LuaFunction ret = ((UI.EventLuaListener)o).onScroll;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onScroll on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onSubmit(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Reads the submit handler.
			LuaInterface.LuaFunction ret = ((UI.EventLuaListener)o).onSubmit;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onSubmit on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onSelect(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Reads the select handler.
			LuaInterface.LuaFunction ret = ((UI.EventLuaListener)o).onSelect;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onSelect on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onDeselect(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Reads the deselect handler.
			LuaInterface.LuaFunction ret = ((UI.EventLuaListener)o).onDeselect;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onDeselect on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onUpdateSelect(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Reads the field behind the onUpdateSelect property, the last getter registered.
			LuaInterface.LuaFunction ret = ((UI.EventLuaListener)o).onUpdateSelect;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onUpdateSelect on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onClickDown(System.IntPtr L)
	{
		// Kept outside the try for the same reason as in the getters: the catch needs the object
		// to build its error.
		object o = null;

		try
		{
			// The object is fetched and cast without a type check. A non-listener first argument
			// throws InvalidCastException inside the try.
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.EventLuaListener obj = (UI.EventLuaListener)o;
			// CheckLuaFunction validates the second argument before the field is touched. A bad
			// value therefore throws first and leaves the previous handler in place.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			// Plain assignment replaces any earlier handler. One function is held per event, so
			// setting it twice keeps only the last one.
			obj.onClickDown = arg0;
			// Returns 0 because a property write yields no Lua values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClickDown on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onClickUp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.EventLuaListener obj = (UI.EventLuaListener)o;
			// Same validate-then-assign order, for the release handler.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onClickUp = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClickUp on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onClick(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.EventLuaListener obj = (UI.EventLuaListener)o;
			// The click handler is checked before assignment, so a failed check keeps the old
			// handler.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onClick = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClick on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onBeginDrag(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.EventLuaListener obj = (UI.EventLuaListener)o;
			// The drag setters below follow the same order, each writing only its own field.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onBeginDrag = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onBeginDrag on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onDrag(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.EventLuaListener obj = (UI.EventLuaListener)o;
			// Replaces the per-step drag handler.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onDrag = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onDrag on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onEndDrag(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.EventLuaListener obj = (UI.EventLuaListener)o;
			// Replaces the end-of-drag handler.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onEndDrag = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onEndDrag on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onPointerEnter(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.EventLuaListener obj = (UI.EventLuaListener)o;
			// Replaces the hover-entry handler.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onPointerEnter = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onPointerEnter on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onPointerExit(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.EventLuaListener obj = (UI.EventLuaListener)o;
			// Replaces the hover-exit handler.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onPointerExit = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onPointerExit on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onScroll(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.EventLuaListener obj = (UI.EventLuaListener)o;
			// Replaces the scroll handler.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onScroll = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onScroll on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onSubmit(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.EventLuaListener obj = (UI.EventLuaListener)o;
			// Replaces the submit handler.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onSubmit = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onSubmit on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onSelect(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.EventLuaListener obj = (UI.EventLuaListener)o;
			// Replaces the select handler.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onSelect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onSelect on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onDeselect(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.EventLuaListener obj = (UI.EventLuaListener)o;
			// Replaces the deselect handler.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onDeselect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onDeselect on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onUpdateSelect(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.EventLuaListener obj = (UI.EventLuaListener)o;
			// This is the last setter. It writes onUpdateSelect, and its catch reports that field
			// name when the object is nil.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onUpdateSelect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onUpdateSelect on a nil value");
		}
	}
}
