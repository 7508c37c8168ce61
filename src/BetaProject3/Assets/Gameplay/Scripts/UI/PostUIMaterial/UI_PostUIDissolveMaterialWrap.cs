/*
 * Exposes UI.PostUIDissolveMaterial to Lua as PostUIDissolveMaterial, based on
 * UI.BasePostUIMaterial. Register binds three setter methods, equality, string conversion and
 * GetClassType, and registers no variables. Each callback checks the argument count and types on
 * the Lua stack at L. It then forwards the values to the material and returns how many results it
 * pushed. A failure in any step is caught and raised in Lua by toluaL_exception.
 */
using System;

public class UI_PostUIDissolveMaterialWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class that every registration up to EndClass attaches to. Members not
		// registered here resolve through the BasePostUIMaterial binding.
		L.BeginClass(typeof(UI.PostUIDissolveMaterial), typeof(UI.BasePostUIMaterial), "PostUIDissolveMaterial");
		L.RegFunction("SetDissolveValue", new LuaInterface.LuaCSFunction(UI_PostUIDissolveMaterialWrap.SetDissolveValue));
		L.RegFunction("SetColorFactor", new LuaInterface.LuaCSFunction(UI_PostUIDissolveMaterialWrap.SetColorFactor));
		L.RegFunction("SetDissolveMap", new LuaInterface.LuaCSFunction(UI_PostUIDissolveMaterialWrap.SetDissolveMap));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(UI_PostUIDissolveMaterialWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(UI_PostUIDissolveMaterialWrap.GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua code call this method in ahead-of-time builds. It returns 1
	/// for the one Type value it pushes.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UI_PostUIDissolveMaterialWrap.classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetDissolveValue(IntPtr L)
	{
		int result;
		try
		{
			// Counts the receiver plus the value, as in mat:SetDissolveValue(x). Other counts
			// raise a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.PostUIDissolveMaterial postUIDissolveMaterial = (UI.PostUIDissolveMaterial)LuaInterface.ToLua.CheckObject<UI.PostUIDissolveMaterial>(L, 1);
			// The Lua double is narrowed to float, so precision beyond single precision is
			// dropped.
			float value = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			postUIDissolveMaterial.SetDissolveValue(value);
			result = 0;
		}
		catch (Exception e)
		{
			// The exception becomes a Lua error, and the value from toluaL_exception stands in as
			// the return count.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetColorFactor(IntPtr L)
	{
		int result;
		try
		{
			// Uses the same two-argument, type-checked pattern as SetDissolveValue.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.PostUIDissolveMaterial postUIDissolveMaterial = (UI.PostUIDissolveMaterial)LuaInterface.ToLua.CheckObject<UI.PostUIDissolveMaterial>(L, 1);
			float value = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			postUIDissolveMaterial.SetColorFactor(value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetDissolveMap(IntPtr L)
	{
		int result;
		try
		{
			// Requires three arguments: the receiver and two strings, as in
			// mat:SetDissolveMap(name, mapType). The strings are passed to the material in that
			// order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UI.PostUIDissolveMaterial postUIDissolveMaterial = (UI.PostUIDissolveMaterial)LuaInterface.ToLua.CheckObject<UI.PostUIDissolveMaterial>(L, 1);
			string pName = LuaInterface.ToLua.CheckString(L, 2);
			string pMapType = LuaInterface.ToLua.CheckString(L, 3);
			postUIDissolveMaterial.SetDissolveMap(pName, pMapType);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			// Neither operand is type-checked before the cast. A non-Unity value throws
			// InvalidCastException, which is reported to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's == makes a destroyed material component equal to null.
			bool b = obj == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Holds the Type that GetClassType returns to Lua.
	/// </summary>
	private static Type classType = typeof(UI.PostUIDissolveMaterial);
}
