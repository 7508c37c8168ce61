/*
 * Exposes UI.UIVirtualList to Lua. Register builds a Lua class table that maps Lua names to the
 * static functions below. Each function reads its arguments from the Lua stack of the IntPtr
 * state, calls the matching member on the list component, pushes any result and returns how many
 * values it pushed. Method wrappers expect the list itself at stack index 1, which a Lua colon
 * call supplies. Field wrappers come in getter and setter pairs, and two factory functions wrap
 * Lua functions into the list's delegate types. Every wrapper catches C# exceptions and turns them
 * into Lua errors rather than letting them cross back into the Lua C library.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds only static members and no per-list state; every call finds the list it acts on from the
/// Lua stack it is given.
/// </summary>
public class UI_UIVirtualListWrap
{
	/// <summary>
	/// Must run against a LuaState before any Lua script touches UIVirtualList. BeginClass opens
	/// the class table and each RegFunction and RegVar up to EndClass is added to it, so an entry
	/// registered outside that bracket would not belong to this class.
	/// </summary>
	public static void Register(LuaState L)
	{
		// The second type names MonoBehaviour as the base type, and the string is the name Lua
		// scripts use for the class.
		L.BeginClass(typeof(UI.UIVirtualList), typeof(UnityEngine.MonoBehaviour), "UIVirtualList");
		L.RegFunction("RemoveAllChild", new LuaCSFunction(RemoveAllChild));
		L.RegFunction("Clean", new LuaCSFunction(Clean));
		L.RegFunction("Init", new LuaCSFunction(Init));
		L.RegFunction("ResetCellNum", new LuaCSFunction(ResetCellNum));
		L.RegFunction("ReCalVirtualListSize", new LuaCSFunction(ReCalVirtualListSize));
		L.RegFunction("onValueChanged", new LuaCSFunction(onValueChanged));
		L.RegFunction("UpdateCellIndex", new LuaCSFunction(UpdateCellIndex));
		L.RegFunction("TargetJump", new LuaCSFunction(TargetJump));
		L.RegFunction("UpdateItemPosition", new LuaCSFunction(UpdateItemPosition));
		L.RegFunction("AddItem", new LuaCSFunction(AddItem));
		L.RegFunction("DelItem", new LuaCSFunction(DelItem));
		L.RegFunction("UpdateCurrentItem", new LuaCSFunction(UpdateCurrentItem));
		L.RegFunction("GetLocalPositionByIndex", new LuaCSFunction(GetLocalPositionByIndex));
		L.RegFunction("InitMove", new LuaCSFunction(InitMove));
		L.RegFunction("InitMoveData", new LuaCSFunction(InitMoveData));
		L.RegFunction("OnLeftClick", new LuaCSFunction(OnLeftClick));
		L.RegFunction("OnRightClick", new LuaCSFunction(OnRightClick));
		// __eq and __tostring are Lua metamethods: == between two list values in Lua is routed to
		// op_Equality, and tostring goes to the shared ToLua.op_ToString helper.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter under one field name, so reading
		// list.onInitializeItem in Lua runs get_onInitializeItem and assigning to it runs
		// set_onInitializeItem.
		L.RegVar("onInitializeItem", new LuaCSFunction(get_onInitializeItem), new LuaCSFunction(set_onInitializeItem));
		L.RegVar("onDisposeItem", new LuaCSFunction(get_onDisposeItem), new LuaCSFunction(set_onDisposeItem));
		L.RegVar("onClickItem", new LuaCSFunction(get_onClickItem), new LuaCSFunction(set_onClickItem));
		L.RegVar("onGetCellSize", new LuaCSFunction(get_onGetCellSize), new LuaCSFunction(set_onGetCellSize));
		L.RegVar("onMoveCallback", new LuaCSFunction(get_onMoveCallback), new LuaCSFunction(set_onMoveCallback));
		L.RegVar("onMoveEndCallback", new LuaCSFunction(get_onMoveEndCallback), new LuaCSFunction(set_onMoveEndCallback));
		L.RegVar("onResetCellCallback", new LuaCSFunction(get_onResetCellCallback), new LuaCSFunction(set_onResetCellCallback));
		L.RegVar("onDestroyCellCallback", new LuaCSFunction(get_onDestroyCellCallback), new LuaCSFunction(set_onDestroyCellCallback));
		L.RegVar("isUpdate", new LuaCSFunction(get_isUpdate), new LuaCSFunction(set_isUpdate));
		L.RegVar("isUseCoroutineForInit", new LuaCSFunction(get_isUseCoroutineForInit), new LuaCSFunction(set_isUseCoroutineForInit));
		L.RegVar("isCoroutineCreatingItems", new LuaCSFunction(get_isCoroutineCreatingItems), new LuaCSFunction(set_isCoroutineCreatingItems));
		L.RegVar("autoDock", new LuaCSFunction(get_autoDock), new LuaCSFunction(set_autoDock));
		L.RegVar("autoDockDuration", new LuaCSFunction(get_autoDockDuration), new LuaCSFunction(set_autoDockDuration));
		L.RegVar("isVerticalUp", new LuaCSFunction(get_isVerticalUp), new LuaCSFunction(set_isVerticalUp));
		L.RegVar("lineOffset", new LuaCSFunction(get_lineOffset), new LuaCSFunction(set_lineOffset));
		L.RegVar("lineInterval", new LuaCSFunction(get_lineInterval), new LuaCSFunction(set_lineInterval));
		L.RegVar("lineIntervalFactor", new LuaCSFunction(get_lineIntervalFactor), new LuaCSFunction(set_lineIntervalFactor));
		L.RegVar("arrangement", new LuaCSFunction(get_arrangement), new LuaCSFunction(set_arrangement));
		L.RegVar("maxPerLine", new LuaCSFunction(get_maxPerLine), new LuaCSFunction(set_maxPerLine));
		L.RegVar("displayLine", new LuaCSFunction(get_displayLine), new LuaCSFunction(set_displayLine));
		L.RegVar("cellWidth", new LuaCSFunction(get_cellWidth), new LuaCSFunction(set_cellWidth));
		L.RegVar("cellHeight", new LuaCSFunction(get_cellHeight), new LuaCSFunction(set_cellHeight));
		L.RegVar("cellWidthSpace", new LuaCSFunction(get_cellWidthSpace), new LuaCSFunction(set_cellWidthSpace));
		L.RegVar("cellHeightSpace", new LuaCSFunction(get_cellHeightSpace), new LuaCSFunction(set_cellHeightSpace));
		L.RegVar("cacheLine", new LuaCSFunction(get_cacheLine), new LuaCSFunction(set_cacheLine));
		L.RegVar("scrollRect", new LuaCSFunction(get_scrollRect), new LuaCSFunction(set_scrollRect));
		L.RegVar("content", new LuaCSFunction(get_content), new LuaCSFunction(set_content));
		L.RegVar("goItemPrefab", new LuaCSFunction(get_goItemPrefab), new LuaCSFunction(set_goItemPrefab));
		L.RegVar("pre_click_go", new LuaCSFunction(get_pre_click_go), new LuaCSFunction(set_pre_click_go));
		L.RegVar("pre_click_index", new LuaCSFunction(get_pre_click_index), new LuaCSFunction(set_pre_click_index));
		L.RegVar("onMoveToMinPos", new LuaCSFunction(get_onMoveToMinPos), new LuaCSFunction(set_onMoveToMinPos));
		L.RegVar("onMoveToMaxPos", new LuaCSFunction(get_onMoveToMaxPos), new LuaCSFunction(set_onMoveToMaxPos));
		L.RegVar("onMoveEnd", new LuaCSFunction(get_onMoveEnd), new LuaCSFunction(set_onMoveEnd));
		// These two entries do not act on a list instance. They are factories that wrap a Lua
		// function in the nested OnViodDelegate or OnBoolDelegate type, which are the types of the
		// onMoveEnd, onMoveToMinPos and onMoveToMaxPos fields.
		L.RegFunction("OnViodDelegate", new LuaCSFunction(UI_UIVirtualList_OnViodDelegate));
		L.RegFunction("OnBoolDelegate", new LuaCSFunction(UI_UIVirtualList_OnBoolDelegate));
		// Lets Lua obtain the System.Type of UIVirtualList, for example to pass to C# APIs that
		// take a Type argument.
		L.RegFunction("GetClassType", new LuaCSFunction(GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// Set once when the class is first used, so GetClassType pushes the same Type object on every
	/// call.
	/// </summary>
	static Type classType = typeof(UI.UIVirtualList);
		
	/// <summary>
	/// The attribute marks each function as a callback the native Lua library can call, which
	/// ahead-of-time compiled platforms require. This function reads nothing from the stack and
	/// returns 1 because it pushes exactly one value, the Type.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Expects exactly two stack values, the list and a Transform, as in list:RemoveAllChild(t).
	/// Any other count fails in CheckArgsCount before the list is touched, and nothing is pushed
	/// back, hence the 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveAllChild(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// CheckObject validates that index 1 really holds a UIVirtualList, so a dot call such
			// as list.RemoveAllChild(t) that omits self fails here with a Lua error.
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.RemoveAllChild(arg0);
			return 0;
		}
		catch (Exception e)
		{
			// The C# exception is handed to toluaL_exception, which reports it as a Lua error. The
			// int it returns is what this C function returns to Lua.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes only the list. A call like list:Clean(x) with an extra argument is rejected by the
	/// count check instead of having the extra value ignored.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clean(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			obj.Clean();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes the list and a number. luaL_checknumber raises a Lua error for values that are not
	/// numbers, and the int cast truncates toward zero, so Init(3.9) passes 3 and Init(-0.5) passes
	/// 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.Init(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as Init. The count is read as a Lua number, so a numeric string such as "12" is
	/// also accepted by the standard luaL_checknumber conversion, and it is truncated to int before
	/// ResetCellNum receives it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetCellNum(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ResetCellNum(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes only the list. Nothing is pushed, so Lua sees no return value from
	/// list:ReCalVirtualListSize().
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReCalVirtualListSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			obj.ReCalVirtualListSize();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Despite the lower-case name, this is registered with RegFunction, so Lua calls it as
	/// list:onValueChanged(v) with a Vector2 at index 2. It cannot be assigned like the callback
	/// fields below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onValueChanged(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			UnityEngine.Vector2 arg0 = ToLua.ToVector2(L, 2);
			obj.onValueChanged(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The index arrives as a Lua number and is truncated to int. No base conversion happens here,
	/// so Lua callers must pass the index in whatever base UIVirtualList itself uses.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateCellIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.UpdateCellIndex(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Chooses an overload by stack size. Two values call TargetJump(index, false), and three
	/// values pass the Lua boolean through. For example list:TargetJump(10) gives a count of 2 and
	/// the flag false, while list:TargetJump(10, true) gives a count of 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TargetJump(IntPtr L)
	{
		try
		{
			// lua_gettop counts every value on the stack, including the list itself, so one user
			// argument gives a count of 2.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				obj.TargetJump(arg0, false);
				return 0;
			}
			else if (count == 3)
			{
				UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				// luaL_checkboolean validates index 3 before the call is made, so a value that
				// fails the check never reaches TargetJump.
				bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
				obj.TargetJump(arg0, arg1);
				return 0;
			}
			else
			{
				// Any other count, such as a bare list:TargetJump() or four values, raises a Lua
				// error that names the method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UI.UIVirtualList.TargetJump");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateItemPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			obj.UpdateItemPosition();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Uses the same count dispatch as TargetJump, but the default flag when it is omitted is true.
	/// list:AddItem(4) calls AddItem(4, true), and only an explicit false turns the flag off.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddItem(IntPtr L)
	{
		try
		{
			// Counting the stack first lets one Lua name serve both C# call forms without
			// requiring Lua to pass the flag.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				obj.AddItem(arg0, true);
				return 0;
			}
			else if (count == 3)
			{
				UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
				obj.AddItem(arg0, arg1);
				return 0;
			}
			else
			{
				// Reached for a count below 2 or above 3, so list:AddItem() and calls with more
				// than one flag both fail here.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UI.UIVirtualList.AddItem");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Mirrors AddItem. The index is truncated to int and the flag defaults to true when omitted,
	/// so list:DelItem(2) and list:DelItem(2, true) behave identically.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DelItem(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				obj.DelItem(arg0, true);
				return 0;
			}
			else if (count == 3)
			{
				UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
				obj.DelItem(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UI.UIVirtualList.DelItem");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes only the list. Its effect lies entirely inside UIVirtualList, and nothing is returned
	/// to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateCurrentItem(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			obj.UpdateCurrentItem();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The only method wrapper here that returns a value. The Vector3 from the list is pushed and 1
	/// is returned, so local p = list:GetLocalPositionByIndex(0) receives it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLocalPositionByIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector3 o = obj.GetLocalPositionByIndex(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes only the list. InitMove and InitMoveData are separate Lua entry points, and any order
	/// needed between them is set inside UIVirtualList, not by this wrapper.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitMove(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			obj.InitMove();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same single-argument form as InitMove. The count check rejects arguments passed by mistake,
	/// so list:InitMoveData(cfg) raises an error instead of dropping cfg.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitMoveData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			obj.InitMoveData();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Lets Lua call the list's OnLeftClick handler directly. Only the list is on the stack, and no
	/// result is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnLeftClick(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			obj.OnLeftClick();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Counterpart of OnLeftClick with the same argument rule: exactly one stack value, the list.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnRightClick(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)ToLua.CheckObject<UI.UIVirtualList>(L, 1);
			obj.OnRightClick();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backs the __eq metamethod. Both operands are read with ToObject and cast to
	/// UnityEngine.Object, so the comparison uses Unity's overloaded == operator. Under that
	/// operator a destroyed component compares equal to null.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// A non-Unity operand makes a cast above throw, and that is reported as a Lua error
			// instead of yielding false.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter run when Lua reads list.onInitializeItem. o is declared before the try so the catch
	/// can pass whatever was read, possibly null, to toluaL_exception along with the nil-index
	/// message. A nil or non-list first value makes the cast or the field read throw.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onInitializeItem(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does not validate the type up front, unlike CheckObject in the method
			// wrappers. A wrong type surfaces at the cast on the next line.
			o = ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.UIVirtualList)o).onInitializeItem;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onInitializeItem on a nil value");
		}
	}

	/// <summary>
	/// Returns the LuaFunction stored in onDisposeItem, so Lua can read back a callback it assigned
	/// earlier through set_onDisposeItem.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onDisposeItem(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.UIVirtualList)o).onDisposeItem;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onDisposeItem on a nil value");
		}
	}

	/// <summary>
	/// Reads the onClickItem callback. It follows the same error path as the other getters when
	/// index 1 is not a live list.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onClickItem(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.UIVirtualList)o).onClickItem;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onClickItem on a nil value");
		}
	}

	/// <summary>
	/// Reads the onGetCellSize LuaFunction. The value is pushed through ToLua.Push, which handles
	/// the conversion of a LuaInterface.LuaFunction back to a Lua value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onGetCellSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.UIVirtualList)o).onGetCellSize;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onGetCellSize on a nil value");
		}
	}

	/// <summary>
	/// Getter for the onMoveCallback LuaFunction. This is a separate field from onMoveEnd, which
	/// holds a C# delegate and has its own getter further down.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onMoveCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.UIVirtualList)o).onMoveCallback;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onMoveCallback on a nil value");
		}
	}

	/// <summary>
	/// Getter for onMoveEndCallback, a LuaFunction field. It is distinct from the onMoveEnd
	/// delegate field of type OnViodDelegate.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onMoveEndCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.UIVirtualList)o).onMoveEndCallback;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onMoveEndCallback on a nil value");
		}
	}

	/// <summary>
	/// Reads the onResetCellCallback LuaFunction, using the same pattern of one pushed value and a
	/// return of 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onResetCellCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.UIVirtualList)o).onResetCellCallback;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onResetCellCallback on a nil value");
		}
	}

	/// <summary>
	/// Reads the onDestroyCellCallback LuaFunction. It returns 1 even when the field holds no
	/// function, because one value is always pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onDestroyCellCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction ret = ((UI.UIVirtualList)o).onDestroyCellCallback;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onDestroyCellCallback on a nil value");
		}
	}

	/// <summary>
	/// Boolean fields are pushed with lua_pushboolean, so Lua sees true or false, never a number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isUpdate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((UI.UIVirtualList)o).isUpdate;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isUpdate on a nil value");
		}
	}

	/// <summary>
	/// Reads the isUseCoroutineForInit flag as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isUseCoroutineForInit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((UI.UIVirtualList)o).isUseCoroutineForInit;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isUseCoroutineForInit on a nil value");
		}
	}

	/// <summary>
	/// Reads isCoroutineCreatingItems. The value is whatever the list currently holds at the moment
	/// of the read, since nothing is cached on the Lua side.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isCoroutineCreatingItems(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((UI.UIVirtualList)o).isCoroutineCreatingItems;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isCoroutineCreatingItems on a nil value");
		}
	}

	/// <summary>
	/// Reads the autoDock flag as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_autoDock(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((UI.UIVirtualList)o).autoDock;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autoDock on a nil value");
		}
	}

	/// <summary>
	/// The float is widened to a Lua number. A duration set as 0.1 therefore reads back as about
	/// 0.10000000149, because the float cannot hold 0.1 exactly.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_autoDockDuration(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((UI.UIVirtualList)o).autoDockDuration;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autoDockDuration on a nil value");
		}
	}

	/// <summary>
	/// Reads isVerticalUp as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isVerticalUp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((UI.UIVirtualList)o).isVerticalUp;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isVerticalUp on a nil value");
		}
	}

	/// <summary>
	/// lineOffset is a float pushed as a Lua number, with the same float rounding on read-back as
	/// autoDockDuration.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lineOffset(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((UI.UIVirtualList)o).lineOffset;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lineOffset on a nil value");
		}
	}

	/// <summary>
	/// Reads lineInterval as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lineInterval(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((UI.UIVirtualList)o).lineInterval;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lineInterval on a nil value");
		}
	}

	/// <summary>
	/// Reads lineIntervalFactor as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lineIntervalFactor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((UI.UIVirtualList)o).lineIntervalFactor;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lineIntervalFactor on a nil value");
		}
	}

	/// <summary>
	/// The enum is pushed with ToLua.Push, while set_arrangement reads a plain number. Code that
	/// writes this field must therefore pass the enum's integer value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_arrangement(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList.Arrangement ret = ((UI.UIVirtualList)o).arrangement;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index arrangement on a nil value");
		}
	}

	/// <summary>
	/// Integer fields use lua_pushinteger, so maxPerLine reaches Lua as a whole number with no
	/// fractional part.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxPerLine(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			int ret = ((UI.UIVirtualList)o).maxPerLine;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index maxPerLine on a nil value");
		}
	}

	/// <summary>
	/// Reads displayLine through lua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_displayLine(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			int ret = ((UI.UIVirtualList)o).displayLine;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index displayLine on a nil value");
		}
	}

	/// <summary>
	/// Reads cellWidth, a float, as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cellWidth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((UI.UIVirtualList)o).cellWidth;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cellWidth on a nil value");
		}
	}

	/// <summary>
	/// Reads cellHeight as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cellHeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((UI.UIVirtualList)o).cellHeight;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cellHeight on a nil value");
		}
	}

	/// <summary>
	/// Reads cellWidthSpace as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cellWidthSpace(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((UI.UIVirtualList)o).cellWidthSpace;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cellWidthSpace on a nil value");
		}
	}

	/// <summary>
	/// Reads cellHeightSpace as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cellHeightSpace(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((UI.UIVirtualList)o).cellHeightSpace;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cellHeightSpace on a nil value");
		}
	}

	/// <summary>
	/// Reads cacheLine as an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cacheLine(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			int ret = ((UI.UIVirtualList)o).cacheLine;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cacheLine on a nil value");
		}
	}

	/// <summary>
	/// Pushes the UILib.ScrollRect reference with the general ToLua.Push, as opposed to the
	/// PushSealed used for the sealed Unity types below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_scrollRect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UILib.ScrollRect ret = ((UI.UIVirtualList)o).scrollRect;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollRect on a nil value");
		}
	}

	/// <summary>
	/// RectTransform is a sealed Unity type, so it is pushed with ToLua.PushSealed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_content(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.RectTransform ret = ((UI.UIVirtualList)o).content;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index content on a nil value");
		}
	}

	/// <summary>
	/// Reads the goItemPrefab GameObject. GameObject is sealed, so it is pushed with PushSealed
	/// like content.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_goItemPrefab(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((UI.UIVirtualList)o).goItemPrefab;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index goItemPrefab on a nil value");
		}
	}

	/// <summary>
	/// Reads pre_click_go, a GameObject, and pushes it with PushSealed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pre_click_go(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((UI.UIVirtualList)o).pre_click_go;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pre_click_go on a nil value");
		}
	}

	/// <summary>
	/// Reads pre_click_index as an integer. It is paired with pre_click_go, and each of the two has
	/// its own setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pre_click_index(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			int ret = ((UI.UIVirtualList)o).pre_click_index;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pre_click_index on a nil value");
		}
	}

	/// <summary>
	/// Pushes the OnBoolDelegate stored in onMoveToMinPos.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onMoveToMinPos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList.OnBoolDelegate ret = ((UI.UIVirtualList)o).onMoveToMinPos;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onMoveToMinPos on a nil value");
		}
	}

	/// <summary>
	/// Pushes the OnBoolDelegate stored in onMoveToMaxPos.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onMoveToMaxPos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList.OnBoolDelegate ret = ((UI.UIVirtualList)o).onMoveToMaxPos;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onMoveToMaxPos on a nil value");
		}
	}

	/// <summary>
	/// Pushes the OnViodDelegate stored in onMoveEnd.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onMoveEnd(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList.OnViodDelegate ret = ((UI.UIVirtualList)o).onMoveEnd;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onMoveEnd on a nil value");
		}
	}

	/// <summary>
	/// Setter for list.onInitializeItem = f. Index 1 holds the list and index 2 the new value.
	/// CheckLuaFunction validates index 2 before the field is written, so a rejected value leaves
	/// the old callback in place.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onInitializeItem(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			obj.onInitializeItem = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onInitializeItem on a nil value");
		}
	}

	/// <summary>
	/// Replaces onDisposeItem with the LuaFunction at index 2. Because this is a plain field write,
	/// any earlier callback is dropped, not chained.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onDisposeItem(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			obj.onDisposeItem = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onDisposeItem on a nil value");
		}
	}

	/// <summary>
	/// Assigns onClickItem with the same validate-then-write order as the other callback setters.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onClickItem(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			obj.onClickItem = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onClickItem on a nil value");
		}
	}

	/// <summary>
	/// Assigns the onGetCellSize LuaFunction.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onGetCellSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			obj.onGetCellSize = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onGetCellSize on a nil value");
		}
	}

	/// <summary>
	/// Assigns onMoveCallback. Setting this field has no effect on the separate onMoveEnd delegate.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onMoveCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			obj.onMoveCallback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onMoveCallback on a nil value");
		}
	}

	/// <summary>
	/// Assigns the onMoveEndCallback LuaFunction.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onMoveEndCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			obj.onMoveEndCallback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onMoveEndCallback on a nil value");
		}
	}

	/// <summary>
	/// Assigns the onResetCellCallback LuaFunction.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onResetCellCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			obj.onResetCellCallback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onResetCellCallback on a nil value");
		}
	}

	/// <summary>
	/// Assigns the onDestroyCellCallback LuaFunction.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onDestroyCellCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			obj.onDestroyCellCallback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onDestroyCellCallback on a nil value");
		}
	}

	/// <summary>
	/// luaL_checkboolean validates index 2 before the flag is written, so a failing value leaves
	/// isUpdate unchanged.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isUpdate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isUpdate = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isUpdate on a nil value");
		}
	}

	/// <summary>
	/// Writes isUseCoroutineForInit from a checked Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isUseCoroutineForInit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isUseCoroutineForInit = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isUseCoroutineForInit on a nil value");
		}
	}

	/// <summary>
	/// Writes isCoroutineCreatingItems from Lua. The wrapper itself checks only that the value is a
	/// boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isCoroutineCreatingItems(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isCoroutineCreatingItems = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isCoroutineCreatingItems on a nil value");
		}
	}

	/// <summary>
	/// Writes the autoDock flag from a checked Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_autoDock(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.autoDock = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autoDock on a nil value");
		}
	}

	/// <summary>
	/// The Lua number is a double narrowed to float. A value such as 0.25 stays exact, while 0.1 is
	/// stored as the nearest float.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_autoDockDuration(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.autoDockDuration = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autoDockDuration on a nil value");
		}
	}

	/// <summary>
	/// Writes isVerticalUp from a checked Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isVerticalUp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isVerticalUp = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isVerticalUp on a nil value");
		}
	}

	/// <summary>
	/// Narrows the Lua number to float for lineOffset.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lineOffset(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.lineOffset = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lineOffset on a nil value");
		}
	}

	/// <summary>
	/// Narrows the Lua number to float for lineInterval.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lineInterval(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.lineInterval = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lineInterval on a nil value");
		}
	}

	/// <summary>
	/// Narrows the Lua number to float for lineIntervalFactor.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lineIntervalFactor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.lineIntervalFactor = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lineIntervalFactor on a nil value");
		}
	}

	/// <summary>
	/// Reads a number, truncates it to int and casts it straight to the Arrangement enum. C#
	/// performs no range check on such casts, so the integer is stored as given.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_arrangement(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			UI.UIVirtualList.Arrangement arg0 = (UI.UIVirtualList.Arrangement)(int)LuaDLL.luaL_checknumber(L, 2);
			obj.arrangement = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index arrangement on a nil value");
		}
	}

	/// <summary>
	/// The int cast truncates toward zero, so assigning 3.7 stores 3 and -2.9 stores -2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_maxPerLine(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.maxPerLine = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index maxPerLine on a nil value");
		}
	}

	/// <summary>
	/// Writes displayLine with the same int truncation as maxPerLine.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_displayLine(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.displayLine = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index displayLine on a nil value");
		}
	}

	/// <summary>
	/// Writes cellWidth as a float narrowed from the Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cellWidth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.cellWidth = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cellWidth on a nil value");
		}
	}

	/// <summary>
	/// Writes cellHeight as a float.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cellHeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.cellHeight = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cellHeight on a nil value");
		}
	}

	/// <summary>
	/// Writes cellWidthSpace as a float.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cellWidthSpace(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.cellWidthSpace = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cellWidthSpace on a nil value");
		}
	}

	/// <summary>
	/// Writes cellHeightSpace as a float.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cellHeightSpace(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.cellHeightSpace = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cellHeightSpace on a nil value");
		}
	}

	/// <summary>
	/// Writes cacheLine after truncating the number to int.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cacheLine(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.cacheLine = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cacheLine on a nil value");
		}
	}

	/// <summary>
	/// CheckObject&lt;UILib.ScrollRect&gt; raises a Lua error unless index 2 holds that type, and
	/// in that case the field keeps its old reference.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_scrollRect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			UILib.ScrollRect arg0 = (UILib.ScrollRect)ToLua.CheckObject<UILib.ScrollRect>(L, 2);
			obj.scrollRect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollRect on a nil value");
		}
	}

	/// <summary>
	/// Uses the non-generic CheckObject with an explicit Type and casts the result to RectTransform
	/// before storing it in content.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_content(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 2, typeof(UnityEngine.RectTransform));
			obj.content = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index content on a nil value");
		}
	}

	/// <summary>
	/// Stores goItemPrefab after CheckObject confirms that index 2 is a GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_goItemPrefab(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.goItemPrefab = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index goItemPrefab on a nil value");
		}
	}

	/// <summary>
	/// Writes pre_click_go from a checked GameObject. pre_click_index is set independently, so the
	/// two fields can get out of step if only one of them is assigned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pre_click_go(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.pre_click_go = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pre_click_go on a nil value");
		}
	}

	/// <summary>
	/// Writes pre_click_index as a truncated int.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pre_click_index(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.pre_click_index = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pre_click_index on a nil value");
		}
	}

	/// <summary>
	/// CheckDelegate converts index 2 into an OnBoolDelegate, for instance one built by the
	/// OnBoolDelegate factory below. Plain assignment replaces any delegate already stored instead
	/// of combining with it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onMoveToMinPos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			UI.UIVirtualList.OnBoolDelegate arg0 = (UI.UIVirtualList.OnBoolDelegate)ToLua.CheckDelegate<UI.UIVirtualList.OnBoolDelegate>(L, 2);
			obj.onMoveToMinPos = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onMoveToMinPos on a nil value");
		}
	}

	/// <summary>
	/// Assigns onMoveToMaxPos with the same delegate conversion and replace-on-write rule as
	/// onMoveToMinPos.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onMoveToMaxPos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			UI.UIVirtualList.OnBoolDelegate arg0 = (UI.UIVirtualList.OnBoolDelegate)ToLua.CheckDelegate<UI.UIVirtualList.OnBoolDelegate>(L, 2);
			obj.onMoveToMaxPos = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onMoveToMaxPos on a nil value");
		}
	}

	/// <summary>
	/// Assigns onMoveEnd from an OnViodDelegate converted by CheckDelegate, replacing any previous
	/// delegate.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onMoveEnd(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIVirtualList obj = (UI.UIVirtualList)o;
			UI.UIVirtualList.OnViodDelegate arg0 = (UI.UIVirtualList.OnViodDelegate)ToLua.CheckDelegate<UI.UIVirtualList.OnViodDelegate>(L, 2);
			obj.onMoveEnd = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onMoveEnd on a nil value");
		}
	}

	/// <summary>
	/// Builds an OnViodDelegate from Lua. UIVirtualList.OnViodDelegate(f) wraps f alone, and
	/// UIVirtualList.OnViodDelegate(f, t) also binds table t as self. The delegate is pushed and 1
	/// is returned, so Lua receives it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UI_UIVirtualList_OnViodDelegate(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// CheckLuaFunction raises a Lua error if index 1 is missing or is not a function, so a
			// call with no arguments never reaches the branch below.
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);

			if (count == 1)
			{
				Delegate arg1 = DelegateTraits<UI.UIVirtualList.OnViodDelegate>.Create(func);
				ToLua.Push(L, arg1);
			}
			else
			{
				// Every count other than 1 takes this branch, so index 2 must be a table, and any
				// third or later argument is ignored.
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate arg1 = DelegateTraits<UI.UIVirtualList.OnViodDelegate>.Create(func, self);
				ToLua.Push(L, arg1);
			}
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same two call forms as the OnViodDelegate factory, producing an OnBoolDelegate, the type of
	/// onMoveToMinPos and onMoveToMaxPos. An example is list.onMoveToMinPos =
	/// UIVirtualList.OnBoolDelegate(handler, obj).
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UI_UIVirtualList_OnBoolDelegate(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);

			if (count == 1)
			{
				Delegate arg1 = DelegateTraits<UI.UIVirtualList.OnBoolDelegate>.Create(func);
				ToLua.Push(L, arg1);
			}
			else
			{
				// Binding a table here lets the resulting delegate call func with that table as
				// its self argument.
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate arg1 = DelegateTraits<UI.UIVirtualList.OnBoolDelegate>.Create(func, self);
				ToLua.Push(L, arg1);
			}
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
