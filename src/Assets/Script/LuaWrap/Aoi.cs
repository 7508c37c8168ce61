/// <summary>
/// Binds Aoi to Lua under the name Aoi, with Singleton&lt;Aoi&gt; registered as its base, so Lua
/// can reach an instance through GetInstance or build one through New. Instance methods expect the
/// Aoi object in stack slot 1 and check an exact argument count that includes it, so
/// obj:AddEntity(a, b, c, d) passes five values. Numbers that stand for AoiType are truncated to
/// int and cast straight to the enum. Callbacks come in two forms: plain Lua functions, or
/// Aoi.aoiDelegate values that the aoiDelegate factory builds from a Lua function and an optional
/// table.
/// </summary>
public class AoiWrap {
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(Aoi), typeof(Singleton<Aoi>), "Aoi");
		L.RegFunction("GetInstance", new LuaInterface.LuaCSFunction(GetInstance));
		L.RegFunction("OnUpdate", new LuaInterface.LuaCSFunction(OnUpdate));
		L.RegFunction("SetEnable", new LuaInterface.LuaCSFunction(SetEnable));
		L.RegFunction("SetRadis", new LuaInterface.LuaCSFunction(SetRadis));
		L.RegFunction("ClearAll", new LuaInterface.LuaCSFunction(ClearAll));
		L.RegFunction("AddEntity", new LuaInterface.LuaCSFunction(AddEntity));
		L.RegFunction("DelEntity", new LuaInterface.LuaCSFunction(DelEntity));
		L.RegFunction("RegisterEnterCallBack", new LuaInterface.LuaCSFunction(RegisterEnterCallBack));
		L.RegFunction("RegisterLeaveCallBack", new LuaInterface.LuaCSFunction(RegisterLeaveCallBack));
		L.RegFunction("RegisterEnterCallBackDelegate", new LuaInterface.LuaCSFunction(RegisterEnterCallBackDelegate));
		L.RegFunction("RegisterLeaveCallBackDelegate", new LuaInterface.LuaCSFunction(RegisterLeaveCallBackDelegate));
		L.RegFunction("EntityUpdate", new LuaInterface.LuaCSFunction(EntityUpdate));
		L.RegFunction("ChangeType", new LuaInterface.LuaCSFunction(ChangeType));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateAoi));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegFunction("aoiDelegate", new LuaInterface.LuaCSFunction(Aoi_aoiDelegate));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(GetClassType));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateAoi(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0) {
				Aoi obj = new Aoi();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else {
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Aoi.New");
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
	static int GetInstance(System.IntPtr L) {
		try {
			// The expected count is zero, so Lua must call Aoi.GetInstance() with a dot; a colon
			// call would add an argument and fail the check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Aoi o = Aoi.GetInstance();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnUpdate(System.IntPtr L) {
		try {
			// A count of 1 is just the self argument, so Lua must call obj:OnUpdate() with a
			// colon; a dot call without obj fails the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject<Aoi> validates slot 1 as an Aoi before the cast.
			Aoi obj = (Aoi)LuaInterface.ToLua.CheckObject<Aoi>(L, 1);
			obj.OnUpdate();
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetEnable(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Aoi obj = (Aoi)LuaInterface.ToLua.CheckObject<Aoi>(L, 1);
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.SetEnable(arg0);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRadis(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			Aoi obj = (Aoi)LuaInterface.ToLua.CheckObject<Aoi>(L, 1);
			// The number is truncated to int and then cast to AoiType, so 2.9 selects enum value
			// 2; the cast accepts any integer, not only declared members.
			AoiType arg0 = (AoiType)((int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			// Slots 3 and 4 are narrowed from double to float before being passed to SetRadis.
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			obj.SetRadis(arg0, arg1, arg2);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ClearAll(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Aoi obj = (Aoi)LuaInterface.ToLua.CheckObject<Aoi>(L, 1);
			obj.ClearAll();
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddEntity(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			Aoi obj = (Aoi)LuaInterface.ToLua.CheckObject<Aoi>(L, 1);
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			AoiType arg1 = (AoiType)((int)LuaInterface.LuaDLL.luaL_checknumber(L, 3));
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			// ToVector2 reads a Unity Vector2 from slot 5. The four arguments after self map in
			// order to AddEntity's bool, type, integer and position.
			UnityEngine.Vector2 arg3 = LuaInterface.ToLua.ToVector2(L, 5);
			// AddEntity's integer result is the only value pushed, so Lua receives it as the
			// call's return value.
			int o = obj.AddEntity(arg0, arg1, arg2, arg3);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DelEntity(System.IntPtr L) {
		try {
			// Three values: self, the AoiType number and the integer that identifies the entity to
			// remove.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Aoi obj = (Aoi)LuaInterface.ToLua.CheckObject<Aoi>(L, 1);
			AoiType arg0 = (AoiType)((int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.DelEntity(arg0, arg1);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RegisterEnterCallBack(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Aoi obj = (Aoi)LuaInterface.ToLua.CheckObject<Aoi>(L, 1);
			AoiType arg0 = (AoiType)((int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			// Slot 3 must be a Lua function, which is handed to Aoi as is. The Delegate variants
			// below take an Aoi.aoiDelegate instead.
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 3);
			obj.RegisterEnterCallBack(arg0, arg1);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RegisterLeaveCallBack(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Aoi obj = (Aoi)LuaInterface.ToLua.CheckObject<Aoi>(L, 1);
			AoiType arg0 = (AoiType)((int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 3);
			obj.RegisterLeaveCallBack(arg0, arg1);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RegisterEnterCallBackDelegate(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Aoi obj = (Aoi)LuaInterface.ToLua.CheckObject<Aoi>(L, 1);
			AoiType arg0 = (AoiType)((int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			// CheckDelegate<Aoi.aoiDelegate> reads slot 3 as that delegate type, such as one
			// produced by the aoiDelegate factory registered in this class.
			Aoi.aoiDelegate arg1 = (Aoi.aoiDelegate)LuaInterface.ToLua.CheckDelegate<Aoi.aoiDelegate>(L, 3);
			obj.RegisterEnterCallBackDelegate(arg0, arg1);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RegisterLeaveCallBackDelegate(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Aoi obj = (Aoi)LuaInterface.ToLua.CheckObject<Aoi>(L, 1);
			AoiType arg0 = (AoiType)((int)LuaInterface.LuaDLL.luaL_checknumber(L, 2));
			Aoi.aoiDelegate arg1 = (Aoi.aoiDelegate)LuaInterface.ToLua.CheckDelegate<Aoi.aoiDelegate>(L, 3);
			obj.RegisterLeaveCallBackDelegate(arg0, arg1);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int EntityUpdate(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Aoi obj = (Aoi)LuaInterface.ToLua.CheckObject<Aoi>(L, 1);
			// Slot 2 is truncated to int and slot 3 is read as a Vector2, matching AddEntity's
			// identifier and position arguments.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector2 arg1 = LuaInterface.ToLua.ToVector2(L, 3);
			obj.EntityUpdate(arg0, arg1);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ChangeType(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Aoi obj = (Aoi)LuaInterface.ToLua.CheckObject<Aoi>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// ChangeType takes the integer from slot 2 and a boolean from slot 3; a non-boolean
			// value in slot 3 raises a Lua error.
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			obj.ChangeType(arg0, arg1);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Aoi_aoiDelegate(System.IntPtr L) {
		try {
			// With one argument, the delegate wraps only the Lua function. With more, slot 2 must
			// be a table, which DelegateTraits binds along with the function, and values past slot
			// 2 are ignored. A call with zero arguments fails at CheckLuaFunction, because slot 1
			// is read before the count is tested.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

			if (count == 1) {
				System.Delegate o = LuaInterface.DelegateTraits<Aoi.aoiDelegate>.Create(arg0);
				LuaInterface.ToLua.Push(L, o);
			}
			else {
				LuaInterface.LuaTable arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
				System.Delegate o = LuaInterface.DelegateTraits<Aoi.aoiDelegate>.Create(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
			}

			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Cached Type that GetClassType pushes to Lua.
	/// </summary>
	static System.Type classType = typeof(Aoi);
}
