/// <summary>
/// Exposes SceneFxBuildInfo to Lua scripts through the tolua LuaInterface binding layer. Register
/// builds the Lua class table: a zero-argument constructor New, the instance method Reset,
/// __tostring, a getter/setter pair for each data field, and GetClassType. Every callback follows
/// the Lua C calling convention. The target instance is read from stack slot 1 and any new value
/// from slot 2. The int returned is the number of values pushed back to Lua. Exceptions are caught
/// and turned into Lua errors by toluaL_exception instead of crossing the native boundary.
/// </summary>
public class SceneFxBuildInfoWrap
{
	/// <summary>
	/// The RegFunction and RegVar calls only take effect between BeginClass and EndClass.
	/// BeginClass names the Lua class "SceneFxBuildInfo" with object as its base type. Adding a
	/// field to Lua means writing a get_ and a set_ callback and registering both here in one
	/// RegVar.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(SceneFxBuildInfo), typeof(object), "SceneFxBuildInfo");
		L.RegFunction("Reset", new LuaInterface.LuaCSFunction(Reset));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateSceneFxBuildInfo));
		// This class has no string conversion of its own; __tostring reuses ToLua.op_ToString, the
		// shared handler.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("fxName", new LuaInterface.LuaCSFunction(get_fxName), new LuaInterface.LuaCSFunction(set_fxName));
		L.RegVar("spawnPos", new LuaInterface.LuaCSFunction(get_spawnPos), new LuaInterface.LuaCSFunction(set_spawnPos));
		L.RegVar("fxType", new LuaInterface.LuaCSFunction(get_fxType), new LuaInterface.LuaCSFunction(set_fxType));
		L.RegVar("fxWeight", new LuaInterface.LuaCSFunction(get_fxWeight), new LuaInterface.LuaCSFunction(set_fxWeight));
		// sucCallBack and destroyCallBack hold LuaFunction references. mSuccessCallBack,
		// registered further down, holds a typed C# delegate, so Lua callbacks reach this object
		// in two different forms.
		L.RegVar("sucCallBack", new LuaInterface.LuaCSFunction(get_sucCallBack), new LuaInterface.LuaCSFunction(set_sucCallBack));
		L.RegVar("destroyCallBack", new LuaInterface.LuaCSFunction(get_destroyCallBack), new LuaInterface.LuaCSFunction(set_destroyCallBack));
		L.RegVar("forceCreate", new LuaInterface.LuaCSFunction(get_forceCreate), new LuaInterface.LuaCSFunction(set_forceCreate));
		L.RegVar("repeatTimes", new LuaInterface.LuaCSFunction(get_repeatTimes), new LuaInterface.LuaCSFunction(set_repeatTimes));
		L.RegVar("hideFxStrategy", new LuaInterface.LuaCSFunction(get_hideFxStrategy), new LuaInterface.LuaCSFunction(set_hideFxStrategy));
		L.RegVar("isFitScale", new LuaInterface.LuaCSFunction(get_isFitScale), new LuaInterface.LuaCSFunction(set_isFitScale));
		L.RegVar("pri", new LuaInterface.LuaCSFunction(get_pri), new LuaInterface.LuaCSFunction(set_pri));
		L.RegVar("mSuccessCallBack", new LuaInterface.LuaCSFunction(get_mSuccessCallBack), new LuaInterface.LuaCSFunction(set_mSuccessCallBack));
		L.RegFunction("GetClassType", new LuaInterface.LuaCSFunction(GetClassType));
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute marks each handler as a LuaCSFunction that native Lua code
	/// calls back into.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateSceneFxBuildInfo(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the argument count. SceneFxBuildInfo.New() sees 0, creates the
			// object and returns 1 for the one pushed value. New(5) sees 1 and raises the ctor
			// error instead.
			if (LuaInterface.LuaDLL.lua_gettop(L) == 0)
			{
				SceneFxBuildInfo obj = new SceneFxBuildInfo();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SceneFxBuildInfo.New");
			}
		}
		catch (System.Exception e)
		{
			// Any exception from the constructor body becomes a Lua error here, so Lua code sees a
			// script error rather than a managed crash.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		// Pushes the cached classType field and ignores any arguments passed.
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Reset(System.IntPtr L)
	{
		try
		{
            // Reset is called as obj:Reset(), so the only argument is the instance itself.
            // CheckArgsCount rejects any extra argument, and CheckObject rejects a value that is
            // not a SceneFxBuildInfo.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            SceneFxBuildInfo obj = (SceneFxBuildInfo)LuaInterface.ToLua.CheckObject<SceneFxBuildInfo>(L, 1);
            obj.Reset();
            // Returns 0 because Reset pushes nothing back to Lua.
            return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_fxName(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was read from slot 1 to
		// toluaL_exception. When the receiver is nil, o stays null and the nil-index message
		// supplied there describes the failure.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Unlike Reset, the getters use ToObject and a plain cast instead of CheckObject. A
			// non-SceneFxBuildInfo receiver throws InvalidCastException, and a nil receiver throws
			// on the field access; the catch handles both.
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			string ret = obj.fxName;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index fxName on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_spawnPos(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			// Vector3 is a value type, so ret is a copy. Changing the vector on the Lua side does
			// not alter spawnPos until it is assigned back through set_spawnPos.
			UnityEngine.Vector3 ret = obj.spawnPos;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index spawnPos on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_fxType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			SceneFx.SceneFxType ret = obj.fxType;
			// Enum getters push through ToLua.Push, while the matching setters read a plain number
			// from slot 2.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index fxType on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_fxWeight(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			FxWeight ret = obj.fxWeight;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index fxWeight on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_sucCallBack(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			LuaInterface.LuaFunction ret = obj.sucCallBack;
			// Returns the stored LuaFunction reference itself, so Lua gets back the function it
			// assigned, or nothing if none was set.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index sucCallBack on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_destroyCallBack(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			LuaInterface.LuaFunction ret = obj.destroyCallBack;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index destroyCallBack on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_forceCreate(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			bool ret = obj.forceCreate;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index forceCreate on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_repeatTimes(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			int ret = obj.repeatTimes;
			// repeatTimes comes back to Lua as an integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index repeatTimes on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_hideFxStrategy(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			FxHideStrategy ret = obj.hideFxStrategy;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index hideFxStrategy on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isFitScale(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			bool ret = obj.isFitScale;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isFitScale on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_pri(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			AssetPRI ret = obj.pri;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index pri on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_mSuccessCallBack(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			SceneFx.mSuccessCallBack ret = obj.mSuccessCallBack;
			// Pushes the delegate held in mSuccessCallBack through ToLua's delegate push.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mSuccessCallBack on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_fxName(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			// CheckString makes slot 2 be a string and raises a Lua error otherwise; that error is
			// caught below like any other exception.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.fxName = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index fxName on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_spawnPos(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			// Converts the Lua vector value in slot 2 into a Vector3 that is stored by value in
			// the field.
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			obj.spawnPos = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index spawnPos on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_fxType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			// luaL_checknumber returns a double, and the explicit cast to the enum truncates
			// toward zero. Assigning 2 or 2.7 both store SceneFxType value 2. The number is not
			// compared against the enum's declared members, so any integral value is stored as
			// given.
			SceneFx.SceneFxType arg0 = (SceneFx.SceneFxType)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.fxType = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index fxType on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_fxWeight(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			// FxWeight is read the same way as fxType: a Lua number cast to the enum, with any
			// fraction dropped.
			FxWeight arg0 = (FxWeight)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.fxWeight = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index fxWeight on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_sucCallBack(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			// CheckLuaFunction requires slot 2 to be a function and wraps it as a LuaFunction, so
			// the object keeps a reference to that Lua function.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.sucCallBack = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index sucCallBack on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_destroyCallBack(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			// destroyCallBack is stored the same way as sucCallBack, as a LuaFunction reference
			// taken from slot 2.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.destroyCallBack = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index destroyCallBack on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_forceCreate(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			// luaL_checkboolean takes slot 2 as a boolean, as the name of this binding call
			// states. The Check prefix follows the same pattern as the other checked reads in this
			// file.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.forceCreate = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index forceCreate on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_repeatTimes(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			// The double from Lua is cast to int, truncating toward zero: 3.9 stores 3 and -1.5
			// stores -1.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.repeatTimes = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index repeatTimes on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_hideFxStrategy(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			// hideFxStrategy follows the numeric enum pattern; 1.0 from Lua stores FxHideStrategy
			// value 1.
			FxHideStrategy arg0 = (FxHideStrategy)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.hideFxStrategy = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index hideFxStrategy on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isFitScale(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			// isFitScale is set through the same boolean read as forceCreate.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.isFitScale = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isFitScale on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_pri(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			// AssetPRI is also set from a Lua number cast to the enum, so a Lua script must pass
			// the numeric value, not a name.
			AssetPRI arg0 = (AssetPRI)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.pri = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index pri on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_mSuccessCallBack(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SceneFxBuildInfo obj = (SceneFxBuildInfo)o;
			// CheckDelegate turns the Lua argument in slot 2 into a SceneFx.mSuccessCallBack
			// delegate. The result is cast because the call returns a general type.
			SceneFx.mSuccessCallBack arg0 = (SceneFx.mSuccessCallBack)LuaInterface.ToLua.CheckDelegate<SceneFx.mSuccessCallBack>(L, 2);
			obj.mSuccessCallBack = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mSuccessCallBack on a nil value");
		}
	}

	/// <summary>
	/// Typeof result is computed once when the wrapper class is initialized and returned by every
	/// GetClassType call.
	/// </summary>
	static System.Type classType = typeof(SceneFxBuildInfo);
}
