/*
 * Exposes UI.UIView to Lua through ToLua. Register declares the class under the Lua name UIView,
 * maps each method name to a static LuaCSFunction, and maps each field to a getter/setter pair.
 * Each callback reads its arguments from the Lua stack, converts them to C# types, calls the
 * matching UIView member, pushes any result and returns how many values it pushed. For instance
 * members, slot 1 holds the UIView. Overloads are chosen by counting stack values, and exceptions
 * are caught and turned into Lua errors. Register must run on a LuaState before Lua code can reach
 * UIView through these bindings.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Holds no per-instance data: every member is static, so all view state lives on the UIView object
/// that Lua passes in slot 1.
/// </summary>
public class UI_UIViewWrap
{
	/// <summary>
	/// Builds the Lua class table for UIView with System.Object as its base. Every RegFunction and
	/// RegVar call must sit between BeginClass and EndClass, because those two calls open and close
	/// the table the entries are written into.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UI.UIView), typeof(System.Object), "UIView");
		// Each RegFunction pairs a Lua-visible name with the static wrapper below that reads the
		// stack and forwards to the UIView method of the same name.
		L.RegFunction("GetResReqIndex", GetResReqIndex);
		L.RegFunction("InitLuaView", InitLuaView);
		L.RegFunction("InitRootUI", InitRootUI);
		L.RegFunction("OnVisible", OnVisible);
		L.RegFunction("OnInvisible", OnInvisible);
		L.RegFunction("CloseUI", CloseUI);
		L.RegFunction("GetAutoBindFieldsLuaTable", GetAutoBindFieldsLuaTable);
		L.RegFunction("GetSortingOder", GetSortingOder);
		L.RegFunction("LoadUIViewPrefab", LoadUIViewPrefab);
		L.RegFunction("LoadUIPrefabCB", LoadUIPrefabCB);
		L.RegFunction("SetSprite", SetSprite);
		L.RegFunction("SetSpriteCB", SetSpriteCB);
		L.RegFunction("SetTexture", SetTexture);
		L.RegFunction("SetTextureCB", SetTextureCB);
		L.RegFunction("SetStaticFont", SetStaticFont);
		L.RegFunction("SetStaticFontCB", SetStaticFontCB);
		L.RegFunction("SetDynamicsFont", SetDynamicsFont);
		L.RegFunction("SetDynamicsFontCB", SetDynamicsFontCB);
		L.RegFunction("LoadSubUIInitAssets", LoadSubUIInitAssets);
		L.RegFunction("OnGetUIRes", OnGetUIRes);
		// Lua builds instances through UIView.New(tbl), which is routed to the constructor wrapper
		// rather than to a method on UIView.
		L.RegFunction("New", _CreateUI_UIView);
		// Uses ToLua's shared op_ToString, so tostring(view) in Lua gives the C# object's string
		// form.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter: reading view.isRootUI in Lua calls
		// get_isRootUI, and assigning view.isRootUI = x calls set_isRootUI with the value in slot
		// 2.
		L.RegVar("isRootUI", get_isRootUI, set_isRootUI);
		L.RegVar("assetPath", get_assetPath, set_assetPath);
		L.RegVar("luaData", get_luaData, set_luaData);
		L.RegVar("autoBindFields", get_autoBindFields, set_autoBindFields);
		L.RegVar("isStaticUI", get_isStaticUI, set_isStaticUI);
		L.RegVar("isNeedCache", get_isNeedCache, set_isNeedCache);
		L.RegVar("uiLayer", get_uiLayer, set_uiLayer);
		L.RegVar("gameObject", get_gameObject, set_gameObject);
		L.RegVar("uiViewer", get_uiViewer, set_uiViewer);
		L.RegVar("uiCanvas", get_uiCanvas, set_uiCanvas);
		L.RegVar("extraSortingOrderNum", get_extraSortingOrderNum, set_extraSortingOrderNum);
		L.RegVar("graphicRaycaster", get_graphicRaycaster, set_graphicRaycaster);
		L.RegVar("isLoading", get_isLoading, set_isLoading);
		L.RegVar("isUIViewPrefabReady", get_isUIViewPrefabReady, set_isUIViewPrefabReady);
		L.RegVar("isInitAssetsReady", get_isInitAssetsReady, set_isInitAssetsReady);
		L.RegVar("initAssetsCount", get_initAssetsCount, set_initAssetsCount);
		L.RegVar("initAssetsCompleteCount", get_initAssetsCompleteCount, set_initAssetsCompleteCount);
		L.RegVar("subUiLoadMap", get_subUiLoadMap, set_subUiLoadMap);
		L.RegVar("showUIThenLoadPrefabRes", get_showUIThenLoadPrefabRes, set_showUIThenLoadPrefabRes);
		L.RegVar("curResReqIndex", get_curResReqIndex, set_curResReqIndex);
		// Exposes the cached classType so Lua can obtain the System.Type of UIView.
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a callback that native Lua code invokes directly, which ahead-of-time
	/// compiled builds need in order to call a static managed method from native code.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUI_UIView(IntPtr L)
	{
		try
		{
			// Number of values on the stack. Because New is called with a dot, not a colon, there
			// is no self slot: UIView.New({}) gives 1.
			int count = LuaDLL.lua_gettop(L);

			// Only the one-argument form, a Lua table, is accepted. UIView.New() with 0 values or
			// New(a, b) with 2 falls through to the error branch.
			if (count == 1)
			{
				LuaTable arg0 = ToLua.CheckLuaTable(L, 1);
				UI.UIView obj = new UI.UIView(arg0);
				// Pushes the new instance so Lua receives it. The return value 1 tells Lua that
				// one result was pushed.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Raises a Lua error carrying this message, so a wrong argument count stops the
				// Lua caller instead of returning nothing.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UI.UIView.New");
			}
		}
		catch (Exception e)
		{
			// Converts any C# exception, such as a failed argument check or an error inside the
			// constructor, into a Lua error so it does not unwind through native frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the System.Type held in classType, without touching the stack arguments or
		// checking them.
		ToLua.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetResReqIndex(IntPtr L)
	{
		try
		{
			// Slot 1 must be the instance, as supplied by a colon call such as
			// view:GetResReqIndex(). Any other stack size makes CheckArgsCount fail, and the catch
			// below reports it.
			ToLua.CheckArgsCount(L, 1);
			// Verifies that slot 1 holds a UIView before the call, so a wrong self value fails
			// here rather than inside UIView.
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			System.Int32 o = obj.GetResReqIndex();
			// Pushes the Int32 result as a Lua integer, and the wrapper reports one result.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitLuaView(IntPtr L)
	{
		try
		{
			// Expects self plus one GameObject, for example view:InitLuaView(go).
			ToLua.CheckArgsCount(L, 2);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			// Checks slot 2 against the GameObject type given by typeof. Other object slots in
			// this file use the generic CheckObject<T> form instead.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.InitLuaView(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitRootUI(IntPtr L)
	{
		try
		{
			// Expects five slots: self, an integer, a Canvas, a GraphicRaycaster and a second
			// integer, passed in that order to InitRootUI.
			ToLua.CheckArgsCount(L, 5);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			// luaL_checknumber yields a double, and the cast to Int32 truncates toward zero: 3.7
			// becomes 3 and -3.7 becomes -3.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Canvas arg1 = (UnityEngine.Canvas)ToLua.CheckObject(L, 3, typeof(UnityEngine.Canvas));
			UnityEngine.UI.GraphicRaycaster arg2 = (UnityEngine.UI.GraphicRaycaster)ToLua.CheckObject<UnityEngine.UI.GraphicRaycaster>(L, 4);
			// The last argument goes through the same truncating conversion as slot 2.
			System.Int32 arg3 = (System.Int32)LuaDLL.luaL_checknumber(L, 5);
			obj.InitRootUI(arg0, arg1, arg2, arg3);
			// InitRootUI returns nothing, so the wrapper reports zero results to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnVisible(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			// Forwards with no arguments besides the instance and reports no results.
			obj.OnVisible();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnInvisible(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			// Same shape as OnVisible: only the instance is read, and nothing is returned to Lua.
			obj.OnInvisible();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CloseUI(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			// Forwards to CloseUI and returns 0, so a Lua caller gets no value back from
			// view:CloseUI().
			obj.CloseUI();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAutoBindFieldsLuaTable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			// The table returned by UIView is pushed back onto the stack as the single result.
			LuaInterface.LuaTable o = obj.GetAutoBindFieldsLuaTable();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSortingOder(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			// GetSortingOder is the UIView member name as written, and the Lua name registered for
			// it matches. The Int32 result is pushed as a Lua integer.
			System.Int32 o = obj.GetSortingOder();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadUIViewPrefab(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			// Takes no arguments beyond the instance and returns nothing to Lua.
			obj.LoadUIViewPrefab();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadUIPrefabCB(IntPtr L)
	{
		try
		{
			// Expects self, a string and a Lua function: three slots, for example
			// view:LoadUIPrefabCB(path, fn).
			ToLua.CheckArgsCount(L, 3);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			// Wraps the Lua function at slot 3 as a LuaFunction object, so the C# side can hold it
			// and invoke it.
			LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.LoadUIPrefabCB(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSprite(IntPtr L)
	{
		try
		{
			// The overload is picked from the stack size alone. With self included,
			// view:SetSprite(img, a, b) gives 4 and view:SetSprite(img, a, b, go) gives 5.
			int count = LuaDLL.lua_gettop(L);

			// Four slots map to the three-argument SetSprite: an Image and two strings.
			if (count == 4)
			{
				UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
				UILib.Image arg0 = (UILib.Image)ToLua.CheckObject<UILib.Image>(L, 2);
				System.String arg1 = ToLua.CheckString(L, 3);
				System.String arg2 = ToLua.CheckString(L, 4);
				obj.SetSprite(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
				UILib.Image arg0 = (UILib.Image)ToLua.CheckObject<UILib.Image>(L, 2);
				System.String arg1 = ToLua.CheckString(L, 3);
				System.String arg2 = ToLua.CheckString(L, 4);
				UnityEngine.GameObject arg3 = (UnityEngine.GameObject)ToLua.CheckObject(L, 5, typeof(UnityEngine.GameObject));
				obj.SetSprite(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UI.UIView.SetSprite");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpriteCB(IntPtr L)
	{
		try
		{
			// The callback variant always needs five slots: self, the Image, two strings and a Lua
			// function last.
			ToLua.CheckArgsCount(L, 5);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			UILib.Image arg0 = (UILib.Image)ToLua.CheckObject<UILib.Image>(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			System.String arg2 = ToLua.CheckString(L, 4);
			// The function in slot 5 is passed to SetSpriteCB as a LuaFunction object.
			LuaInterface.LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
			obj.SetSpriteCB(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTexture(IntPtr L)
	{
		try
		{
			// Mirrors SetSprite, but with a RawImage target: 4 slots select the plain form and 5
			// slots add a GameObject.
			int count = LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
				UILib.RawImage arg0 = (UILib.RawImage)ToLua.CheckObject<UILib.RawImage>(L, 2);
				System.String arg1 = ToLua.CheckString(L, 3);
				System.String arg2 = ToLua.CheckString(L, 4);
				obj.SetTexture(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
				UILib.RawImage arg0 = (UILib.RawImage)ToLua.CheckObject<UILib.RawImage>(L, 2);
				System.String arg1 = ToLua.CheckString(L, 3);
				System.String arg2 = ToLua.CheckString(L, 4);
				UnityEngine.GameObject arg3 = (UnityEngine.GameObject)ToLua.CheckObject(L, 5, typeof(UnityEngine.GameObject));
				obj.SetTexture(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UI.UIView.SetTexture");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTextureCB(IntPtr L)
	{
		try
		{
			// Five fixed slots: self, the RawImage, two strings and the Lua function.
			ToLua.CheckArgsCount(L, 5);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			UILib.RawImage arg0 = (UILib.RawImage)ToLua.CheckObject<UILib.RawImage>(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			System.String arg2 = ToLua.CheckString(L, 4);
			LuaInterface.LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
			obj.SetTextureCB(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetStaticFont(IntPtr L)
	{
		try
		{
			// Static font setting takes one string, so the counts are one lower than for
			// SetSprite: 3 slots for the plain form, 4 with a GameObject.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
				UILib.Text arg0 = (UILib.Text)ToLua.CheckObject<UILib.Text>(L, 2);
				System.String arg1 = ToLua.CheckString(L, 3);
				obj.SetStaticFont(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
				UILib.Text arg0 = (UILib.Text)ToLua.CheckObject<UILib.Text>(L, 2);
				System.String arg1 = ToLua.CheckString(L, 3);
				// Only the four-slot form reads slot 4, as a GameObject.
				UnityEngine.GameObject arg2 = (UnityEngine.GameObject)ToLua.CheckObject(L, 4, typeof(UnityEngine.GameObject));
				obj.SetStaticFont(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				// Raised for any stack size other than 3 or 4.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UI.UIView.SetStaticFont");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetStaticFontCB(IntPtr L)
	{
		try
		{
			// Expects self, a Text, a string and a Lua function.
			ToLua.CheckArgsCount(L, 4);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			UILib.Text arg0 = (UILib.Text)ToLua.CheckObject<UILib.Text>(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 4);
			obj.SetStaticFontCB(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDynamicsFont(IntPtr L)
	{
		try
		{
			// SetDynamicsFont has a single form here, so the count is checked exactly at 3: self,
			// a Text and a string.
			ToLua.CheckArgsCount(L, 3);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			UILib.Text arg0 = (UILib.Text)ToLua.CheckObject<UILib.Text>(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			obj.SetDynamicsFont(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDynamicsFontCB(IntPtr L)
	{
		try
		{
			// Same layout as SetStaticFontCB: four slots ending in a Lua function.
			ToLua.CheckArgsCount(L, 4);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			UILib.Text arg0 = (UILib.Text)ToLua.CheckObject<UILib.Text>(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			LuaInterface.LuaFunction arg2 = ToLua.CheckLuaFunction(L, 4);
			obj.SetDynamicsFontCB(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadSubUIInitAssets(IntPtr L)
	{
		try
		{
			// Two slots (self and a GameObject) call the plain form. Three slots add a Lua
			// function, which is passed as the second argument.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				obj.LoadSubUIInitAssets(arg0);
				return 0;
			}
			else if (count == 3)
			{
				UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				LuaInterface.LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
				obj.LoadSubUIInitAssets(arg0, arg1);
				return 0;
			}
			else
			{
				// Any other count raises this error, and no sub-UI assets are loaded.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UI.UIView.LoadSubUIInitAssets");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnGetUIRes(IntPtr L)
	{
		try
		{
			// Expects self and a UIViewLoadInfo, which CheckObject<T> verifies before OnGetUIRes
			// is called.
			ToLua.CheckArgsCount(L, 2);
			UI.UIView obj = (UI.UIView)ToLua.CheckObject<UI.UIView>(L, 1);
			UI.UIViewLoadInfo arg0 = (UI.UIViewLoadInfo)ToLua.CheckObject<UI.UIViewLoadInfo>(L, 2);
			obj.OnGetUIRes(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isRootUI(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was read from slot 1 to
		// toluaL_exception, together with a message naming the field.
		object o = null;

		try
		{
			// ToObject reads slot 1 with no type check. A wrong type fails at the cast below, and
			// a null object fails at the field read. Both exceptions reach the catch.
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.Boolean ret = obj.isRootUI;
			// Pushes the bool as a Lua boolean and reports one result.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isRootUI on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_assetPath(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.String ret = obj.assetPath;
			// The string field is pushed as a Lua string.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index assetPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_luaData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			LuaInterface.LuaTable ret = obj.luaData;
			// Pushes the LuaTable held in luaData back to Lua.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index luaData on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_autoBindFields(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			LuaInterface.LuaTable ret = obj.autoBindFields;
			// Returns the autoBindFields table, the same field that set_autoBindFields assigns.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autoBindFields on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isStaticUI(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.Boolean ret = obj.isStaticUI;
			// Same pattern as get_isRootUI, reading isStaticUI.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isStaticUI on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isNeedCache(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.Boolean ret = obj.isNeedCache;
			// Pushes isNeedCache as a Lua boolean.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isNeedCache on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_uiLayer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.Int32 ret = obj.uiLayer;
			// The Int32 field is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiLayer on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_gameObject(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			UnityEngine.GameObject ret = obj.gameObject;
			// This getter uses PushSealed, as do the Canvas and dictionary getters. The other
			// reference-typed getters use Push.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gameObject on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_uiViewer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			UILib.UIViewer ret = obj.uiViewer;
			// Pushes the UIViewer held by the view.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiViewer on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_uiCanvas(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			UnityEngine.Canvas ret = obj.uiCanvas;
			// The Canvas field is pushed with PushSealed, like gameObject.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiCanvas on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_extraSortingOrderNum(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.Int32 ret = obj.extraSortingOrderNum;
			// Pushes the extra sorting-order count as an integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index extraSortingOrderNum on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_graphicRaycaster(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			UnityEngine.UI.GraphicRaycaster ret = obj.graphicRaycaster;
			// Pushes the GraphicRaycaster reference held by the view.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index graphicRaycaster on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isLoading(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.Boolean ret = obj.isLoading;
			// Pushes the isLoading flag as a Lua boolean.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isLoading on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isUIViewPrefabReady(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.Boolean ret = obj.isUIViewPrefabReady;
			// Pushes isUIViewPrefabReady as a Lua boolean.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isUIViewPrefabReady on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isInitAssetsReady(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.Boolean ret = obj.isInitAssetsReady;
			// Pushes isInitAssetsReady as a Lua boolean.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isInitAssetsReady on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_initAssetsCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.Int32 ret = obj.initAssetsCount;
			// The total init-asset count is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index initAssetsCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_initAssetsCompleteCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.Int32 ret = obj.initAssetsCompleteCount;
			// The completed-asset count is pushed the same way, so Lua can compare it with
			// initAssetsCount.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index initAssetsCompleteCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_subUiLoadMap(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.Collections.Generic.Dictionary<System.Int32, UI.UIView.SubUiLoadInfo> ret = obj.subUiLoadMap;
			// The Dictionary<Int32, UIView.SubUiLoadInfo> is pushed as a C# object, not as a Lua
			// table.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index subUiLoadMap on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_showUIThenLoadPrefabRes(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.Boolean ret = obj.showUIThenLoadPrefabRes;
			// Pushes the showUIThenLoadPrefabRes flag.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index showUIThenLoadPrefabRes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curResReqIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			System.Int32 ret = obj.curResReqIndex;
			// Pushes curResReqIndex, the field read directly, as a Lua integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curResReqIndex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isRootUI(IntPtr L)
	{
		// In every setter, slot 1 is the object being assigned to and slot 2 the new value, as
		// tolua passes them for view.isRootUI = v.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Reads slot 2 as the boolean to store. The assignment happens only if this check
			// passes.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isRootUI = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isRootUI on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_assetPath(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// CheckString reads slot 2 as the path string to store.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.assetPath = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index assetPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_luaData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Slot 2 must pass the Lua table check before it replaces luaData.
			LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.luaData = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index luaData on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_autoBindFields(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Replaces autoBindFields with the table checked from slot 2.
			LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.autoBindFields = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autoBindFields on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isStaticUI(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Same boolean read as set_isRootUI, stored into isStaticUI.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isStaticUI = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isStaticUI on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isNeedCache(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// The value checked from slot 2 is stored into isNeedCache.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isNeedCache = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isNeedCache on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_uiLayer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// The number is truncated toward zero before it is stored: view.uiLayer = 2.9 stores
			// 2.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.uiLayer = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiLayer on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_gameObject(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Slot 2 must pass the GameObject type check before it replaces the view's gameObject.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.gameObject = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gameObject on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_uiViewer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// The new UIViewer is checked with the generic form before assignment.
			UILib.UIViewer arg0 = (UILib.UIViewer)ToLua.CheckObject<UILib.UIViewer>(L, 2);
			obj.uiViewer = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiViewer on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_uiCanvas(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Slot 2 is checked against the Canvas type before it is stored in uiCanvas.
			UnityEngine.Canvas arg0 = (UnityEngine.Canvas)ToLua.CheckObject(L, 2, typeof(UnityEngine.Canvas));
			obj.uiCanvas = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiCanvas on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_extraSortingOrderNum(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Same truncating conversion as uiLayer: 4.5 is stored as 4.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.extraSortingOrderNum = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index extraSortingOrderNum on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_graphicRaycaster(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Stores the GraphicRaycaster read from slot 2 after the type check.
			UnityEngine.UI.GraphicRaycaster arg0 = (UnityEngine.UI.GraphicRaycaster)ToLua.CheckObject<UnityEngine.UI.GraphicRaycaster>(L, 2);
			obj.graphicRaycaster = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index graphicRaycaster on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isLoading(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Stores the isLoading flag taken from slot 2.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isLoading = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isLoading on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isUIViewPrefabReady(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Stores the isUIViewPrefabReady flag taken from slot 2.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isUIViewPrefabReady = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isUIViewPrefabReady on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isInitAssetsReady(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Stores the isInitAssetsReady flag taken from slot 2.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isInitAssetsReady = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isInitAssetsReady on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_initAssetsCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Truncated to Int32 before storing, so 10.0 stores 10 and 10.9 also stores 10.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.initAssetsCount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index initAssetsCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_initAssetsCompleteCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Uses the same conversion as initAssetsCount for the completed-asset count.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.initAssetsCompleteCount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index initAssetsCompleteCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_subUiLoadMap(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Slot 2 must be the exact dictionary type checked here, usually a value obtained
			// earlier from get_subUiLoadMap, because a Lua table is not converted to a dictionary.
			System.Collections.Generic.Dictionary<System.Int32, UI.UIView.SubUiLoadInfo> arg0 = (System.Collections.Generic.Dictionary<System.Int32, UI.UIView.SubUiLoadInfo>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.Int32, UI.UIView.SubUiLoadInfo>));
			obj.subUiLoadMap = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index subUiLoadMap on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_showUIThenLoadPrefabRes(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Stores the showUIThenLoadPrefabRes flag read from slot 2.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.showUIThenLoadPrefabRes = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index showUIThenLoadPrefabRes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_curResReqIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UI.UIView obj = (UI.UIView)o;
			// Overwrites curResReqIndex with the truncated number from slot 2. The GetResReqIndex
			// method is bound separately.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.curResReqIndex = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curResReqIndex on a nil value");
		}
	}

	/// <summary>
	/// Computed once, when the wrapper class is initialised, and returned by GetClassType on every
	/// call.
	/// </summary>
	static System.Type classType = typeof(UI.UIView);
}
