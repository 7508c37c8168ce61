/*
 * Exposes the static helpers of UI.UIRtfUtil to Lua through ToLua. Register opens a static library
 * table named UIRtfUtil and binds each Lua-visible name to a callback in this class. Each callback
 * reads its arguments from fixed Lua stack slots and converts them to a RectTransform, a string, a
 * boolean, floats or an Edge value. It then forwards them to the UI.UIRtfUtil method of the same
 * name and returns how many results it pushed back. The count and type checks run before the
 * forwarded call, so a malformed call from Lua fails without reaching UI.UIRtfUtil, and any
 * exception becomes a Lua error instead of escaping into native code.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LuaInterface;

/// <summary>
/// Holds no instance state; its only field is the cached Type that GetClassType hands back to Lua.
/// </summary>
public class UI_UIRtfUtilWrap {
	/// <summary>
	/// Must run against a LuaState before any Lua script can call UIRtfUtil functions. The Lua
	/// names match the C# method names one for one. Every RegFunction sits between BeginStaticLibs
	/// and EndStaticLibs so the functions are collected into the UIRtfUtil table.
	/// </summary>
	public static void Register(LuaInterface.LuaState L) {
		L.BeginStaticLibs("UIRtfUtil");
		L.RegFunction("SetName", SetName);
		L.RegFunction("SetActive", SetActive);
		L.RegFunction("FindObject", FindObject);
		L.RegFunction("SetParent", SetParent);
		L.RegFunction("SetPos", SetPos);
		L.RegFunction("SetPosV3", SetPosV3);
		L.RegFunction("SetLocalPos", SetLocalPos);
		L.RegFunction("SetLocalPosV3", SetLocalPosV3);
		L.RegFunction("SetRotation", SetRotation);
		L.RegFunction("SetScale", SetScale);
		L.RegFunction("SetOffsetMax", SetOffsetMax);
		L.RegFunction("SetOffsetMin", SetOffsetMin);
		L.RegFunction("SetSizeDelta", SetSizeDelta);
		L.RegFunction("SetAnchoredPosition", SetAnchoredPosition);
		L.RegFunction("SetAnchoredPosition3D", SetAnchoredPosition3D);
		L.RegFunction("SetAnchorMax", SetAnchorMax);
		L.RegFunction("SetAnchorMin", SetAnchorMin);
		L.RegFunction("SetHorizontalAnchors", SetHorizontalAnchors);
		L.RegFunction("SetVerticalAnchors", SetVerticalAnchors);
		L.RegFunction("SetCenterAnchors", SetCenterAnchors);
		L.RegFunction("SetFullScreenAnchors", SetFullScreenAnchors);
		L.RegFunction("SetHorizontalPivot", SetHorizontalPivot);
		L.RegFunction("SetVerticalPivot", SetVerticalPivot);
		L.RegFunction("GetClassType", GetClassType);
		L.EndStaticLibs();
	}

	/// <summary>
	/// Computed once at class initialization; GetClassType pushes this same Type object on every
	/// call, so Lua scripts can refer to UI.UIRtfUtil as a type.
	/// </summary>
	private static System.Type classType = typeof(UI.UIRtfUtil);

	/// <summary>
	/// The attribute marks the static method as a native callback, which ahead-of-time compiled
	/// platforms need before the method can be handed to the Lua runtime. Returning 1 tells Lua
	/// that exactly one value, the Type, was pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L) {
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetName(System.IntPtr L) {
		try {
			// Lua calls this as UIRtfUtil.SetName(rect, name); exactly two arguments are accepted,
			// so a missing or extra one raises a Lua error before anything is read.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			string name = LuaInterface.ToLua.CheckString(L, 2);
			UI.UIRtfUtil.SetName(rectTransform, name);
			// A return of 0 means nothing was pushed, so the call yields no values in Lua.
			return 0;
		}
		catch(System.Exception e) {
			// Converts the caught exception into a Lua error and returns its result. Failures from
			// the argument checks above or from UI.UIRtfUtil therefore surface as Lua errors
			// rather than unwinding through the native caller.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetActive(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			// Slot 2 must hold the boolean flag; because slot 1 was checked first, argument errors
			// are reported in slot order.
			bool active = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			UI.UIRtfUtil.SetActive(rectTransform, active);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FindObject(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			string objectName = LuaInterface.ToLua.CheckString(L, 2);
			// The found GameObject becomes the single Lua result, which is why this callback
			// returns 1 instead of 0.
			UnityEngine.GameObject o = UI.UIRtfUtil.FindObject(rectTransform, objectName);
			// GameObject is a sealed class, so the sealed push variant is used to hand it to Lua.
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetParent(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			// The parent arrives as a GameObject, not a Transform, so Lua passes the parent object
			// itself in slot 2.
			UnityEngine.GameObject parentGameObject = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			UI.UIRtfUtil.SetParent(rectTransform, parentGameObject);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetPos(System.IntPtr L) {
		try {
			// Takes three slots: the rect plus two numbers.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			// Lua numbers are doubles and are narrowed to float here; for example, 0.1 becomes
			// 0.100000001490116. Only two coordinates are read and they are forwarded as x and z,
			// so no y value comes from Lua in this call.
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			UI.UIRtfUtil.SetPos(rectTransform, x, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetPosV3(System.IntPtr L) {
		try {
			// Four slots: the rect followed by x, y and z in that order, for the three-axis
			// variant of SetPos.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			UI.UIRtfUtil.SetPosV3(rectTransform, x, y, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetLocalPos(System.IntPtr L) {
		try {
			// Mirrors SetPos, with two numbers forwarded as x and z, but it calls the local-space
			// helper.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			UI.UIRtfUtil.SetLocalPos(rectTransform, x, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetLocalPosV3(System.IntPtr L) {
		try {
			// Three-number counterpart of SetLocalPos, with slots 2, 3 and 4 read as x, y and z.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			UI.UIRtfUtil.SetLocalPosV3(rectTransform, x, y, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRotation(System.IntPtr L) {
		try {
			// Slots 2 to 4 are forwarded in x, y, z order; their interpretation is left to
			// UI.UIRtfUtil.SetRotation.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			UI.UIRtfUtil.SetRotation(rectTransform, x, y, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetScale(System.IntPtr L) {
		try {
			// Same four-slot shape as SetRotation, with the three numbers forwarded to SetScale.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			UI.UIRtfUtil.SetScale(rectTransform, x, y, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetOffsetMax(System.IntPtr L) {
		try {
			// Slot 2 is the X and slot 3 the Y of the new offset, each narrowed from double to
			// float.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float newOffSetMaxX = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float newOffSetMaxY = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			UI.UIRtfUtil.SetOffsetMax(rectTransform, newOffSetMaxX, newOffSetMaxY);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetOffsetMin(System.IntPtr L) {
		try {
			// Same (rect, x, y) layout as SetOffsetMax, forwarded to SetOffsetMin.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float newOffSetMinX = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float newOffSetMinY = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			UI.UIRtfUtil.SetOffsetMin(rectTransform, newOffSetMinX, newOffSetMinY);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSizeDelta(System.IntPtr L) {
		try {
			// Two numbers, width component then height component, forwarded in slot order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			UI.UIRtfUtil.SetSizeDelta(rectTransform, x, y);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetAnchoredPosition(System.IntPtr L) {
		try {
			// The two numbers are handed on in slot order as the second and third parameters of
			// SetAnchoredPosition.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			UI.UIRtfUtil.SetAnchoredPosition(rectTransform, x, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetAnchoredPosition3D(System.IntPtr L) {
		try {
			// Four slots, with slots 2 to 4 forwarded as x, y and z.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			UI.UIRtfUtil.SetAnchoredPosition3D(rectTransform, x, y, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetAnchorMax(System.IntPtr L) {
		try {
			// Slot 2 is the anchor's X and slot 3 its Y.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float newAnchorMaxX = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float newAnchorMaxY = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			UI.UIRtfUtil.SetAnchorMax(rectTransform, newAnchorMaxX, newAnchorMaxY);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetAnchorMin(System.IntPtr L) {
		try {
			// Same layout as SetAnchorMax, forwarded to SetAnchorMin.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float newAnchorMinX = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float newAnchorMinY = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			UI.UIRtfUtil.SetAnchorMin(rectTransform, newAnchorMinX, newAnchorMinY);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetHorizontalAnchors(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			// The edge arrives as a Lua number. The int cast truncates it toward zero, and the
			// result is reinterpreted as RectTransform.Edge without a range check. For example,
			// 1.9 becomes 1, which is Edge.Right, while an integer outside the enum still passes
			// through unchanged.
			UnityEngine.RectTransform.Edge mode = (UnityEngine.RectTransform.Edge)(int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// Slot 3 is forwarded as the trailing float argument.
			float left = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			UI.UIRtfUtil.SetHorizontalAnchors(rectTransform, mode, left);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetVerticalAnchors(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			// Same Edge conversion as SetHorizontalAnchors, so Lua callers use the same (rect,
			// edge, value) shape for both axes.
			UnityEngine.RectTransform.Edge mode = (UnityEngine.RectTransform.Edge)(int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float left = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			UI.UIRtfUtil.SetVerticalAnchors(rectTransform, mode, left);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetCenterAnchors(System.IntPtr L) {
		try {
			// Only the rect is taken; passing a second argument fails the count check rather than
			// being ignored.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			UI.UIRtfUtil.SetCenterAnchors(rectTransform);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetFullScreenAnchors(System.IntPtr L) {
		try {
			// Single-argument form, like SetCenterAnchors.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			UI.UIRtfUtil.SetFullScreenAnchors(rectTransform);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetHorizontalPivot(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			// One float for the pivot's X; no Y component is read from Lua.
			float pivotX = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UI.UIRtfUtil.SetHorizontalPivot(rectTransform, pivotX);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetVerticalPivot(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			// One float for the pivot's Y; no X component is read from Lua.
			float pivotY = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UI.UIRtfUtil.SetVerticalPivot(rectTransform, pivotY);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
