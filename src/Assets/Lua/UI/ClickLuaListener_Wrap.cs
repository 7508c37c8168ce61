/// <summary>
/// Exposes UI.ClickLuaListener to Lua through the LuaInterface binding layer. Register builds the
/// Lua class table for a LuaState and maps each Lua-visible name to one of the static callbacks
/// below. Every callback receives the raw Lua state, reads its arguments from stack slots 1 and 2,
/// calls the matching listener member and returns how many values it pushed back. Method wrappers
/// check argument counts and types before calling. Property getters and setters instead resolve
/// slot 1 with ToObject and cast it, so a nil or wrong receiver goes through the catch with a
/// message for that property. The static classType field is the only shared state.
/// </summary>
public class UI_ClickLuaListenerWrap
{
	/// <summary>
	/// Must run before Lua code uses ClickLuaListener. Every registration sits between BeginClass
	/// and EndClass, so a new member needs a RegFunction or RegVar call inside that pair and a
	/// matching static callback.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Passing MonoBehaviour as the base type links this class table to that type's table, so
		// names not registered here resolve through the base.
		L.BeginClass(typeof(UI.ClickLuaListener), typeof(UnityEngine.MonoBehaviour), "ClickLuaListener");
		L.RegFunction("Get", Get);
		L.RegFunction("OnPointerClick", OnPointerClick);
		L.RegFunction("OnPointerDown", OnPointerDown);
		L.RegFunction("OnPointerUp", OnPointerUp);
		L.RegFunction("OnPointerEnter", OnPointerEnter);
		L.RegFunction("OnPointerExit", OnPointerExit);
		// __eq is the Lua metamethod behind ==, so comparing two listeners in Lua runs
		// op_Equality.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter, so Lua reads and assigns these members with
		// field syntax such as listener.onClick = fn.
		L.RegVar("onPointerEnter", get_onPointerEnter, set_onPointerEnter);
		L.RegVar("onPointerExit", get_onPointerExit, set_onPointerExit);
		L.RegVar("onClickDown", get_onClickDown, set_onClickDown);
		L.RegVar("onClickUp", get_onClickUp, set_onClickUp);
		L.RegVar("onClick", get_onClick, set_onClick);
		L.RegVar("onDblClick", get_onDblClick, set_onDblClick);
		L.RegVar("onLongPress", get_onLongPress, set_onLongPress);
		L.RegVar("onLongPressUp", get_onLongPressUp, set_onLongPressUp);
		// This is the only numeric member. Its accessors push and check raw numbers instead of
		// converting LuaFunction values.
		L.RegVar("longPressDuration", get_longPressDuration, set_longPressDuration);
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	/// <summary>
	/// Pushes the cached System.Type of the wrapped class as its single result, hence the return of
	/// 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Initialised once when the wrapper type is first used. GetClassType is its only reader.
	/// </summary>
	static System.Type classType = typeof(UI.ClickLuaListener);

	/// <summary>
	/// Lua-callable form of the static ClickLuaListener.Get. It accepts exactly one argument that
	/// is either a GameObject or a Component and pushes whatever the C# Get returns for it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Get(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments on the stack. A call with zero or two
			// arguments matches neither branch and reaches the throw below.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// GameObject is tested first and Component second. The two types are unrelated in
			// Unity's hierarchy, so a value matches at most one branch; a Transform, for example,
			// takes the Component branch.
			if (count == 1 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.GameObject>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				UI.ClickLuaListener o = UI.ClickLuaListener.Get(arg0);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 1 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Component>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)LuaInterface.ToLua.ToObject(L, 1);
				UI.ClickLuaListener o = UI.ClickLuaListener.Get(arg0);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			// Reached when the count is wrong or slot 1 is neither type, such as a string or a
			// number. It raises a Lua error that names the C# method.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UI.ClickLuaListener.Get");
		}
		catch (System.Exception e)
		{
			// Exceptions from the C# call are turned into a Lua error here rather than escaping
			// the native callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Lets Lua forward a pointer event by hand. It is called with colon syntax, as
	/// listener:OnPointerClick(eventData), so slot 1 holds the listener and slot 2 the event data.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerClick(System.IntPtr L)
	{
		try
		{
			// Exactly two arguments are required: the receiver plus the event. Calling with dot
			// syntax passes only one argument and fails here.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckObject verifies the type in each slot, unlike the property accessors below,
			// which use a plain cast.
			UI.ClickLuaListener obj = (UI.ClickLuaListener)LuaInterface.ToLua.CheckObject<UI.ClickLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerClick(arg0);
			// Returns 0 because nothing is pushed back to Lua.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerDown(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.ClickLuaListener obj = (UI.ClickLuaListener)LuaInterface.ToLua.CheckObject<UI.ClickLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerDown(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerUp(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.ClickLuaListener obj = (UI.ClickLuaListener)LuaInterface.ToLua.CheckObject<UI.ClickLuaListener>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerUp(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerEnter(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.ClickLuaListener obj = (UI.ClickLuaListener)LuaInterface.ToLua.CheckObject<UI.ClickLuaListener>(L, 1);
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
	/// Same two-argument, zero-result pattern as the other pointer methods, forwarding to
	/// OnPointerExit.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerExit(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.ClickLuaListener obj = (UI.ClickLuaListener)LuaInterface.ToLua.CheckObject<UI.ClickLuaListener>(L, 1);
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
	/// Backs the __eq metamethod. Both slots are read with ToObject and cast to UnityEngine.Object,
	/// so any two Unity objects can be compared, not only listeners. A non-Unity value makes the
	/// cast throw, and the catch turns that into a Lua error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, so on the C# side a listener whose native
			// object has been destroyed also compares equal to a null reference.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The getter reads slot 1 as the receiver and pushes the member's current LuaFunction, which
	/// may be null, as the single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onPointerEnter(System.IntPtr L)
	{
		// Declared outside the try so the catch can pass the resolved receiver, still null if slot
		// 1 was nil, to the error handler along with the message for this property.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// If slot 1 was nil, the cast yields null and the member access throws. A receiver of
			// another type throws on the cast itself. Both cases end in the catch.
			LuaInterface.LuaFunction ret = ((UI.ClickLuaListener)o).onPointerEnter;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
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
			LuaInterface.LuaFunction ret = ((UI.ClickLuaListener)o).onPointerExit;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onPointerExit on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onClickDown(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.ClickLuaListener)o).onClickDown;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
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
			LuaInterface.LuaFunction ret = ((UI.ClickLuaListener)o).onClickUp;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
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
			LuaInterface.LuaFunction ret = ((UI.ClickLuaListener)o).onClick;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClick on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onDblClick(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.ClickLuaListener)o).onDblClick;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onDblClick on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onLongPress(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.ClickLuaListener)o).onLongPress;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onLongPress on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_onLongPressUp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.ClickLuaListener)o).onLongPressUp;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onLongPressUp on a nil value");
		}
	}

	/// <summary>
	/// Reads the float duration. lua_pushnumber widens it to a Lua number, so a stored 0.5f reaches
	/// Lua as exactly 0.5.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_longPressDuration(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			float ret = ((UI.ClickLuaListener)o).longPressDuration;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index longPressDuration on a nil value");
		}
	}

	/// <summary>
	/// Setters take the receiver from slot 1 and the new value from slot 2, as in
	/// listener.onPointerEnter = fn. The assignment replaces any previous callback rather than
	/// adding to it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onPointerEnter(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ClickLuaListener obj = (UI.ClickLuaListener)o;
			// CheckLuaFunction validates slot 2 before the field is touched, so a rejected value
			// leaves the old callback in place.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onPointerEnter = arg0;
			return 0;
		}
		catch (System.Exception e)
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
			UI.ClickLuaListener obj = (UI.ClickLuaListener)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onPointerExit = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onPointerExit on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onClickDown(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ClickLuaListener obj = (UI.ClickLuaListener)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onClickDown = arg0;
			return 0;
		}
		catch (System.Exception e)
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
			UI.ClickLuaListener obj = (UI.ClickLuaListener)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onClickUp = arg0;
			return 0;
		}
		catch (System.Exception e)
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
			UI.ClickLuaListener obj = (UI.ClickLuaListener)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onClick = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onClick on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onDblClick(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ClickLuaListener obj = (UI.ClickLuaListener)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.onDblClick = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onDblClick on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onLongPress(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ClickLuaListener obj = (UI.ClickLuaListener)o;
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
	/// As with every setter here, the receiver is cast without a type check, so a non-listener in
	/// slot 1 throws on the cast and is reported through the catch.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_onLongPressUp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ClickLuaListener obj = (UI.ClickLuaListener)o;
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
	/// Numeric setter: slot 2 must be a number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_longPressDuration(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UI.ClickLuaListener obj = (UI.ClickLuaListener)o;
			// luaL_checknumber returns a double, which is narrowed to float. For example, 0.1 from
			// Lua is stored as the nearest float, about 0.100000001. A non-number in slot 2 raises
			// a Lua error, and nothing is assigned.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.longPressDuration = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index longPressDuration on a nil value");
		}
	}
}
