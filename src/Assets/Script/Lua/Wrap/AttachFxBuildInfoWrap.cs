/*
 * Exposes AttachFxBuildInfo to Lua scripts through the ToLua binding. Register declares the class,
 * its constructor, its Reset method and a getter/setter pair for each data member, and the static
 * callbacks below are what the Lua runtime invokes. Each callback reads its arguments off the Lua
 * stack at L: the target object is at index 1 and any value to store is at index 2. It returns how
 * many results it pushed back. Each callback except GetClassType catches any exception and hands
 * it to LuaDLL.toluaL_exception rather than letting it escape the callback.
 */
using LuaInterface;
using System;

public class AttachFxBuildInfoWrap
{
	/// <summary>
	/// Every RegFunction and RegVar call must sit between BeginClass and EndClass to land in the
	/// AttachFxBuildInfo table. That table is declared with object as its base type and published
	/// under the same name.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(AttachFxBuildInfo), typeof(object), "AttachFxBuildInfo");
		L.RegFunction("Reset", Reset);
		L.RegFunction("New", _CreateAttachFxBuildInfo);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a get_ callback with a set_ callback, so a Lua field read such as
		// info.PSName and an assignment such as info.PSName = x route to the matching static
		// methods below.
		L.RegVar("PSName", get_PSName, set_PSName);
		L.RegVar("StickMode", get_StickMode, set_StickMode);
		L.RegVar("FxType", get_FxType, set_FxType);
		L.RegVar("PlayDelay", get_PlayDelay, set_PlayDelay);
		L.RegVar("PlayForwardTime", get_PlayForwardTime, set_PlayForwardTime);
		L.RegVar("BreakTime", get_BreakTime, set_BreakTime);
		L.RegVar("FxWeight", get_FxWeight, set_FxWeight);
		L.RegVar("SucCallBack", get_SucCallBack, set_SucCallBack);
		L.RegVar("ForceCreate", get_ForceCreate, set_ForceCreate);
		L.RegVar("IgnoreCount", get_IgnoreCount, set_IgnoreCount);
		L.RegVar("HideFxStrategy", get_HideFxStrategy, set_HideFxStrategy);
		L.RegVar("RepeatTimes", get_RepeatTimes, set_RepeatTimes);
		L.RegVar("IsMainRole", get_IsMainRole, set_IsMainRole);
		L.RegVar("LayerType", get_LayerType, set_LayerType);
		L.RegVar("pri", get_pri, set_pri);
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	/// <summary>
	/// Backs AttachFxBuildInfo.New in Lua. Only a call with no arguments succeeds; it pushes one
	/// new instance and returns 1. Any other stack size raises a Lua error through luaL_throw, e.g.
	/// AttachFxBuildInfo.New(1) sees a stack top of 1 and fails.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateAttachFxBuildInfo(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				AttachFxBuildInfo obj = new AttachFxBuildInfo();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: AttachFxBuildInfo.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Held in a static field so GetClassType pushes the same System.Type object on every call.
	/// </summary>
	private static Type classType = typeof(AttachFxBuildInfo);

	/// <summary>
	/// Reads nothing from the stack and returns one result, the Type of AttachFxBuildInfo, so Lua
	/// code can obtain the CLR type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Expects exactly one stack value, the instance, so Lua must call it as info:Reset(); a dot
	/// call without the instance, or extra arguments, fails the count check. Returns 0 because
	/// nothing is pushed back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)ToLua.CheckObject<AttachFxBuildInfo>(L, 1);
			obj.Reset();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// All getters share this shape: index 1 is converted with ToLua.ToObject and cast, the member
	/// is read and pushed, and 1 is returned for the single result. o is declared outside the try
	/// so the catch can pass the object to toluaL_exception along with an "attempt to index ... on
	/// a nil value" message when the cast or the member read throws.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PSName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			string ret = obj.PSName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PSName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StickMode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			FxStickMode ret = obj.StickMode;
			// StickMode is pushed with ToLua.PushObject, whereas FxType, FxWeight, HideFxStrategy
			// and pri, whose setters take plain numbers, are pushed with ToLua.Push.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index StickMode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FxType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			AttachedFX.TAttachedFxType ret = obj.FxType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index FxType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PlayDelay(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			float ret = obj.PlayDelay;
			// The float is widened to a double Lua number, so a stored 0.1f reads back in Lua as
			// about 0.100000001490116 rather than exactly 0.1.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PlayDelay on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PlayForwardTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			float ret = obj.PlayForwardTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PlayForwardTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BreakTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			float ret = obj.BreakTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index BreakTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FxWeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			FxWeight ret = obj.FxWeight;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index FxWeight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SucCallBack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			LuaFunction ret = obj.SucCallBack;
			// The stored LuaFunction reference is pushed back as a Lua value through ToLua.Push.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SucCallBack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ForceCreate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			bool ret = obj.ForceCreate;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ForceCreate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IgnoreCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			bool ret = obj.IgnoreCount;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IgnoreCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HideFxStrategy(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			FxHideStrategy ret = obj.HideFxStrategy;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HideFxStrategy on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RepeatTimes(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			int ret = obj.RepeatTimes;
			// Integer members go out through lua_pushinteger and float members through
			// lua_pushnumber.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RepeatTimes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsMainRole(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			bool ret = obj.IsMainRole;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsMainRole on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LayerType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			int ret = obj.LayerType;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LayerType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pri(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			AssetPRI ret = obj.pri;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pri on a nil value");
		}
	}

	/// <summary>
	/// All setters follow this shape: the new value is read from index 2 with a checking call,
	/// which rejects a Lua value of the wrong type. The value is then assigned, and 0 is returned
	/// because nothing is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PSName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.PSName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PSName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_StickMode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			// StickMode is read as an FxStickMode object through CheckObject<FxStickMode>, so Lua
			// must pass a value of that CLR type rather than a plain number.
			FxStickMode arg0 = (FxStickMode)ToLua.CheckObject<FxStickMode>(L, 2);
			obj.StickMode = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index StickMode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FxType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			// Enum members arrive as Lua numbers. luaL_checknumber yields a double, and the (int)
			// cast truncates toward zero. That int is then converted to the enum as is, so 2.9
			// stores the value 2 and -1.5 stores -1.
			AttachedFX.TAttachedFxType arg0 = (AttachedFX.TAttachedFxType)(int)LuaDLL.luaL_checknumber(L, 2);
			obj.FxType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index FxType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PlayDelay(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			// The double Lua number is narrowed to float, keeping only about seven significant
			// digits, e.g. 0.123456789 is stored as roughly 0.12345679.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.PlayDelay = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PlayDelay on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PlayForwardTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.PlayForwardTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PlayForwardTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_BreakTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.BreakTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index BreakTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FxWeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			FxWeight arg0 = (FxWeight)(int)LuaDLL.luaL_checknumber(L, 2);
			obj.FxWeight = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index FxWeight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SucCallBack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			// CheckLuaFunction reads index 2 as a LuaFunction reference, which the instance then
			// holds in SucCallBack.
			LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			obj.SucCallBack = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SucCallBack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ForceCreate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.ForceCreate = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ForceCreate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IgnoreCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IgnoreCount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IgnoreCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_HideFxStrategy(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			FxHideStrategy arg0 = (FxHideStrategy)(int)LuaDLL.luaL_checknumber(L, 2);
			obj.HideFxStrategy = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HideFxStrategy on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RepeatTimes(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			// The (int) cast truncates, so RepeatTimes = 3.7 from Lua stores 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.RepeatTimes = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RepeatTimes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsMainRole(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsMainRole = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsMainRole on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LayerType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			// LayerType is a plain int, so the same truncation applies: 2.5 stores 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.LayerType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LayerType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pri(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttachFxBuildInfo obj = (AttachFxBuildInfo)o;
			// pri takes the same number-to-enum path as FxType, so a Lua value of 1 stores the
			// AssetPRI value whose underlying integer is 1.
			AssetPRI arg0 = (AssetPRI)(int)LuaDLL.luaL_checknumber(L, 2);
			obj.pri = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pri on a nil value");
		}
	}
}
