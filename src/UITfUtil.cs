/*
 * Binds the helpers of UI.UITfUtil into a Lua static library named UITfUtil, using the same
 * register-then-forward pattern as the UIRtfUtil bindings. Each callback checks its argument count
 * and reads a Transform plus any string, boolean, GameObject or numbers from fixed stack slots. It
 * then calls the UI.UITfUtil method of the same name and returns how many values it pushed. This
 * library offers only the name, activity, lookup, parenting, position, rotation and scale calls,
 * and every callback turns exceptions into Lua errors.
 */
using UnityEngine;
using DG.Tweening;
using LuaInterface;

public class UI_UITfUtilWrap {
	/// <summary>
	/// Lua reaches these as UITfUtil.SetName, UITfUtil.SetPos and so on; anchor, offset and pivot
	/// helpers exist only in the UIRtfUtil table.
	/// </summary>
	public static void Register(LuaInterface.LuaState L) {
		L.BeginStaticLibs("UITfUtil");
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
		L.RegFunction("GetClassType", GetClassType);
		L.EndStaticLibs();
	}

	/// <summary>
	/// Cached once and pushed unchanged by GetClassType, so Lua can refer to UI.UITfUtil as a type.
	/// </summary>
	private static System.Type classType = typeof(UI.UITfUtil);

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L) {
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetName(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Slot 1 is read with the generic CheckObject form typed to Transform, rather than the
			// typeof overload that the UIRtfUtil bindings use.
			UnityEngine.Transform t = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			string name = LuaInterface.ToLua.CheckString(L, 2);
			UI.UITfUtil.SetName(t, name);
			return 0;
		}
		catch(System.Exception e) {
			// Converts any exception from the checks or from UI.UITfUtil into a Lua error, so it
			// never unwinds through the native caller.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetActive(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform t = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			bool active = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			UI.UITfUtil.SetActive(t, active);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int FindObject(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform t = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			string str = LuaInterface.ToLua.CheckString(L, 2);
			// The lookup result is pushed as the single Lua return value, which is why this
			// callback returns 1.
			UnityEngine.GameObject o = UI.UITfUtil.FindObject(t, str);
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetParent(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform go = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			// As in UIRtfUtil.SetParent, the parent is passed as a GameObject, while the child is
			// a Transform.
			UnityEngine.GameObject parentGo = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			UI.UITfUtil.SetParent(go, parentGo);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPos(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform go = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			// Lua doubles are narrowed to float, and the two numbers are forwarded as x and z; no
			// y is read in this call.
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			UI.UITfUtil.SetPos(go, x, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPosV3(System.IntPtr L) {
		try {
			// Four slots: the transform followed by x, y and z.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform go = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			UI.UITfUtil.SetPosV3(go, x, y, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetLocalPos(System.IntPtr L) {
		try {
			// Two-number local-space counterpart of SetPos, again forwarded as x and z.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform go = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			UI.UITfUtil.SetLocalPos(go, x, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetLocalPosV3(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform go = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			UI.UITfUtil.SetLocalPosV3(go, x, y, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetRotation(System.IntPtr L) {
		try {
			// Slots 2 to 4 are forwarded in x, y, z order to UI.UITfUtil.SetRotation.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform go = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			UI.UITfUtil.SetRotation(go, x, y, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetScale(System.IntPtr L) {
		try {
			// Same four-slot shape as SetRotation, with the three numbers forwarded to SetScale.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform go = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float x = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			UI.UITfUtil.SetScale(go, x, y, z);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
