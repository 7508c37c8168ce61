/*
 * Exposes the UIFollowTarget component to Lua through ToLua. Register builds a class table named
 * UIFollowTarget with MonoBehaviour as its base, and each private static callback reads its
 * arguments from the Lua stack, calls the matching C# member, and returns how many values it
 * pushed back. Instance methods expect the component at stack index 1, while Create and
 * ChangeShowScaleSpeed are static and take only plain arguments. Every callback catches exceptions
 * and passes them to toluaL_exception, so a C# failure becomes a Lua error instead of escaping
 * across the native callback boundary.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UIFollowTargetWrap
{
	/// <summary>
	/// Must run against the LuaState before any script uses UIFollowTarget. Each RegFunction
	/// between BeginClass and EndClass binds a Lua name to a callback on this class table, and __eq
	/// and __tostring are installed as metamethods.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIFollowTarget), typeof(MonoBehaviour), "UIFollowTarget");
		L.RegFunction("clearTarget", new LuaCSFunction(UIFollowTargetWrap.clearTarget));
		L.RegFunction("Create", new LuaCSFunction(UIFollowTargetWrap.Create));
		L.RegFunction("ChangeShowScaleSpeed", new LuaCSFunction(UIFollowTargetWrap.ChangeShowScaleSpeed));
		L.RegFunction("SetGameCamera", new LuaCSFunction(UIFollowTargetWrap.SetGameCamera));
		L.RegFunction("SetVisible", new LuaCSFunction(UIFollowTargetWrap.SetVisible));
		L.RegFunction("SetControlShow", new LuaCSFunction(UIFollowTargetWrap.SetControlShow));
		L.RegFunction("__eq", new LuaCSFunction(UIFollowTargetWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegFunction("GetClassType", new LuaCSFunction(UIFollowTargetWrap.GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// Pushes the System.Type held in classType and reports one return value, so Lua can get at the
	/// wrapped type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, UIFollowTargetWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int clearTarget(IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument is accepted, the component itself, since clearTarget is called
			// with no parameters.
			ToLua.CheckArgsCount(L, 1);
			UIFollowTarget uifollowTarget = (UIFollowTarget)ToLua.CheckObject<UIFollowTarget>(L, 1);
			uifollowTarget.clearTarget();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Create(IntPtr L)
	{
		int result;
		try
		{
			// The overload is chosen only by argument count: 2 passes anchor and widget, 3 adds
			// the controlShow flag, 4 also adds a layer. Any other count, including 0 or 5, raises
			// the invalid-arguments error.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				Transform targetAnchor = (Transform)ToLua.CheckObject<Transform>(L, 1);
				Transform targetWdiget = (Transform)ToLua.CheckObject<Transform>(L, 2);
				UIFollowTarget.Create(targetAnchor, targetWdiget);
				result = 0;
			}
			else if (num == 3)
			{
				Transform targetAnchor2 = (Transform)ToLua.CheckObject<Transform>(L, 1);
				Transform transform = (Transform)ToLua.CheckObject<Transform>(L, 2);
				bool controlShow = LuaDLL.luaL_checkboolean(L, 3);
				UIFollowTarget.Create(targetAnchor2, transform, controlShow);
				result = 0;
			}
			else if (num == 4)
			{
				Transform targetAnchor3 = (Transform)ToLua.CheckObject<Transform>(L, 1);
				Transform targetWdiget2 = (Transform)ToLua.CheckObject<Transform>(L, 2);
				bool controlShow2 = LuaDLL.luaL_checkboolean(L, 3);
				// Lua numbers arrive as double and the int cast truncates toward zero, so a layer
				// of 5.9 becomes 5 and -1.5 becomes -1.
				int layer = (int)LuaDLL.luaL_checknumber(L, 4);
				UIFollowTarget.Create(targetAnchor3, targetWdiget2, controlShow2, layer);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: UIFollowTarget.Create");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeShowScaleSpeed(IntPtr L)
	{
		int result;
		try
		{
			// Static call, so no instance sits on the stack; both arguments must be numbers and
			// are narrowed from double to float.
			ToLua.CheckArgsCount(L, 2);
			float from = (float)LuaDLL.luaL_checknumber(L, 1);
			float scaleSpeed = (float)LuaDLL.luaL_checknumber(L, 2);
			UIFollowTarget.ChangeShowScaleSpeed(from, scaleSpeed);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetGameCamera(IntPtr L)
	{
		int result;
		try
		{
			// Index 1 must be the UIFollowTarget and index 2 the Camera; any count other than two
			// is rejected before either is read.
			ToLua.CheckArgsCount(L, 2);
			UIFollowTarget uifollowTarget = (UIFollowTarget)ToLua.CheckObject<UIFollowTarget>(L, 1);
			Camera gameCamera = (Camera)ToLua.CheckObject(L, 2, typeof(Camera));
			uifollowTarget.SetGameCamera(gameCamera);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetVisible(IntPtr L)
	{
		int result;
		try
		{
			// The flag at index 2 must be a Lua boolean, checked by luaL_checkboolean.
			ToLua.CheckArgsCount(L, 2);
			UIFollowTarget uifollowTarget = (UIFollowTarget)ToLua.CheckObject<UIFollowTarget>(L, 1);
			bool visible = LuaDLL.luaL_checkboolean(L, 2);
			uifollowTarget.SetVisible(visible);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetControlShow(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIFollowTarget uifollowTarget = (UIFollowTarget)ToLua.CheckObject<UIFollowTarget>(L, 1);
			GameObject showObj = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			uifollowTarget.SetControlShow(showObj);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both operands go through `as`, so anything that is not a UnityEngine.Object becomes
			// null. Unity's overloaded == then treats a destroyed object as equal to null, so a
			// destroyed component compared with nil yields true.
			UnityEngine.Object obj = ToLua.ToObject(L, 1) as UnityEngine.Object;
			UnityEngine.Object obj2 = ToLua.ToObject(L, 2) as UnityEngine.Object;
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The type GetClassType hands back to Lua.
	/// </summary>
	private static Type classType = typeof(UIFollowTarget);
}
