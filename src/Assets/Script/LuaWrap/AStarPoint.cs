/// <summary>
/// Exposes AStarPoint to Lua as a class named AStarPoint, with a New constructor, integer x and y
/// fields that can be read and written, string conversion and a GetClassType query. Register opens
/// and closes the class itself, and each callback below is bound to one Lua name. Every callback
/// reads its arguments from the Lua stack, converts them to C# values and returns the number of
/// values it pushed back.
/// </summary>
public class AStarPointWrap {
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(AStarPoint), null, "AStarPoint");
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateAStarPoint));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("x", new LuaInterface.LuaCSFunction(get_x), new LuaInterface.LuaCSFunction(set_x));
		L.RegVar("y", new LuaInterface.LuaCSFunction(get_y), new LuaInterface.LuaCSFunction(set_y));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(GetClassType));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateAStarPoint(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2) {
				// luaL_checknumber yields a double, and the cast truncates toward zero, so
				// New(3.7, -2.5) builds the point (3, -2); a non-number argument raises a Lua
				// error.
				int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				AStarPoint obj = new AStarPoint(arg0,arg1);
				LuaInterface.ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 0) {
				AStarPoint obj = new AStarPoint();
				LuaInterface.ToLua.PushValue(L, obj);
				return 1;
			}
			else {
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: AStarPoint.New");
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
	static int get_x(System.IntPtr L) {
		// Declared outside the try so the catch can pass the target, which may still be null, to
		// toluaL_exception together with the nil-index message.
		object o = null;

		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((AStarPoint)o).x;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index x on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_y(System.IntPtr L) {
		object o = null;

		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((AStarPoint)o).y;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index y on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_x(System.IntPtr L) {
		object o = null;

		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			AStarPoint obj = (AStarPoint)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.x = arg0;
			// Writes obj back into stack slot 1. If the cast produced an unboxed copy, assigning
			// obj.x alone would leave the Lua-side value unchanged.
			LuaInterface.ToLua.SetBack(L, 1, obj);
			// Setters push nothing, so they report zero results.
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index x on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_y(System.IntPtr L) {
		object o = null;

		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			AStarPoint obj = (AStarPoint)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.y = arg0;
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index y on a nil value");
		}
	}

	static System.Type classType = typeof(AStarPoint);
}
