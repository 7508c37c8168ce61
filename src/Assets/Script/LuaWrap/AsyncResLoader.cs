/// <summary>
/// Exposes AsyncResLoader to Lua with a zero-argument New and two static loaders,
/// AsyncLoadCommTexFromLua and AsyncLoadTexture. The loaders take no self argument, so Lua calls
/// them with a dot. Each one checks an exact argument count, converts the Lua values to strings or
/// a string array plus a Lua function, and forwards them, pushing nothing back.
/// </summary>
public class AsyncResLoaderWrap {
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(AsyncResLoader), typeof(System.Object), "AsyncResLoader");
		L.RegFunction("AsyncLoadCommTexFromLua", new LuaInterface.LuaCSFunction(AsyncLoadCommTexFromLua));
		L.RegFunction("AsyncLoadTexture", new LuaInterface.LuaCSFunction(AsyncLoadTexture));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateAsyncResLoader));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(GetClassType));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateAsyncResLoader(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a zero-argument call constructs the loader; any other count raises a Lua error.
			if (count == 0) {
				AsyncResLoader obj = new AsyncResLoader();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else {
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: AsyncResLoader.New");
			}
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L) {
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AsyncLoadCommTexFromLua(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Slot 1 must convert to a string array through CheckStringArray, and slot 2 must be
			// the Lua function forwarded with it.
			string[] arg0 = LuaInterface.ToLua.CheckStringArray(L, 1);
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			AsyncResLoader.AsyncLoadCommTexFromLua(arg0, arg1);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AsyncLoadTexture(System.IntPtr L) {
		try {
			// Exactly three arguments: two strings followed by a Lua function. Because the method
			// is static, a colon call would add a fourth value and fail the count.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 3);
			AsyncResLoader.AsyncLoadTexture(arg0, arg1, arg2);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	static System.Type classType = typeof(AsyncResLoader);
}
