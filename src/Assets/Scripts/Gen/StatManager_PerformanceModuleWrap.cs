/// <summary>
/// Exposes the C# type StatManager.PerformanceModule to Lua through ToLua: Register adds one static
/// callback per exposed member to a Lua class table, and each callback reads its arguments off the
/// Lua stack, calls the matching instance method and pushes any result back. Instance methods
/// expect the module object in stack slot 1, so Lua code calls them with colon syntax, for example
/// PerformanceModule.Instance:StatTotalMem(). Single-precision results go back as Lua numbers,
/// Int32 results as Lua integers, and void methods return nothing. Every callback returns the count
/// of values it left on the stack for Lua. A C# exception inside a call is turned into a Lua error
/// by toluaL_exception.
/// </summary>
public class StatManager_PerformanceModuleWrap
{
	/// <summary>
	/// Registers the class under the Lua name "PerformanceModule" with System.Object as its base.
	/// Every RegFunction and RegVar call must sit between BeginClass and EndClass so that it lands
	/// in this class's table. Lua code sees only the names registered here, and these names do not
	/// have to match the C# callback names.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(StatManager.PerformanceModule), typeof(System.Object), "PerformanceModule");
		L.RegFunction("PrintLog", new LuaInterface.LuaCSFunction(PrintLog));
		L.RegFunction("StatTotalMem", new LuaInterface.LuaCSFunction(StatTotalMem));
		L.RegFunction("StatMonoMem", new LuaInterface.LuaCSFunction(StatMonoMem));
		L.RegFunction("StatMeshCnt", new LuaInterface.LuaCSFunction(StatMeshCnt));
		L.RegFunction("StatMeshMem", new LuaInterface.LuaCSFunction(StatMeshMem));
		L.RegFunction("StatMaterialCnt", new LuaInterface.LuaCSFunction(StatMaterialCnt));
		L.RegFunction("StatMaterialMem", new LuaInterface.LuaCSFunction(StatMaterialMem));
		L.RegFunction("StatSceneGameObjects", new LuaInterface.LuaCSFunction(StatSceneGameObjects));
		L.RegFunction("StatSceneObjects", new LuaInterface.LuaCSFunction(StatSceneObjects));
		L.RegFunction("StatTotalObjects", new LuaInterface.LuaCSFunction(StatTotalObjects));
		L.RegFunction("StatFontMem", new LuaInterface.LuaCSFunction(StatFontMem));
		L.RegFunction("StatPSMem", new LuaInterface.LuaCSFunction(StatPSMem));
		L.RegFunction("StatPSCnt", new LuaInterface.LuaCSFunction(StatPSCnt));
		L.RegFunction("StatUsedEffect", new LuaInterface.LuaCSFunction(StatUsedEffect));
		L.RegFunction("ListPS", new LuaInterface.LuaCSFunction(ListPS));
		L.RegFunction("ListModel", new LuaInterface.LuaCSFunction(ListModel));
		L.RegFunction("StatLuaMem", new LuaInterface.LuaCSFunction(StatLuaMem));
		L.RegFunction("GetLuaCount", new LuaInterface.LuaCSFunction(GetLuaCount));
		L.RegFunction("StatLuaScriptMem", new LuaInterface.LuaCSFunction(StatLuaScriptMem));
		L.RegFunction("StatShaderMem", new LuaInterface.LuaCSFunction(StatShaderMem));
		L.RegFunction("StatAnimationClipsMem", new LuaInterface.LuaCSFunction(StatAnimationClipsMem));
		L.RegFunction("GetCurrentMem", new LuaInterface.LuaCSFunction(GetCurrentMem));
		L.RegFunction("ProccessMemMark", new LuaInterface.LuaCSFunction(ProccessMemMark));
		L.RegFunction("GetLuaBindMem", new LuaInterface.LuaCSFunction(GetLuaBindMem));
		L.RegFunction("GetRequireLuaMem", new LuaInterface.LuaCSFunction(GetRequireLuaMem));
		L.RegFunction("GetSoundMem", new LuaInterface.LuaCSFunction(GetSoundMem));
		L.RegFunction("StatVerticesAndTriangles", new LuaInterface.LuaCSFunction(StatVerticesAndTriangles));
		L.RegFunction("BeginForRecord", new LuaInterface.LuaCSFunction(BeginForRecord));
		L.RegFunction("EndForRecord", new LuaInterface.LuaCSFunction(EndForRecord));
		L.RegFunction("StartMarkTime", new LuaInterface.LuaCSFunction(StartMarkTime));
		L.RegFunction("EndMarkTime", new LuaInterface.LuaCSFunction(EndMarkTime));
		L.RegFunction("StartLuaMarkTime", new LuaInterface.LuaCSFunction(StartLuaMarkTime));
		L.RegFunction("EndLuaMarkTime", new LuaInterface.LuaCSFunction(EndLuaMarkTime));
		L.RegFunction("PushMarkTime", new LuaInterface.LuaCSFunction(PushMarkTime));
		L.RegFunction("BeginObjectLeakChecks", new LuaInterface.LuaCSFunction(BeginObjectLeakChecks));
		L.RegFunction("EndObjectLeakChecks", new LuaInterface.LuaCSFunction(EndObjectLeakChecks));
		// The Lua-side constructor is named New, and it maps to the zero-argument wrapper below.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateStatManager_PerformanceModule));
		// Printing or tostring on a wrapped instance goes through ToLua's shared op_ToString.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Instance is registered as a variable with a getter callback and a null setter, so Lua
		// code can read it but this registration supplies no way to assign it.
		L.RegVar("Instance", new LuaInterface.LuaCSFunction(get_Instance), null);
		// GetClassType hands Lua the cached System.Type held in classType.
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// Builds a new PerformanceModule for Lua's New. It accepts an empty argument list only:
	/// PerformanceModule.New() leaves a count of 0, creates the object, pushes it and returns 1.
	/// Any argument at all, such as New(5), leaves a count of 1 and reaches luaL_throw with the
	/// constructor message. The attribute marks the method as a native LuaCSFunction callback so
	/// that native Lua code can invoke it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateStatManager_PerformanceModule(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				StatManager.PerformanceModule obj = new StatManager.PerformanceModule();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: StatManager.PerformanceModule.New");
		}
		catch (System.Exception e)
		{
			// The constructor wrapper passes null as a third argument here, while the method
			// wrappers call the two-argument form.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	/// <summary>
	/// Pushes the cached Type from classType and returns 1. It reads no arguments and has no try
	/// block.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Picks a PrintLog overload by stack size, because Lua cannot express C# overloads.
	/// m:PrintLog() leaves a count of 1 (self only) and calls the parameterless form.
	/// m:PrintLog(true) leaves a count of 2 and passes the boolean on. Any other count falls
	/// through to luaL_throw. Both branches return 0 because PrintLog yields nothing to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int PrintLog(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
				obj.PrintLog();
				return 0;
			}
			else if (count == 2)
			{
				StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
				// Slot 2 is read as a boolean with luaL_checkboolean before the call.
				System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				obj.PrintLog(arg0);
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: StatManager.PerformanceModule.PrintLog");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the total-memory figure as one Lua number. CheckArgsCount(L, 1) requires exactly one
	/// stack slot, which is the instance. A call made with a dot instead of a colon, such as
	/// PerformanceModule.Instance.StatTotalMem(), leaves zero slots and fails this check.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatTotalMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject verifies that slot 1 holds a PerformanceModule before the cast. The
			// check runs before the method call, so a wrong self value never reaches the C# code.
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Single o = obj.StatTotalMem();
			// The C# Single is widened to Lua's number type on push. The wrapper does no rounding
			// or unit conversion, so Lua receives exactly the value that StatTotalMem produced.
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as StatTotalMem: one slot for self and one Single result pushed as a Lua number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatMonoMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Single o = obj.StatMonoMem();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns an Int32 count through lua_pushinteger rather than lua_pushnumber, so Lua receives
	/// it as an integer value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatMeshCnt(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Int32 o = obj.StatMeshCnt();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns a Single through lua_pushnumber and requires exactly the self slot.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatMeshMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Single o = obj.StatMeshMem();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Int32 result pushed as a Lua integer, with self as the only argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatMaterialCnt(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Int32 o = obj.StatMaterialCnt();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Single result pushed as a Lua number, with self as the only argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatMaterialMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Single o = obj.StatMaterialMem();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The three object-count stats that follow (scene game objects, scene objects and total
	/// objects) all return Int32 and push it with lua_pushinteger.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatSceneGameObjects(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Int32 o = obj.StatSceneGameObjects();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatSceneObjects(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Int32 o = obj.StatSceneObjects();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatTotalObjects(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Int32 o = obj.StatTotalObjects();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Single result pushed as a Lua number, with self as the only argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatFontMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Single o = obj.StatFontMem();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Single result pushed as a Lua number, with self as the only argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatPSMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Single o = obj.StatPSMem();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Int32 result pushed as a Lua integer, with self as the only argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatPSCnt(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Int32 o = obj.StatPSCnt();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// StatUsedEffect returns void, so the wrapper returns 0 and Lua gets no value. Any effect of
	/// the call happens only inside the C# method.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatUsedEffect(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			obj.StatUsedEffect();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Void call with self only; it returns 0 values to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ListPS(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			obj.ListPS();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Void call with self only; it returns 0 values to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ListModel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			obj.ListModel();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// StatLuaMem is void on the C# side, so this wrapper pushes nothing even though its name reads
	/// like a query.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatLuaMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			obj.StatLuaMem();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Int32 result pushed as a Lua integer, with self as the only argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetLuaCount(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Int32 o = obj.GetLuaCount();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes exactly two slots: self and a number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatLuaScriptMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			// luaL_checknumber yields a double, and the cast to float drops the extra precision.
			// For example, 0.1 arrives as the nearest single-precision value.
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.StatLuaScriptMem(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Single result pushed as a Lua number, with self as the only argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatShaderMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Single o = obj.StatShaderMem();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Single result pushed as a Lua number, with self as the only argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatAnimationClipsMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Single o = obj.StatAnimationClipsMem();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Unlike most memory stats here, this one returns Int32, so the value is pushed with
	/// lua_pushinteger.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetCurrentMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Int32 o = obj.GetCurrentMem();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes self and a string label, with exactly two slots, and returns nothing to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ProccessMemMark(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			// Slot 2 is read with ToLua.CheckString and passed to ProccessMemMark unchanged.
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.ProccessMemMark(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Single result pushed as a Lua number, with self as the only argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetLuaBindMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Single o = obj.GetLuaBindMem();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Single result pushed as a Lua number, with self as the only argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRequireLuaMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Single o = obj.GetRequireLuaMem();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Single result pushed as a Lua number, with self as the only argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSoundMem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Single o = obj.GetSoundMem();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Void call with self only; it returns 0 values to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StatVerticesAndTriangles(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			obj.StatVerticesAndTriangles();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Requires exactly four slots in this order: self, a number, a string and a number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int BeginForRecord(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			// The number arguments pass through (int) casts of doubles, which truncate toward
			// zero. For example, 2.9 becomes 2 and -2.9 becomes -2.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
			System.Int32 arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			obj.BeginForRecord(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Has the same four-slot layout and conversions as BeginForRecord, so Lua callers pass
	/// matching argument shapes to both.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int EndForRecord(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
			System.Int32 arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			obj.EndForRecord(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Dispatches on stack size between two StartMarkTime overloads. A count of 3 (self, int,
	/// string) calls the two-argument form. A count of 4 adds a trailing int and calls the
	/// three-argument form. For example, m:StartMarkTime(1, "load") leaves 3 slots, and
	/// m:StartMarkTime(1, "load", 2) leaves 4.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StartMarkTime(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
				System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				obj.StartMarkTime(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
				System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.Int32 arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				obj.StartMarkTime(arg0, arg1, arg2);
				return 0;
			}
			// Any other count, such as m:StartMarkTime(1), reaches this luaL_throw with the method
			// name.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: StatManager.PerformanceModule.StartMarkTime");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes self and one number, truncated to int, and returns nothing to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int EndMarkTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.EndMarkTime(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes exactly three slots: self, a number truncated to int, and a string.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StartLuaMarkTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
			obj.StartLuaMarkTime(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes self and one number truncated to int, and returns 0 values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int EndLuaMarkTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.EndLuaMarkTime(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes self, a number truncated to int, and a 64-bit unsigned value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int PushMarkTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The third argument is read with tolua_checkuint64, not luaL_checknumber, so it
			// arrives as a UInt64 without passing through a double. A double cannot hold every
			// 64-bit integer exactly.
			System.UInt64 arg1 = LuaInterface.LuaDLL.tolua_checkuint64(L, 3);
			obj.PushMarkTime(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Void call with self only. It is registered alongside EndObjectLeakChecks, and this wrapper
	/// passes no state between the two calls.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int BeginObjectLeakChecks(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			obj.BeginObjectLeakChecks();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Void call with self only; it returns 0 values to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int EndObjectLeakChecks(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			StatManager.PerformanceModule obj = (StatManager.PerformanceModule)LuaInterface.ToLua.CheckObject<StatManager.PerformanceModule>(L, 1);
			obj.EndObjectLeakChecks();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter behind the Lua variable Instance. It ignores the stack contents, reads the static
	/// StatManager.PerformanceModule.Instance on every access and pushes it as one value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Instance(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.PushObject(L, StatManager.PerformanceModule.Instance);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Captured once when the type is initialized; GetClassType pushes this same Type object on
	/// every call.
	/// </summary>
	static System.Type classType = typeof(StatManager.PerformanceModule);
}
