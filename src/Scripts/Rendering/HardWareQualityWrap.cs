/// <summary>
/// Exposes the static members of HardWareQuality to Lua scripts through tolua. Register builds one
/// Lua class table, binding each function name to a static callback and each variable name to a
/// getter/setter pair; it must run against a LuaState before scripts can use that table. Each
/// function callback follows one pattern: check the Lua arguments, convert them to C# types, call
/// the matching HardWareQuality member, push any result, and return how many values it pushed. Most
/// callbacks catch exceptions and turn them into Lua errors. The wrapper keeps no state of its own
/// beyond the cached type; every value read or written lives in HardWareQuality's static fields.
/// </summary>
public class HardWareQualityWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the class table with System.Object as its base. Every RegFunction and
		// RegVar that follows attaches to this table until EndClass closes it, so any registration
		// placed after EndClass would not belong to this class.
		L.BeginClass(typeof(HardWareQuality), typeof(System.Object), "HardWareQuality");
		// The string given to each RegFunction is the key Lua code calls, including the
		// GetDeviceHareWareInfo spelling. Renaming a C# member does not change the Lua-side name
		// unless this string is changed too.
		L.RegFunction("Init", Init);
		L.RegFunction("PrintDeviceInfo", PrintDeviceInfo);
		L.RegFunction("GetDeviceHareWareInfo", GetDeviceHareWareInfo);
		L.RegFunction("SetFirstQualityLevel", SetFirstQualityLevel);
		L.RegFunction("SetScriptFrame", SetScriptFrame);
		L.RegFunction("SetPlayerQualityLevel", SetPlayerQualityLevel);
		L.RegFunction("SetPixelLightCount", SetPixelLightCount);
		L.RegFunction("SetCameraQuality", SetCameraQuality);
		L.RegFunction("SetHighQualityInfo", SetHighQualityInfo);
		L.RegFunction("SetMediumQualityInfo", SetMediumQualityInfo);
		L.RegFunction("SetLowQualityInfo", SetLowQualityInfo);
		L.RegFunction("GetQualityInfo", GetQualityInfo);
		L.RegFunction("GetPlayerQualityLevel", GetPlayerQualityLevel);
		L.RegFunction("GetFirstQualityLevel", GetFirstQualityLevel);
		L.RegFunction("GetParticleBalanceCount", GetParticleBalanceCount);
		L.RegFunction("GetTargetFrameRate", GetTargetFrameRate);
		L.RegFunction("GetGCWeightThreshold", GetGCWeightThreshold);
		L.RegFunction("GetParseSceneMatCntPerFrame", GetParseSceneMatCntPerFrame);
		L.RegFunction("SupportImageEffects", SupportImageEffects);
		L.RegFunction("SupportStencilBuffer", SupportStencilBuffer);
		L.RegFunction("SetAntiAliasing", SetAntiAliasing);
		// __tostring is a Lua metamethod, so tostring() on a value of this class goes to the
		// shared ToLua.op_ToString helper rather than to a method in this wrapper.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so Lua can read and assign HardWareQuality's
		// static fields as if they were table fields. The getter runs on a read and the setter
		// runs on an assignment.
		L.RegVar("mHighQuality", get_mHighQuality, set_mHighQuality);
		L.RegVar("mMediumQuality", get_mMediumQuality, set_mMediumQuality);
		L.RegVar("mLowQuality", get_mLowQuality, set_mLowQuality);
		L.RegVar("deviceModel", get_deviceModel, set_deviceModel);
		L.RegVar("processorType", get_processorType, set_processorType);
		L.RegVar("processorCount", get_processorCount, set_processorCount);
		L.RegVar("cpuCores", get_cpuCores, set_cpuCores);
		L.RegVar("processorFreq", get_processorFreq, set_processorFreq);
		L.RegVar("systemMemorySize", get_systemMemorySize, set_systemMemorySize);
		L.RegVar("graphicsDeviceVersion", get_graphicsDeviceVersion, set_graphicsDeviceVersion);
		L.RegVar("graphicsDeviceName", get_graphicsDeviceName, set_graphicsDeviceName);
		L.RegVar("graphicsMemorySize", get_graphicsMemorySize, set_graphicsMemorySize);
		L.RegVar("graphicsPixelFillrate", get_graphicsPixelFillrate, set_graphicsPixelFillrate);
		L.RegVar("supportImageEffects", get_supportImageEffects, set_supportImageEffects);
		L.RegVar("supportRenderTexture", get_supportRenderTexture, set_supportRenderTexture);
		L.RegVar("supportStencilBuffer", get_supportStencilBuffer, set_supportStencilBuffer);
		L.RegVar("scriptUpdateDelta", get_scriptUpdateDelta, set_scriptUpdateDelta);
		// GetClassType is registered after the variables but before EndClass, so it still belongs
		// to this class table.
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}
	/// <summary>
	/// Held in a static field so GetClassType can hand the HardWareQuality System.Type to Lua.
	/// Scripts can then refer to the C# type itself.
	/// </summary>
	static System.Type classType = typeof(HardWareQuality);
	/// <summary>
	/// MonoPInvokeCallback marks the method as callable from native Lua code in AOT builds, where a
	/// static method passed as a callback needs this attribute. Unlike most callbacks, this one has
	/// no try block because pushing the cached type is its only step. It returns 1 because it
	/// pushes one value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		try
		{
			// CheckArgsCount(L, 0) fails the call if a script passes any argument, rather than
			// ignoring extras. Init pushes nothing, so it returns 0 results.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			HardWareQuality.Init();
			return 0;
		}
		catch (System.Exception e)
		{
			// toluaL_exception turns the caught exception into a Lua error, and its return value
			// becomes the callback's result. Without this catch, a managed exception would unwind
			// through native Lua frames.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int PrintDeviceInfo(System.IntPtr L)
	{
		try
		{
			// PrintDeviceInfo is checked the same way as Init: no arguments are accepted and no
			// results are pushed.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			HardWareQuality.PrintDeviceInfo();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetDeviceHareWareInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// The returned System.String is pushed with lua_pushstring as one Lua string, hence
			// the return of 1.
			System.String o = HardWareQuality.GetDeviceHareWareInfo();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetFirstQualityLevel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// luaL_checknumber raises a Lua error for a non-number argument and returns a double.
			// The cast to Int32 truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
			// SetScriptFrame, SetPlayerQualityLevel, SetPixelLightCount and SetAntiAliasing
			// convert their argument the same way.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			HardWareQuality.SetFirstQualityLevel(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetScriptFrame(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			HardWareQuality.SetScriptFrame(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPlayerQualityLevel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			HardWareQuality.SetPlayerQualityLevel(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPixelLightCount(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			HardWareQuality.SetPixelLightCount(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetCameraQuality(System.IntPtr L)
	{
		try
		{
			// SetCameraQuality receives no input from Lua, so whatever it applies is decided
			// entirely on the C# side.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			HardWareQuality.SetCameraQuality();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetHighQualityInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject type-checks argument 1 against QualityInfo and fails the call on a
			// mismatch; the cast only narrows the returned reference. The medium and low variants
			// below differ only in which HardWareQuality setter receives the object.
			HardWareQuality.QualityInfo arg0 = (HardWareQuality.QualityInfo)LuaInterface.ToLua.CheckObject<HardWareQuality.QualityInfo>(L, 1);
			HardWareQuality.SetHighQualityInfo(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetMediumQualityInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			HardWareQuality.QualityInfo arg0 = (HardWareQuality.QualityInfo)LuaInterface.ToLua.CheckObject<HardWareQuality.QualityInfo>(L, 1);
			HardWareQuality.SetMediumQualityInfo(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetLowQualityInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			HardWareQuality.QualityInfo arg0 = (HardWareQuality.QualityInfo)LuaInterface.ToLua.CheckObject<HardWareQuality.QualityInfo>(L, 1);
			HardWareQuality.SetLowQualityInfo(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetQualityInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			HardWareQuality.QualityInfo o = HardWareQuality.GetQualityInfo();
			// PushObject hands the QualityInfo result to Lua as userdata rather than as a Lua
			// table.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetPlayerQualityLevel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// The result is a QualityLevelType enum value, pushed with ToLua.Push rather than
			// lua_pushinteger.
			HardWareQuality.QualityLevelType o = HardWareQuality.GetPlayerQualityLevel();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetFirstQualityLevel(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// Same enum push as GetPlayerQualityLevel, so scripts can compare the first level and
			// the player level directly.
			HardWareQuality.QualityLevelType o = HardWareQuality.GetFirstQualityLevel();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetParticleBalanceCount(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.Int16 o = HardWareQuality.GetParticleBalanceCount();
			// The Int16 result is widened to double for lua_pushnumber. Every Int16 value fits
			// exactly, so 300 arrives in Lua as 300.
			LuaInterface.LuaDLL.lua_pushnumber(L, (System.Double)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetTargetFrameRate(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.Int32 o = HardWareQuality.GetTargetFrameRate();
			// lua_pushinteger takes the Int32 directly. GetGCWeightThreshold and
			// GetParseSceneMatCntPerFrame below use the same path.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetGCWeightThreshold(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.Int32 o = HardWareQuality.GetGCWeightThreshold();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetParseSceneMatCntPerFrame(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.Int32 o = HardWareQuality.GetParseSceneMatCntPerFrame();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SupportImageEffects(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.Boolean o = HardWareQuality.SupportImageEffects();
			// The Boolean is pushed as a Lua boolean, so scripts receive true or false rather than
			// 1 or 0. SupportStencilBuffer below does the same.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SupportStencilBuffer(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.Boolean o = HardWareQuality.SupportStencilBuffer();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetAntiAliasing(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// This is the same truncating double-to-Int32 conversion as in SetFirstQualityLevel,
			// so an argument of 4.7 reaches SetAntiAliasing as 4.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			HardWareQuality.SetAntiAliasing(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_mHighQuality(System.IntPtr L)
	{
		try
		{
			// Getters do not check the argument count; each pushes exactly one value and returns
			// 1. The three quality getters push their QualityInfo field as userdata through
			// PushObject.
			LuaInterface.ToLua.PushObject(L, HardWareQuality.mHighQuality);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_mMediumQuality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.PushObject(L, HardWareQuality.mMediumQuality);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_mLowQuality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.PushObject(L, HardWareQuality.mLowQuality);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_deviceModel(System.IntPtr L)
	{
		try
		{
			// String fields such as deviceModel, processorType and the two graphics device strings
			// are pushed with lua_pushstring.
			LuaInterface.LuaDLL.lua_pushstring(L, HardWareQuality.deviceModel);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_processorType(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, HardWareQuality.processorType);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_processorCount(System.IntPtr L)
	{
		try
		{
			// Int32 fields such as processorCount, cpuCores and the memory sizes are pushed with
			// lua_pushinteger.
			LuaInterface.LuaDLL.lua_pushinteger(L, HardWareQuality.processorCount);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_cpuCores(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushinteger(L, HardWareQuality.cpuCores);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_processorFreq(System.IntPtr L)
	{
		try
		{
			// processorFreq is pushed as a Lua number, so any fractional part is kept.
			LuaInterface.LuaDLL.lua_pushnumber(L, (System.Double)HardWareQuality.processorFreq);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_systemMemorySize(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushinteger(L, HardWareQuality.systemMemorySize);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_graphicsDeviceVersion(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, HardWareQuality.graphicsDeviceVersion);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_graphicsDeviceName(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, HardWareQuality.graphicsDeviceName);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_graphicsMemorySize(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushinteger(L, HardWareQuality.graphicsMemorySize);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_graphicsPixelFillrate(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushinteger(L, HardWareQuality.graphicsPixelFillrate);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_supportImageEffects(System.IntPtr L)
	{
		try
		{
			// Pushed as a Lua boolean, so a test such as "if supportImageEffects then" behaves as
			// it would for any boolean.
			LuaInterface.LuaDLL.lua_pushboolean(L, HardWareQuality.supportImageEffects);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_supportRenderTexture(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushboolean(L, HardWareQuality.supportRenderTexture);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_supportStencilBuffer(System.IntPtr L)
	{
		try
		{
			// supportStencilBuffer is pushed with lua_pushinteger, and its setter reads a number.
			// In Lua this variable is therefore a number, while the SupportStencilBuffer function
			// returns a boolean. In Lua, 1 == true evaluates to false.
			LuaInterface.LuaDLL.lua_pushinteger(L, HardWareQuality.supportStencilBuffer);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_scriptUpdateDelta(System.IntPtr L)
	{
		try
		{
			// scriptUpdateDelta is a Single widened to double for Lua. The widening is exact, but
			// the float may show extra digits: 0.1f reads back as about 0.100000001.
			LuaInterface.LuaDLL.lua_pushnumber(L, (System.Double)HardWareQuality.scriptUpdateDelta);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_mHighQuality(System.IntPtr L)
	{
		try
		{
			// Setters read the assigned value from stack index 2 and do not read index 1.
			// CheckObject type-checks the value against QualityInfo before it replaces the static
			// field. The medium and low setters work the same way.
			HardWareQuality.mHighQuality = (HardWareQuality.QualityInfo)LuaInterface.ToLua.CheckObject<HardWareQuality.QualityInfo>(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_mMediumQuality(System.IntPtr L)
	{
		try
		{
			HardWareQuality.mMediumQuality = (HardWareQuality.QualityInfo)LuaInterface.ToLua.CheckObject<HardWareQuality.QualityInfo>(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_mLowQuality(System.IntPtr L)
	{
		try
		{
			HardWareQuality.mLowQuality = (HardWareQuality.QualityInfo)LuaInterface.ToLua.CheckObject<HardWareQuality.QualityInfo>(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_deviceModel(System.IntPtr L)
	{
		try
		{
			// CheckString converts the assigned value to a C# string and fails the assignment for
			// a value it cannot convert. processorType and both graphics device strings use the
			// same check.
			HardWareQuality.deviceModel = LuaInterface.ToLua.CheckString(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_processorType(System.IntPtr L)
	{
		try
		{
			HardWareQuality.processorType = LuaInterface.ToLua.CheckString(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_processorCount(System.IntPtr L)
	{
		try
		{
			// Integer setters truncate like the function arguments, so assigning 3.8 stores 3. A
			// number outside the Int32 range gives an unspecified result from the unchecked cast.
			HardWareQuality.processorCount = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_cpuCores(System.IntPtr L)
	{
		try
		{
			HardWareQuality.cpuCores = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_processorFreq(System.IntPtr L)
	{
		try
		{
			// Casting the double returned by luaL_checknumber to Double changes nothing, so
			// processorFreq keeps the full Lua value: 2.45 stays 2.45.
			HardWareQuality.processorFreq = (System.Double)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_systemMemorySize(System.IntPtr L)
	{
		try
		{
			HardWareQuality.systemMemorySize = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_graphicsDeviceVersion(System.IntPtr L)
	{
		try
		{
			HardWareQuality.graphicsDeviceVersion = LuaInterface.ToLua.CheckString(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_graphicsDeviceName(System.IntPtr L)
	{
		try
		{
			HardWareQuality.graphicsDeviceName = LuaInterface.ToLua.CheckString(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_graphicsMemorySize(System.IntPtr L)
	{
		try
		{
			HardWareQuality.graphicsMemorySize = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_graphicsPixelFillrate(System.IntPtr L)
	{
		try
		{
			HardWareQuality.graphicsPixelFillrate = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_supportImageEffects(System.IntPtr L)
	{
		try
		{
			// luaL_checkboolean reads the value at index 2 as a Lua boolean for this field. The
			// render-texture setter below reads its value the same way.
			HardWareQuality.supportImageEffects = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_supportRenderTexture(System.IntPtr L)
	{
		try
		{
			HardWareQuality.supportRenderTexture = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_supportStencilBuffer(System.IntPtr L)
	{
		try
		{
			// The value is stored as an Int32 after truncation, matching the getter that pushes an
			// integer, so assigning 1.9 stores 1.
			HardWareQuality.supportStencilBuffer = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_scriptUpdateDelta(System.IntPtr L)
	{
		try
		{
			// Narrowing the double to Single rounds it to the nearest float. For example, 1/30 is
			// stored as about 0.0333333351, so reading it back does not equal the assigned value
			// exactly.
			HardWareQuality.scriptUpdateDelta = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
