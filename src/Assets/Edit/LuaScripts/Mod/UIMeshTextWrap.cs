/*
 * Makes the UIMeshText component callable from Lua through tolua, in the same shape as
 * UILoadPanelWrap. Register declares a Lua class with MonoBehaviour as its base. It binds a static
 * factory, instance methods, the __eq and __tostring metamethods and three string properties. Each
 * callback pulls its arguments from the Lua stack, calls the component, pushes any result and
 * returns the count pushed. Exceptions become Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;
using UnityEngine;
public class UIMeshTextWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIMeshText), typeof(MonoBehaviour), "UIMeshText");
		// Create is registered like the instance methods but is static, so Lua calls
		// UIMeshText.Create(go) with a dot.
		L.RegFunction("Create", new LuaCSFunction(Create));
		L.RegFunction("ChangeSorting", new LuaCSFunction(ChangeSorting));
		L.RegFunction("GetMeshOffetX", new LuaCSFunction(GetMeshOffetX));
		L.RegFunction("GetMeshOffetY", new LuaCSFunction(GetMeshOffetY));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("Text", new LuaCSFunction(get_Text), new LuaCSFunction(set_Text));
		L.RegVar("TextLen", new LuaCSFunction(get_TextLen), new LuaCSFunction(set_TextLen));
		L.RegVar("AtlasName", new LuaCSFunction(get_AtlasName), new LuaCSFunction(set_AtlasName));
		L.RegFunction("GetClassType", new LuaCSFunction(GetClassType));
		L.EndClass();
	}
	static Type classType = typeof(UIMeshText);
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, classType);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The non-generic CheckObject with typeof(GameObject) raises a Lua error when argument
			// 1 is not a GameObject; the created component is the one return value.
			GameObject arg0 = (GameObject)ToLua.CheckObject(L, 1, typeof(GameObject));
			UIMeshText o = UIMeshText.Create(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeSorting(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UIMeshText obj = (UIMeshText)ToLua.CheckObject<UIMeshText>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// Argument 2 is a string and argument 3 a number cast to int, dropping any fraction:
			// 3.5 becomes 3.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.ChangeSorting(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMeshOffetX(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UIMeshText obj = (UIMeshText)ToLua.CheckObject<UIMeshText>(L, 1);
			float o = obj.GetMeshOffetX();
			// The float offset is widened to a Lua number when pushed, giving Lua one return
			// value.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMeshOffetY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UIMeshText obj = (UIMeshText)ToLua.CheckObject<UIMeshText>(L, 1);
			float o = obj.GetMeshOffetY();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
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
			// As in UILoadPanelWrap, slots are read with ToObject and compared with Unity's
			// overloaded ==, so a destroyed component equals null.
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
	static int get_Text(IntPtr L)
	{
		object o = null;
		try
		{
			// Getters read self without a type check; a nil self throws on the member access and
			// is reported with the nil-index message.
			o = ToLua.ToObject(L, 1);
			string ret = ((UIMeshText)o).Text;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Text on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TextLen(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			// TextLen is a string property, so it is pushed and assigned as a string, not a
			// number.
			string ret = ((UIMeshText)o).TextLen;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index TextLen on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AtlasName(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			string ret = ((UIMeshText)o).AtlasName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AtlasName on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Text(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UIMeshText obj = (UIMeshText)o;
			// The new text is read from argument 2 before assignment, so a failed read leaves Text
			// unchanged.
			string arg0 = ToLua.CheckString(L, 2);
			obj.Text = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Text on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_TextLen(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UIMeshText obj = (UIMeshText)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.TextLen = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index TextLen on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AtlasName(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UIMeshText obj = (UIMeshText)o;
			// As with the other setters, AtlasName is only assigned after argument 2 has been read
			// successfully.
			string arg0 = ToLua.CheckString(L, 2);
			obj.AtlasName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AtlasName on a nil value");
		}
	}
}
