/*
 * Exposes UILib.TextLink, a MonoBehaviour, to Lua. It binds CreateLink, which takes a UILib.Text,
 * and a read-write float property, verticalOffset. Equality uses Unity's object comparison, and
 * failures inside any callback are reported as Lua errors.
 */
using System;
using Object = UnityEngine.Object;

public class UILib_TextLinkWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// MonoBehaviour is named as the Lua base class.
		L.BeginClass(typeof(UILib.TextLink), typeof(UnityEngine.MonoBehaviour), "TextLink");
		L.RegFunction("CreateLink", new LuaInterface.LuaCSFunction(CreateLink));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("verticalOffset", new LuaInterface.LuaCSFunction(get_verticalOffset), new LuaInterface.LuaCSFunction(set_verticalOffset));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(GetClassType));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateLink(IntPtr L)
	{
		try
		{
			// Requires exactly the receiver and one argument. Any other count throws, and the
			// catch block reports it as a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UILib.TextLink obj = (UILib.TextLink)LuaInterface.ToLua.CheckObject<UILib.TextLink>(L, 1);
			// CheckObject requires argument 2 to be a UILib.Text; a value of another type is
			// rejected before CreateLink runs.
			UILib.Text arg0 = (UILib.Text)LuaInterface.ToLua.CheckObject<UILib.Text>(L, 2);
			obj.CreateLink(arg0);
			// Zero results, because CreateLink returns nothing to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's == treats a destroyed object as equal to nil. A non-Object argument fails
			// the cast and becomes a Lua error.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_verticalOffset(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.TextLink obj = (UILib.TextLink)o;
			float ret = obj.verticalOffset;
			// The float is widened to a Lua number without loss.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// Passes the receiver so a nil TextLink is reported with the indexing message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index verticalOffset on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_verticalOffset(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILib.TextLink obj = (UILib.TextLink)o;
			// A non-number argument 2 raises a Lua error. A number is narrowed from double to
			// float before assignment.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.verticalOffset = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index verticalOffset on a nil value");
		}
	}

	/// <summary>
	/// Type object returned by GetClassType.
	/// </summary>
	static Type classType = typeof(UILib.TextLink);
}
