/// <summary>
/// Binds UI.BasePostUIMaterial for Lua and registers BasePostMaterial as its Lua base class.
/// Besides equality, tostring and GetClassType, it exposes SetMaterialEnable. That callback checks
/// the argument count, converts the Lua object and the boolean, and forwards them to the component.
/// </summary>
public class UI_BasePostUIMaterialWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UI.BasePostUIMaterial), typeof(UI.BasePostMaterial), "BasePostUIMaterial");
		L.RegFunction("SetMaterialEnable", new LuaInterface.LuaCSFunction(SetMaterialEnable));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(GetClassType));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetMaterialEnable(System.IntPtr L)
	{
		try
		{
			// The count is two because a Lua method call such as obj:SetMaterialEnable(true)
			// passes the component itself as argument 1. CheckObject and luaL_checkboolean reject
			// wrong types before the call is made.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UI.BasePostUIMaterial obj = (UI.BasePostUIMaterial)LuaInterface.ToLua.CheckObject<UI.BasePostUIMaterial>(L, 1);
			bool flag = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.SetMaterialEnable(flag);
			// Returns 0 because nothing is pushed back, so the Lua call yields no values.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = obj == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	static System.Type classType = typeof(UI.BasePostUIMaterial);
}
