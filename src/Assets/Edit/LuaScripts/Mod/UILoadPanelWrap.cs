/*
 * Makes the UILoadPanel component callable from Lua through tolua. Register declares a Lua class
 * named UILoadPanel with MonoBehaviour as its base. It binds method names, the __eq and __tostring
 * metamethods and property getters and setters to the static callbacks below. Each callback reads
 * its arguments from the Lua stack, with slot 1 holding the panel when Lua uses colon syntax. It
 * then forwards them to the C# member, pushes any result and returns how many values it pushed.
 * Every callback except GetClassType catches exceptions and turns them into Lua errors through
 * toluaL_exception, so a bad call surfaces as a Lua error.
 */
using System;
using LuaInterface;
using UnityEngine;
public class UILoadPanelWrap
{
	/// <summary>
	/// The quoted strings are the names Lua scripts see, so editing a string changes the Lua API
	/// even if the C# method keeps its name; every registration sits between BeginClass and
	/// EndClass.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UILoadPanel), typeof(MonoBehaviour), "UILoadPanel");
		L.RegFunction("OpenView", new LuaCSFunction(OpenView));
		L.RegFunction("HideLoadingInfo", new LuaCSFunction(HideLoadingInfo));
		L.RegFunction("Init", new LuaCSFunction(Init));
		L.RegFunction("ShowLoadCircle", new LuaCSFunction(ShowLoadCircle));
		L.RegFunction("Destroy", new LuaCSFunction(Destroy));
		L.RegFunction("OneKeyClearCache", new LuaCSFunction(OneKeyClearCache));
		L.RegFunction("ShowTips", new LuaCSFunction(ShowTips));
		L.RegFunction("ShowUpdateTips", new LuaCSFunction(ShowUpdateTips));
		L.RegFunction("ResetProcessbar", new LuaCSFunction(ResetProcessbar));
		L.RegFunction("SetProcessValue", new LuaCSFunction(SetProcessValue));
		L.RegFunction("SetProcess", new LuaCSFunction(SetProcess));
		L.RegFunction("ReadLoadingModuleString", new LuaCSFunction(ReadLoadingModuleString));
		L.RegFunction("ShowSimpleTipsPanel", new LuaCSFunction(ShowSimpleTipsPanel));
		L.RegFunction("CloseSimpletipsPanel", new LuaCSFunction(CloseSimpletipsPanel));
		L.RegFunction("popUpdateAlertView", new LuaCSFunction(popUpdateAlertView));
		L.RegFunction("ShowConfirmUpdateButton", new LuaCSFunction(ShowConfirmUpdateButton));
		L.RegFunction("ShowConfirmRestartButton", new LuaCSFunction(ShowConfirmRestartButton));
		L.RegFunction("ShowConfirmClearCacheButton", new LuaCSFunction(ShowConfirmClearCacheButton));
		// Lua == between two panels is routed to op_Equality, which uses Unity's overloaded Object
		// comparison rather than plain reference identity.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("confirmBtnTxt", new LuaCSFunction(get_confirmBtnTxt), new LuaCSFunction(set_confirmBtnTxt));
		L.RegVar("cancelBtnTxt", new LuaCSFunction(get_cancelBtnTxt), new LuaCSFunction(set_cancelBtnTxt));
		L.RegVar("clearCacheTxt", new LuaCSFunction(get_clearCacheTxt), new LuaCSFunction(set_clearCacheTxt));
		// Instance gets a null setter, so Lua can read it but has no way to assign it.
		L.RegVar("Instance", new LuaCSFunction(get_Instance), null);
		L.RegVar("IsProcessEnd", new LuaCSFunction(get_IsProcessEnd), new LuaCSFunction(set_IsProcessEnd));
		L.RegVar("IsShowComplete", new LuaCSFunction(get_IsShowComplete), new LuaCSFunction(set_IsShowComplete));
		L.RegFunction("GetClassType", new LuaCSFunction(GetClassType));
		L.EndClass();
	}
	/// <summary>
	/// Cached Type handed out by GetClassType, so each call pushes the same Type object.
	/// </summary>
	static Type classType = typeof(UILoadPanel);
	/// <summary>
	/// The attribute marks the static method as a target for calls from native Lua code, which
	/// ahead-of-time builds such as IL2CPP need; there is no try block here because only a cached
	/// value is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, classType);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenView(IntPtr L)
	{
		try
		{
			// Exactly one argument, the panel itself, is accepted, so Lua must write
			// panel:OpenView(); a call without self fails the count check.
			ToLua.CheckArgsCount(L, 1);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			obj.OpenView();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HideLoadingInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			// Lua cannot choose the flag: this binding always passes false to HideLoadingInfo.
			obj.HideLoadingInfo(false);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			obj.Init();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowLoadCircle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			// luaL_checkboolean raises a Lua error when argument 2 is not a boolean, so passing 1
			// or nil does not show or hide anything.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.ShowLoadCircle(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			obj.Destroy();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OneKeyClearCache(IntPtr L)
	{
		try
		{
			// OneKeyClearCache is static on UILoadPanel, so no self is read and the call must
			// carry zero arguments, as in UILoadPanel.OneKeyClearCache().
			ToLua.CheckArgsCount(L, 0);
			UILoadPanel.OneKeyClearCache();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowTips(IntPtr L)
	{
		try
		{
			// Self plus one string; a missing or extra argument is rejected before ShowTips runs.
			ToLua.CheckArgsCount(L, 2);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.ShowTips(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowUpdateTips(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.ShowUpdateTips(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetProcessbar(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Only self is taken; any value passed after it makes CheckArgsCount fail.
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			obj.ResetProcessbar();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetProcessValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			// Lua numbers come in as double and are narrowed to float, so 0.1 reaches
			// SetProcessValue as the nearest float, about 0.1000000015.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetProcessValue(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetProcess(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			// Same narrowing to float as SetProcessValue, but the value is handed to SetProcess
			// instead.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetProcess(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadLoadingModuleString(IntPtr L)
	{
		try
		{
			// Self plus two strings; the third is passed by ref, and whatever
			// ReadLoadingModuleString leaves in it is pushed back as the single return value, so
			// Lua writes local s = panel:ReadLoadingModuleString(a, b).
			ToLua.CheckArgsCount(L, 3);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			obj.ReadLoadingModuleString(arg0, ref arg1);
			LuaDLL.lua_pushstring(L, arg1);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowSimpleTipsPanel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.ShowSimpleTipsPanel(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CloseSimpletipsPanel(IntPtr L)
	{
		try
		{
			// CloseSimpletipsPanel takes no value besides self, unlike ShowSimpleTipsPanel above,
			// which needs a string.
			ToLua.CheckArgsCount(L, 1);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			obj.CloseSimpletipsPanel();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int popUpdateAlertView(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			// A non-boolean second argument raises an error before popUpdateAlertView is called.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.popUpdateAlertView(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowConfirmUpdateButton(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// The Lua number is cast to int, which drops any fraction toward zero: 2.9 arrives as
			// 2 and -2.9 as -2.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			// CheckDelegate turns the Lua function in slot 4 into an Action<bool>, which the panel
			// can later invoke with a bool to call back into Lua.
			Action<bool> arg2 = (Action<bool>)ToLua.CheckDelegate<Action<bool>>(L, 4);
			obj.ShowConfirmUpdateButton(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowConfirmRestartButton(IntPtr L)
	{
		try
		{
			// Same pattern as ShowConfirmUpdateButton without the int: self, a boolean and a Lua
			// function converted to Action<bool>.
			ToLua.CheckArgsCount(L, 3);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			Action<bool> arg1 = (Action<bool>)ToLua.CheckDelegate<Action<bool>>(L, 3);
			obj.ShowConfirmRestartButton(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowConfirmClearCacheButton(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UILoadPanel obj = (UILoadPanel)ToLua.CheckObject<UILoadPanel>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			Action<bool> arg1 = (Action<bool>)ToLua.CheckDelegate<Action<bool>>(L, 3);
			obj.ShowConfirmClearCacheButton(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a non-Unity object in either slot makes the cast
			// throw and becomes a Lua error; a nil slot yields null, and Unity's == treats a
			// destroyed object as equal to null.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_confirmBtnTxt(IntPtr L)
	{
		// o is declared outside the try so the catch can hand it, with the nil-index message, to
		// toluaL_exception when the read fails.
		object o = null;
		try
		{
			// Getters take self through ToObject without a type check; a nil self gives null and
			// the member access throws, which the catch reports.
			o = ToLua.ToObject(L, 1);
			UILib.Text ret = ((UILoadPanel)o).confirmBtnTxt;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index confirmBtnTxt on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cancelBtnTxt(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UILib.Text ret = ((UILoadPanel)o).cancelBtnTxt;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cancelBtnTxt on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clearCacheTxt(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UILib.Text ret = ((UILoadPanel)o).clearCacheTxt;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clearCacheTxt on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			// Instance is static, so this getter reads nothing from the stack.
			ToLua.Push(L, UILoadPanel.Instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsProcessEnd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			// The bool is pushed as a Lua boolean, not as a number.
			bool ret = ((UILoadPanel)o).IsProcessEnd;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsProcessEnd on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsShowComplete(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((UILoadPanel)o).IsShowComplete;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsShowComplete on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_confirmBtnTxt(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UILoadPanel obj = (UILoadPanel)o;
			// The new value must be a UILib.Text; CheckObject throws on another type before the
			// assignment, so the field keeps its old value.
			UILib.Text arg0 = (UILib.Text)ToLua.CheckObject<UILib.Text>(L, 2);
			obj.confirmBtnTxt = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index confirmBtnTxt on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cancelBtnTxt(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UILoadPanel obj = (UILoadPanel)o;
			UILib.Text arg0 = (UILib.Text)ToLua.CheckObject<UILib.Text>(L, 2);
			obj.cancelBtnTxt = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cancelBtnTxt on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clearCacheTxt(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UILoadPanel obj = (UILoadPanel)o;
			UILib.Text arg0 = (UILib.Text)ToLua.CheckObject<UILib.Text>(L, 2);
			obj.clearCacheTxt = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clearCacheTxt on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsProcessEnd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UILoadPanel obj = (UILoadPanel)o;
			// Any non-boolean in slot 2 raises an error before IsProcessEnd is touched.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsProcessEnd = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsProcessEnd on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsShowComplete(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UILoadPanel obj = (UILoadPanel)o;
			// Same rule as set_IsProcessEnd: argument 2 must be a boolean or the property stays
			// unchanged.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsShowComplete = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsShowComplete on a nil value");
		}
	}
}
