/*
 * Exposes the C# MyAvatar type to Lua scripts through ToLua. Register builds a Lua class table
 * named MyAvatar and binds each Lua name to one static callback in this class. Each callback reads
 * its arguments from the Lua stack, calls the matching MyAvatar constructor or member, pushes any
 * return value and returns how many values it pushed. For instance methods, the avatar itself sits
 * in stack slot 1, so Lua calls them with the colon syntax, as in avatar:Clear(). A C# exception
 * in any callback except GetClassType is caught and raised in Lua as a Lua error.
 */
using System;
using LuaInterface;

public class MyAvatarWrap
{
	/// <summary>
	/// The base is given as object, so the binding inherits no other wrapped class. Every
	/// RegFunction call must sit between BeginClass and EndClass, which open and close the table
	/// being filled.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MyAvatar), typeof(object), "MyAvatar");
		L.RegFunction("DestroyFromMgr", new LuaCSFunction(MyAvatarWrap.DestroyFromMgr));
		L.RegFunction("Destroy", new LuaCSFunction(MyAvatarWrap.Destroy));
		L.RegFunction("Clear", new LuaCSFunction(MyAvatarWrap.Clear));
		L.RegFunction("SetUiSprite", new LuaCSFunction(MyAvatarWrap.SetUiSprite));
		L.RegFunction("SetBoxColliderInfo", new LuaCSFunction(MyAvatarWrap.SetBoxColliderInfo));
		L.RegFunction("GetEventListener", new LuaCSFunction(MyAvatarWrap.GetEventListener));
		L.RegFunction("OnPress", new LuaCSFunction(MyAvatarWrap.OnPress));
		L.RegFunction("OnPressUp", new LuaCSFunction(MyAvatarWrap.OnPressUp));
		L.RegFunction("OnDrag", new LuaCSFunction(MyAvatarWrap.OnDrag));
		L.RegFunction("SetAvatarAnimation", new LuaCSFunction(MyAvatarWrap.SetAvatarAnimation));
		L.RegFunction("RefreshAvatar", new LuaCSFunction(MyAvatarWrap.RefreshAvatar));
		L.RegFunction("SetCameraPosition", new LuaCSFunction(MyAvatarWrap.SetCameraPosition));
		L.RegFunction("SetCameraArg", new LuaCSFunction(MyAvatarWrap.SetCameraArg));
		L.RegFunction("GetCamera", new LuaCSFunction(MyAvatarWrap.GetCamera));
		L.RegFunction("SetActive", new LuaCSFunction(MyAvatarWrap.SetActive));
		// Lua builds avatars with MyAvatar.New(...), which reaches _CreateMyAvatar rather than a
		// constructor directly.
		L.RegFunction("New", new LuaCSFunction(MyAvatarWrap._CreateMyAvatar));
		// tostring(avatar) in Lua goes through ToLua's shared op_ToString helper.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegFunction("GetClassType", new LuaCSFunction(MyAvatarWrap.GetClassType));
		L.EndClass();
	}

    /// <summary>
    /// The attribute lets a static method be handed to native Lua as a callback under ahead-of-time
    /// compilation such as IL2CPP. The int returned is the count of results left on the Lua stack.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMyAvatar(IntPtr L)
	{
		int result;
		try
		{
			// The overload is chosen only by argument count. With 7 arguments,
			// bDontCreateModelObjFromMgr is passed as false. With 8, Lua supplies it. Any other
			// count, such as 6, raises a Lua error naming MyAvatar.New.
			int num = LuaDLL.lua_gettop(L);
			global::MyAvatar obj;
			if (num == 7)
			{
				global::ModelObject modelObj = (global::ModelObject)ToLua.CheckObject<global::ModelObject>(L, 1);
				UnityEngine.Vector3 localPosition = ToLua.ToVector3(L, 2);
				// Lua numbers arrive as doubles, and the (int) cast truncates toward zero, so 3.9
				// becomes bodyId 3 and -1.5 becomes -1.
				int bodyId = (int)LuaDLL.luaL_checknumber(L, 3);
				int weaponId = (int)LuaDLL.luaL_checknumber(L, 4);
				float scale = (float)LuaDLL.luaL_checknumber(L, 5);
				bool bDontCreateAnimator = LuaDLL.luaL_checkboolean(L, 6);
				bool bSelf = LuaDLL.luaL_checkboolean(L, 7);
				obj = new global::MyAvatar(modelObj, localPosition, bodyId, weaponId, scale, bDontCreateAnimator, bSelf, false);
				// One value, the new avatar, is left on the stack, which is why result is 1.
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else if (num == 8)
			{
				global::ModelObject modelObj2 = (global::ModelObject)ToLua.CheckObject<global::ModelObject>(L, 1);
				UnityEngine.Vector3 localPosition2 = ToLua.ToVector3(L, 2);
				int bodyId2 = (int)LuaDLL.luaL_checknumber(L, 3);
				int weaponId2 = (int)LuaDLL.luaL_checknumber(L, 4);
				float scale2 = (float)LuaDLL.luaL_checknumber(L, 5);
				bool bDontCreateAnimator2 = LuaDLL.luaL_checkboolean(L, 6);
				bool bSelf2 = LuaDLL.luaL_checkboolean(L, 7);
				bool bDontCreateModelObjFromMgr = LuaDLL.luaL_checkboolean(L, 8);
				obj = new global::MyAvatar(modelObj2, localPosition2, bodyId2, weaponId2, scale2, bDontCreateAnimator2, bSelf2, bDontCreateModelObjFromMgr);
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MyAvatar.New");
			}
		}
		catch (Exception e)
		{
			// toluaL_exception turns the C# exception into a Lua error, so the failure does not
			// unwind through native Lua frames as a managed exception.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		// Pushes the cached System.Type from classType. It checks no arguments and has no
		// try/catch.
		ToLua.Push(L, MyAvatarWrap.classType);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DestroyFromMgr(IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument, the receiver, is required. A dot call without self, or any
			// extra argument, fails here before the avatar is touched.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error when slot 1 is not a MyAvatar, so the cast that
			// follows only ever sees that type.
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			myAvatar.DestroyFromMgr();
			// Zero results: Lua gets nothing back from DestroyFromMgr.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Destroy(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			myAvatar.Destroy();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Clear(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			myAvatar.Clear();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetUiSprite(IntPtr L)
	{
		int result;
		try
		{
			// The slots are the receiver, a RawImage and a boolean. The flag goes straight to
			// MyAvatar.SetUiSprite.
			ToLua.CheckArgsCount(L, 3);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			UILib.RawImage image = (UILib.RawImage)ToLua.CheckObject<UILib.RawImage>(L, 2);
			bool flag = LuaDLL.luaL_checkboolean(L, 3);
			myAvatar.SetUiSprite(image, flag);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetBoxColliderInfo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			// The collider center and size are read as two separate Vector3 values, center first.
			// Swapping them in Lua silently swaps their meaning.
			UnityEngine.Vector3 center = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 size = ToLua.ToVector3(L, 3);
			myAvatar.SetBoxColliderInfo(center, size);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetEventListener(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			UI.DragLuaListener eventListener = myAvatar.GetEventListener();
			// The listener is returned to Lua as one value.
			ToLua.Push(L, eventListener);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnPress(IntPtr L)
	{
		int result;
		try
		{
			// OnPress, OnPressUp and OnDrag share this shape. Lua passes a PointerEventData it
			// already holds, and the wrapper forwards it unchanged to the avatar's member of the
			// same name.
			ToLua.CheckArgsCount(L, 2);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			myAvatar.OnPress(eventData);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnPressUp(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			myAvatar.OnPressUp(eventData);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDrag(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			myAvatar.OnDrag(eventData);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetAvatarAnimation(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			string stateName = ToLua.CheckString(L, 2);
			// The wrap mode comes in as a number and is cast to UnityEngine.WrapMode. For example,
			// 2 becomes WrapMode.Loop. A C# enum cast passes values that have no named member
			// through unchanged.
			UnityEngine.WrapMode mode = (UnityEngine.WrapMode)((int)LuaDLL.luaL_checknumber(L, 3));
			bool value = myAvatar.SetAvatarAnimation(stateName, mode);
			// The boolean from SetAvatarAnimation is pushed as a Lua boolean, giving one result.
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RefreshAvatar(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			// RefreshAvatar's boolean outcome is the single value Lua receives.
			bool value = myAvatar.RefreshAvatar();
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCameraPosition(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			// Camera placement takes one Vector3 in slot 2.
			UnityEngine.Vector3 position = ToLua.ToVector3(L, 2);
			myAvatar.SetCameraPosition(position);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCameraArg(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			UnityEngine.Vector3 lookAt = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 pos = ToLua.ToVector3(L, 3);
			// The field of view is read as a Lua double and narrowed to float. lookAt and pos are
			// read in that order from slots 2 and 3.
			float fov = (float)LuaDLL.luaL_checknumber(L, 4);
			myAvatar.SetCameraArg(lookAt, pos, fov);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetCamera(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			UnityEngine.Camera camera = myAvatar.GetCamera();
			// PushSealed is ToLua's push for sealed types such as UnityEngine.Camera, whose
			// declared type is its exact runtime type.
			ToLua.PushSealed(L, camera);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetActive(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			global::MyAvatar myAvatar = (global::MyAvatar)ToLua.CheckObject<global::MyAvatar>(L, 1);
			// The boolean in slot 2 is passed straight to MyAvatar.SetActive.
			bool active = LuaDLL.luaL_checkboolean(L, 2);
			myAvatar.SetActive(active);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Initialized once for the class, and read only by GetClassType.
	/// </summary>
	static Type classType = typeof(MyAvatar);
}
