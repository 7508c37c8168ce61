/// <summary>
/// Makes the UI.ButtonLuaListener component usable from Lua. Register creates a Lua class deriving
/// from MonoBehaviour and attaches a static Get lookup, five pointer-event methods, equality and
/// tostring metamethods and GetClassType. It also adds getter/setter pairs for eight LuaFunction
/// callback fields and the float longPressDuration. Every callback reads arguments from the Lua
/// stack, converts them to C# objects, calls or accesses the component, pushes any result and
/// returns how many values it pushed. Exceptions are caught inside each callback and handed to
/// toluaL_exception, so C# failures surface as Lua errors.
/// </summary>
public class UI_ButtonLuaListenerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Everything registered between BeginClass and EndClass is attached to this class, and the
		// string is the class name Lua code sees.
		L.BeginClass(typeof(UI.ButtonLuaListener), typeof(UnityEngine.MonoBehaviour), "ButtonLuaListener");
		L.RegFunction("Get", new LuaInterface.LuaCSFunction(Get));
		L.RegFunction("OnPointerClick", new LuaInterface.LuaCSFunction(OnPointerClick));
		L.RegFunction("OnPointerDown", new LuaInterface.LuaCSFunction(OnPointerDown));
		L.RegFunction("OnPointerUp", new LuaInterface.LuaCSFunction(OnPointerUp));
		L.RegFunction("OnPointerEnter", new LuaInterface.LuaCSFunction(OnPointerEnter));
		L.RegFunction("OnPointerExit", new LuaInterface.LuaCSFunction(OnPointerExit));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar pairs a getter and a setter under one field name. A Lua read or an assignment
		// such as listener.onClick = fn is routed to the matching get_ or set_ method below.
		L.RegVar("onPointerEnter", new LuaInterface.LuaCSFunction(get_onPointerEnter), new LuaInterface.LuaCSFunction(set_onPointerEnter));
		L.RegVar("onPointerExit", new LuaInterface.LuaCSFunction(get_onPointerExit), new LuaInterface.LuaCSFunction(set_onPointerExit));
		L.RegVar("onClickDown", new LuaInterface.LuaCSFunction(get_onClickDown), new LuaInterface.LuaCSFunction(set_onClickDown));
		L.RegVar("onClickUp", new LuaInterface.LuaCSFunction(get_onClickUp), new LuaInterface.LuaCSFunction(set_onClickUp));
		L.RegVar("onClick", new LuaInterface.LuaCSFunction(get_onClick), new LuaInterface.LuaCSFunction(set_onClick));
		L.RegVar("onDblClick", new LuaInterface.LuaCSFunction(get_onDblClick), new LuaInterface.LuaCSFunction(set_onDblClick));
		L.RegVar("onLongPress", new LuaInterface.LuaCSFunction(get_onLongPress), new LuaInterface.LuaCSFunction(set_onLongPress));
		L.RegVar("onLongPressUp", new LuaInterface.LuaCSFunction(get_onLongPressUp), new LuaInterface.LuaCSFunction(set_onLongPressUp));
		L.RegVar("longPressDuration", new LuaInterface.LuaCSFunction(get_longPressDuration), new LuaInterface.LuaCSFunction(set_longPressDuration));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// Pushes the cached System.Type and returns 1, the number of values left on the Lua stack for
	/// the caller.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Lua entry for the static ButtonLuaListener.Get. It chooses between the GameObject and
	/// Component overloads by argument count and runtime type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Get(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments. Get is static, so there is no self slot,
			// and exactly one argument is expected.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The GameObject overload is tested first. For example, a GameObject argument takes
			// this branch, while a Transform, which is a Component, falls through to the next one.
			if (count == 1 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.GameObject>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				UI.ButtonLuaListener o = UI.ButtonLuaListener.Get(arg0);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 1 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Component>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				UI.ButtonLuaListener o = UI.ButtonLuaListener.Get(arg0);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			// Reached for any other count or type, including zero or two arguments. luaL_throw
			// raises a Lua error with this message instead of returning values.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UI.ButtonLuaListener.Get");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Lets Lua call the component's click handler directly with a PointerEventData. The four
	/// pointer wrappers below have the same shape and differ only in the method they call.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerClick(System.IntPtr L)
	{
		try
		{
			// The count of 2 includes the listener itself as argument 1, matching a call such as
			// listener:OnPointerClick(eventData). Any other count throws before any conversion
			// happens.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckObject tests each slot against the expected type, and a mismatch throws into
			// the catch below.
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)LuaInterface.ToLua.CheckObject<UI.ButtonLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerClick(arg0);
			// No values are pushed, so the Lua call yields nothing.
			return 0;
		}
		catch (System.Exception e)
		{
			// toluaL_exception turns the caught exception into a Lua error, and its return value
			// is passed straight back as this callback's result.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as OnPointerClick, forwarding to the component's OnPointerDown.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerDown(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)LuaInterface.ToLua.CheckObject<UI.ButtonLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerDown(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as OnPointerClick, forwarding to the component's OnPointerUp.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerUp(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)LuaInterface.ToLua.CheckObject<UI.ButtonLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerUp(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as OnPointerClick, forwarding to the component's OnPointerEnter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerEnter(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)LuaInterface.ToLua.CheckObject<UI.ButtonLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerEnter(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as OnPointerClick, forwarding to the component's OnPointerExit.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerExit(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)LuaInterface.ToLua.CheckObject<UI.ButtonLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerExit(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backs Lua's == operator between two ButtonLuaListener values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check here. An argument that is not a UnityEngine.Object makes
			// the cast throw, and the catch turns that into a Lua error.
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, so a destroyed listener compares equal to
			// nil, and two wrappers of the same live component compare true.
			bool o = obj == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter for onPointerEnter. Argument 1 is the listener; the stored LuaFunction is pushed and
	/// 1 is returned.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onPointerEnter(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass the value read from slot 1 to
		// toluaL_exception along with the nil-index message. It stays null if ToObject itself
		// threw.
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// If slot 1 held nothing, this field access throws NullReferenceException. Any other
			// object type throws InvalidCastException. Both end up in the catch.
			LuaInterface.LuaFunction ret = ((UI.ButtonLuaListener)o).onPointerEnter;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onPointerEnter on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as get_onPointerEnter, for the onPointerExit field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onPointerExit(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.ButtonLuaListener)o).onPointerExit;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onPointerExit on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as get_onPointerEnter, for the onClickDown field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onClickDown(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.ButtonLuaListener)o).onClickDown;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClickDown on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as get_onPointerEnter, for the onClickUp field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onClickUp(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.ButtonLuaListener)o).onClickUp;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClickUp on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as get_onPointerEnter, for the onClick field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onClick(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.ButtonLuaListener)o).onClick;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClick on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as get_onPointerEnter, for the onDblClick field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onDblClick(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.ButtonLuaListener)o).onDblClick;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onDblClick on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as get_onPointerEnter, for the onLongPress field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onLongPress(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.ButtonLuaListener)o).onLongPress;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onLongPress on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as get_onPointerEnter, for the onLongPressUp field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onLongPressUp(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.ButtonLuaListener)o).onLongPressUp;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onLongPressUp on a nil value");
		}
	}

	/// <summary>
	/// Reads the float duration. Unlike the callback getters, it pushes a Lua number through
	/// lua_pushnumber, so 0.5f reaches Lua as 0.5.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_longPressDuration(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			float ret = ((UI.ButtonLuaListener)o).longPressDuration;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index longPressDuration on a nil value");
		}
	}

	/// <summary>
	/// Setter for onPointerEnter. The assignment listener.onPointerEnter = fn arrives with the
	/// listener in slot 1 and the new value in slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onPointerEnter(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)o;
			// CheckLuaFunction validates slot 2 before the field is touched. A value it rejects
			// throws before the assignment, so the previous callback stays in place.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			// The field holds a single LuaFunction rather than a list, so assigning twice keeps
			// only the last value.
			obj.onPointerEnter = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onPointerEnter on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as set_onPointerEnter, for onPointerExit.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onPointerExit(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onPointerExit = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onPointerExit on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as set_onPointerEnter, for onClickDown.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onClickDown(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onClickDown = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClickDown on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as set_onPointerEnter, for onClickUp.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onClickUp(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onClickUp = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClickUp on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as set_onPointerEnter, for onClick.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onClick(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onClick = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClick on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as set_onPointerEnter, for onDblClick.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onDblClick(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onDblClick = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onDblClick on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as set_onPointerEnter, for onLongPress.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onLongPress(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onLongPress = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onLongPress on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as set_onPointerEnter, for onLongPressUp.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onLongPressUp(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onLongPressUp = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onLongPressUp on a nil value");
		}
	}

	/// <summary>
	/// Setter for longPressDuration, taking the listener in slot 1 and a number in slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_longPressDuration(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ButtonLuaListener obj = (UI.ButtonLuaListener)o;
			// luaL_checknumber rejects non-numbers and returns a double, which is narrowed to
			// float here. For example, 0.5 stays exact, while 0.1 becomes the nearest float.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// There is no range check, so zero or negative durations are stored as given.
			obj.longPressDuration = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index longPressDuration on a nil value");
		}
	}

	/// <summary>
	/// Cached type that GetClassType returns to Lua.
	/// </summary>
	static System.Type classType = typeof(UI.ButtonLuaListener);
}
