/*
 * Exposes VisualPropertyInfo to Lua scripts through ToLua bindings. Register opens a class table
 * for the type, binds each Lua-visible name to a static callback here, and then closes the table.
 * Each callback reads its arguments from the Lua stack by position, calls the matching
 * VisualPropertyInfo member, pushes any result and returns how many values it pushed. Instance
 * callbacks expect the object at stack index 1, so Lua calls them with colon syntax, while
 * MergeVisualInfo and the two sub-anim list functions are called on the class. Exceptions are
 * turned into Lua errors instead of escaping across the native boundary.
 */
using System;
using LuaInterface;

public class VisualPropertyInfoWrap
{
	/// <summary>
	/// BeginClass and EndClass bracket the registrations, so every RegFunction call has to stay
	/// between them; object is given as the base type.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(VisualPropertyInfo), typeof(object), "VisualPropertyInfo");
		L.RegFunction("MergeVisualInfo", MergeVisualInfo);
		L.RegFunction("SetSubAnimNameList", SetSubAnimNameList);
		L.RegFunction("GetSubAnimNameList", GetSubAnimNameList);
		L.RegFunction("addPartElement", addPartElement);
		L.RegFunction("setBoneName", setBoneName);
		L.RegFunction("setBoneAndAnim", setBoneAndAnim);
		L.RegFunction("setPrefabName", setPrefabName);
		L.RegFunction("setUseAbsolutePath", setUseAbsolutePath);
		L.RegFunction("getUseAbsolutePath", getUseAbsolutePath);
		L.RegFunction("setRapidCreate", setRapidCreate);
		L.RegFunction("getRapidCreate", getRapidCreate);
		L.RegFunction("setUseSubAnimRes", setUseSubAnimRes);
		L.RegFunction("PrintPartInfo", PrintPartInfo);
		L.RegFunction("GetInfo", GetInfo);
		// Lua creates instances with VisualPropertyInfo.New(), which maps to the private creator
		// below.
		L.RegFunction("New", _CreateVisualPropertyInfo);
		// Uses ToLua's shared string operator so tostring(obj) works on instances in Lua.
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateVisualPropertyInfo(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed, and only zero is accepted; for
			// example, New(1) gives a count of 1 and raises the error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				VisualPropertyInfo obj = new VisualPropertyInfo();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error naming the constructor, so scripts see which call
				// failed.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: VisualPropertyInfo.New");
			}
		}
		catch (Exception e)
		{
			// Catching here turns a managed exception into a Lua error instead of letting it
			// unwind through native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// This value is cached once and pushed by GetClassType, which takes no arguments and has no
	/// try block.
	/// </summary>
	static Type classType = typeof(VisualPropertyInfo);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MergeVisualInfo(IntPtr L)
	{
		try
		{
			// This is a static merge, so both arguments are VisualPropertyInfo instances at
			// indices 1 and 2; nothing goes back to Lua, hence the return of 0.
			ToLua.CheckArgsCount(L, 2);
			VisualPropertyInfo obj = (VisualPropertyInfo)ToLua.CheckObject<VisualPropertyInfo>(L, 1);
			VisualPropertyInfo visualInfo = (VisualPropertyInfo)ToLua.CheckObject<VisualPropertyInfo>(L, 2);
			VisualPropertyInfo.MergeVisualInfo(obj, visualInfo);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSubAnimNameList(IntPtr L)
	{
		try
		{
			// The only argument is a Lua array of strings at index 1, so this is called on the
			// class rather than on an instance, for example
			// VisualPropertyInfo.SetSubAnimNameList({"a","b"}).
			ToLua.CheckArgsCount(L, 1);
			string[] nameList = ToLua.CheckStringArray(L, 1);
			VisualPropertyInfo.SetSubAnimNameList(nameList);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSubAnimNameList(IntPtr L)
	{
		try
		{
			// This takes no arguments, and the List is pushed with PushSealed as the single return
			// value.
			ToLua.CheckArgsCount(L, 0);
			System.Collections.Generic.List<string> o = VisualPropertyInfo.GetSubAnimNameList();
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addPartElement(IntPtr L)
	{
		try
		{
			// It expects four values: the object at index 1, followed by the part, model and bone
			// name strings in that order.
			ToLua.CheckArgsCount(L, 4);
			VisualPropertyInfo obj = (VisualPropertyInfo)ToLua.CheckObject<VisualPropertyInfo>(L, 1);
			string _partName = ToLua.CheckString(L, 2);
			string _modelName = ToLua.CheckString(L, 3);
			string _boneName = ToLua.CheckString(L, 4);
			obj.addPartElement(_partName, _modelName, _boneName);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setBoneName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VisualPropertyInfo obj = (VisualPropertyInfo)ToLua.CheckObject<VisualPropertyInfo>(L, 1);
			string name = ToLua.CheckString(L, 2);
			obj.setBoneName(name);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setBoneAndAnim(IntPtr L)
	{
		try
		{
			// It expects the object, then the bone name, then the animation clip name, read in
			// that order.
			ToLua.CheckArgsCount(L, 3);
			VisualPropertyInfo obj = (VisualPropertyInfo)ToLua.CheckObject<VisualPropertyInfo>(L, 1);
			string boneName = ToLua.CheckString(L, 2);
			string animClipName = ToLua.CheckString(L, 3);
			obj.setBoneAndAnim(boneName, animClipName);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPrefabName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VisualPropertyInfo obj = (VisualPropertyInfo)ToLua.CheckObject<VisualPropertyInfo>(L, 1);
			string name = ToLua.CheckString(L, 2);
			obj.setPrefabName(name);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setUseAbsolutePath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VisualPropertyInfo obj = (VisualPropertyInfo)ToLua.CheckObject<VisualPropertyInfo>(L, 1);
			// luaL_checkboolean reads index 2 as the flag, and the setter pushes nothing back.
			bool flag = LuaDLL.luaL_checkboolean(L, 2);
			obj.setUseAbsolutePath(flag);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getUseAbsolutePath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VisualPropertyInfo obj = (VisualPropertyInfo)ToLua.CheckObject<VisualPropertyInfo>(L, 1);
			// The getter's result goes back as a Lua boolean, giving one return value.
			LuaDLL.lua_pushboolean(L, obj.getUseAbsolutePath());
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setRapidCreate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VisualPropertyInfo obj = (VisualPropertyInfo)ToLua.CheckObject<VisualPropertyInfo>(L, 1);
			// The mode is read as a boolean from index 2, in the same way as setUseAbsolutePath.
			bool createmode = LuaDLL.luaL_checkboolean(L, 2);
			obj.setRapidCreate(createmode);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getRapidCreate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VisualPropertyInfo obj = (VisualPropertyInfo)ToLua.CheckObject<VisualPropertyInfo>(L, 1);
			LuaDLL.lua_pushboolean(L, obj.getRapidCreate());
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setUseSubAnimRes(IntPtr L)
	{
		try
		{
			// Only the object itself is passed, since the method takes no flag.
			ToLua.CheckArgsCount(L, 1);
			VisualPropertyInfo obj = (VisualPropertyInfo)ToLua.CheckObject<VisualPropertyInfo>(L, 1);
			obj.setUseSubAnimRes();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PrintPartInfo(IntPtr L)
	{
		try
		{
			// Only the object is passed, and nothing is returned to Lua.
			ToLua.CheckArgsCount(L, 1);
			VisualPropertyInfo obj = (VisualPropertyInfo)ToLua.CheckObject<VisualPropertyInfo>(L, 1);
			obj.PrintPartInfo();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VisualPropertyInfo obj = (VisualPropertyInfo)ToLua.CheckObject<VisualPropertyInfo>(L, 1);
			string c = obj.GetInfo();
			// The string from GetInfo is pushed as the single return value.
			LuaDLL.lua_pushstring(L, c);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
