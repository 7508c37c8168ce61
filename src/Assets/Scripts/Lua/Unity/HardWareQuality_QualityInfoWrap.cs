/*
 * Exposes HardWareQuality.QualityInfo to Lua through the ToLua binding layer. Register declares
 * the Lua class, a zero-argument New constructor, a __tostring metamethod, GetClassType and one
 * getter/setter pair per field. Every callback is static, receives the raw Lua state pointer,
 * reads its arguments from the Lua stack and returns how many values it pushed. Getters take the
 * target object at stack slot 1 and push one field value; setters take the target at slot 1 and
 * the new value at slot 2 and push nothing. Exceptions are caught in each callback and turned into
 * Lua errors by LuaDLL.toluaL_exception.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no instance state: all members are static, and the only field is the cached Type that
/// GetClassType hands to Lua.
/// </summary>
public class HardWareQuality_QualityInfoWrap
{
	/// <summary>
	/// Builds the Lua-side class in one pass. The RegFunction and RegVar calls must sit between
	/// BeginClass and EndClass because they attach to the class BeginClass opened. A field added to
	/// QualityInfo needs its own RegVar line here plus get_ and set_ callbacks below, or Lua will
	/// not see it.
	/// </summary>
	public static void Register(LuaState L)
	{
		// The second type is registered as the base, and the string is the name scripts use, so
		// Lua code refers to the class as QualityInfo rather than by its nested C# name.
		L.BeginClass(typeof(HardWareQuality.QualityInfo), typeof(System.Object), 
			"QualityInfo");
		// New is how scripts construct an instance; it maps to the constructor callback below,
		// which accepts no arguments.
		L.RegFunction("New", _CreateHardWareQuality_QualityInfo);
		// Makes tostring(obj) in Lua produce its text through ToLua.op_ToString.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar binds one Lua field name to a getter and a setter, so reading
		// obj.mCameraClipFar in Lua runs get_mCameraClipFar and assigning to it runs
		// set_mCameraClipFar. The string is the name scripts must use.
		L.RegVar("mCameraClipFar", get_mCameraClipFar, set_mCameraClipFar);
		L.RegVar("mTerrainLayerCullDistance", get_mTerrainLayerCullDistance, set_mTerrainLayerCullDistance);
		L.RegVar("mObjectLayerClipDistance", get_mObjectLayerClipDistance, set_mObjectLayerClipDistance);
		L.RegVar("mMonsterLayerCullDistance", get_mMonsterLayerCullDistance, set_mMonsterLayerCullDistance);
		L.RegVar("mNPCLayerCullDistance", get_mNPCLayerCullDistance, set_mNPCLayerCullDistance);
		L.RegVar("mStaticEffectLayerCullDistance", get_mStaticEffectLayerCullDistance, set_mStaticEffectLayerCullDistance);
		L.RegVar("mSceneObjSmallLayerCullDistance", get_mSceneObjSmallLayerCullDistance, set_mSceneObjSmallLayerCullDistance);
		L.RegVar("mSceneObjLargeLayerCullDistance", get_mSceneObjLargeLayerCullDistance, set_mSceneObjLargeLayerCullDistance);
		L.RegVar("mSceneObjHugeLayerCullDistance", get_mSceneObjHugeLayerCullDistance, set_mSceneObjHugeLayerCullDistance);
		L.RegVar("mSceneFightingHideEffectCullDistance", get_mSceneFightingHideEffectCullDistance, set_mSceneFightingHideEffectCullDistance);
		L.RegVar("mSceneAttachEffectDistance", get_mSceneAttachEffectDistance, set_mSceneAttachEffectDistance);
		// mTargetFrameRate, mSceneEffectCount, mPlayerCount, mPlayerWingCount and
		// mGCWeightThreshold are int fields; their getters use lua_pushinteger and their setters
		// truncate the incoming number.
		L.RegVar("mTargetFrameRate", get_mTargetFrameRate, set_mTargetFrameRate);
		// mParticleBalanceCount is the only short field here; its getter pushes it as a plain
		// number and its setter narrows the incoming number to short.
		L.RegVar("mParticleBalanceCount", get_mParticleBalanceCount, set_mParticleBalanceCount);
		L.RegVar("mFxUpdateFrequency", get_mFxUpdateFrequency, set_mFxUpdateFrequency);
		L.RegVar("mFxTemplateLiveTime", get_mFxTemplateLiveTime, set_mFxTemplateLiveTime);
		L.RegVar("mUpdateFrequency", get_mUpdateFrequency, set_mUpdateFrequency);
		L.RegVar("mWornTime", get_mWornTime, set_mWornTime);
		// mSceneEffectAoiRadis is the only Vector2 field, so its callbacks use ToLua's vector
		// helpers instead of number pushes and checks.
		L.RegVar("mSceneEffectAoiRadis", get_mSceneEffectAoiRadis, set_mSceneEffectAoiRadis);
		L.RegVar("mSceneEffectCount", get_mSceneEffectCount, set_mSceneEffectCount);
		L.RegVar("mPlayerCount", get_mPlayerCount, set_mPlayerCount);
		L.RegVar("mPlayerWingCount", get_mPlayerWingCount, set_mPlayerWingCount);
		L.RegVar("mMemoryVailRatio", get_mMemoryVailRatio, set_mMemoryVailRatio);
		L.RegVar("mMemoryBaselineRatio", get_mMemoryBaselineRatio, set_mMemoryBaselineRatio);
		L.RegVar("mGCWeightThreshold", get_mGCWeightThreshold, set_mGCWeightThreshold);
		// Lets scripts obtain the System.Type of QualityInfo, held in the static classType field.
		L.RegFunction("GetClassType", GetClassType);
		// Closes the class; a registration placed after this call would no longer attach to
		// QualityInfo.
		L.EndClass();
	}
	
	/// <summary>
	/// Constructor callback behind QualityInfo.New. The attribute marks it as callable from native
	/// Lua code, which is why it is static and takes only the state pointer. On success it returns
	/// 1, the count of values it left on the stack: the new object.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateHardWareQuality_QualityInfo(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments the script passed to New.
			int count = LuaDLL.lua_gettop(L);

			// Only the parameterless form is accepted: QualityInfo.New() gives count 0 and builds
			// an object, while QualityInfo.New(5) gives count 1 and takes the error branch.
			if (count == 0)
			{
				HardWareQuality.QualityInfo obj = new HardWareQuality.QualityInfo();
				// Hands the new C# instance to Lua, so later field reads and writes through the
				// registered getters and setters reach this object.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Raises a Lua error naming the constructor; the result of luaL_throw is returned
				// as the callback's value count.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: HardWareQuality.QualityInfo.New");
			}
		}
		catch(Exception e)
		{
			// Any exception from the constructor is converted into a Lua error here, so the
			// managed exception does not leave the callback.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Pushes the cached Type and reports one return value. It reads no arguments, so anything
	/// passed from Lua is ignored.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, classType);
		return 1;
	}
	/// <summary>
	/// Getter for mCameraClipFar. Every get_ callback below follows the same steps: read the target
	/// from slot 1, cast it, read one field, push it and return 1. Only the field, the push call
	/// and the error text differ.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mCameraClipFar(IntPtr L)
	{
		// Declared outside the try so the catch block can pass whatever was read from slot 1 to
		// toluaL_exception. It stays null if ToObject itself throws.
		object o = null;
		
		try
		{
			// Slot 1 holds the object being indexed; ToObject turns it back into the C# object,
			// which is null when a script indexes nil.
			o = ToLua.ToObject(L, 1);
			// A target of the wrong type, or a nil target, makes this line or the next one throw;
			// either way control passes to the catch below.
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mCameraClipFar;
			// The float is widened to a Lua number, so Lua can show more digits than were stored:
			// 0.1f reads back as about 0.100000001490116.
			LuaDLL.lua_pushnumber(L, ret);
			// One value is left on the stack, and Lua receives it as the field's value.
			return 1;
		}
		catch(Exception e)
		{
			// Passes the caught exception, the target o and a nil-index message to
			// toluaL_exception, which raises a Lua error in place of the managed exception.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mCameraClipFar on a nil value");
		}
	}
	
	/// <summary>
	/// The distance getters from here down to get_mSceneAttachEffectDistance are all float fields,
	/// read and widened exactly as in get_mCameraClipFar.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mTerrainLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mTerrainLayerCullDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mTerrainLayerCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mObjectLayerClipDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mObjectLayerClipDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mObjectLayerClipDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mMonsterLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mMonsterLayerCullDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mMonsterLayerCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mNPCLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mNPCLayerCullDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mNPCLayerCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mStaticEffectLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mStaticEffectLayerCullDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mStaticEffectLayerCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mSceneObjSmallLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mSceneObjSmallLayerCullDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneObjSmallLayerCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mSceneObjLargeLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mSceneObjLargeLayerCullDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneObjLargeLayerCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mSceneObjHugeLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mSceneObjHugeLayerCullDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneObjHugeLayerCullDistance on a nil value");
		}
	}
	
	/// <summary>
	/// Same float read as the other distance getters; only the field and the message differ.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mSceneFightingHideEffectCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mSceneFightingHideEffectCullDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneFightingHideEffectCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mSceneAttachEffectDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mSceneAttachEffectDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneAttachEffectDistance on a nil value");
		}
	}
	
	/// <summary>
	/// Getter for an int field. It is pushed with lua_pushinteger rather than lua_pushnumber, so
	/// Lua receives a whole number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mTargetFrameRate(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			int ret = obj.mTargetFrameRate;
			// For example, a stored frame rate of 30 reaches the script as 30 with no fractional
			// part.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mTargetFrameRate on a nil value");
		}
	}
	
	/// <summary>
	/// Getter for the short field mParticleBalanceCount.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mParticleBalanceCount(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			short ret = obj.mParticleBalanceCount;
			// Unlike the int fields, the short is pushed with lua_pushnumber. Any value in short's
			// range is a whole number in Lua all the same: a stored 300 reads as 300.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mParticleBalanceCount on a nil value");
		}
	}
	
	/// <summary>
	/// mFxUpdateFrequency, mFxTemplateLiveTime, mUpdateFrequency and mWornTime are float fields
	/// read with the same widening to a Lua number as mCameraClipFar.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mFxUpdateFrequency(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mFxUpdateFrequency;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mFxUpdateFrequency on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mFxTemplateLiveTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mFxTemplateLiveTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mFxTemplateLiveTime on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mUpdateFrequency(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mUpdateFrequency;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mUpdateFrequency on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mWornTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mWornTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mWornTime on a nil value");
		}
	}
	
	/// <summary>
	/// Getter for the Vector2 field mSceneEffectAoiRadis.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mSceneEffectAoiRadis(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			// Vector2 is a struct, so ret is a copy. Changing x or y on the vector Lua receives
			// leaves the field unchanged until the whole vector is assigned back through
			// set_mSceneEffectAoiRadis.
			UnityEngine.Vector2 ret = obj.mSceneEffectAoiRadis;
			// Uses ToLua's Vector2 overload of Push instead of lua_pushnumber, since the value has
			// two components.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneEffectAoiRadis on a nil value");
		}
	}
	
	/// <summary>
	/// mSceneEffectCount, mPlayerCount and mPlayerWingCount are int fields pushed with
	/// lua_pushinteger, as in get_mTargetFrameRate.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mSceneEffectCount(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			int ret = obj.mSceneEffectCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneEffectCount on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mPlayerCount(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			int ret = obj.mPlayerCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mPlayerCount on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mPlayerWingCount(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			int ret = obj.mPlayerWingCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mPlayerWingCount on a nil value");
		}
	}
	
	/// <summary>
	/// The two memory ratio fields are floats, widened to Lua numbers like the distance fields.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mMemoryVailRatio(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mMemoryVailRatio;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mMemoryVailRatio on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mMemoryBaselineRatio(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float ret = obj.mMemoryBaselineRatio;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mMemoryBaselineRatio on a nil value");
		}
	}
	
	/// <summary>
	/// Last getter; mGCWeightThreshold is an int and uses lua_pushinteger.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mGCWeightThreshold(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			int ret = obj.mGCWeightThreshold;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mGCWeightThreshold on a nil value");
		}
	}
	
	/// <summary>
	/// Setter for mCameraClipFar, run when a script assigns obj.mCameraClipFar. Slot 1 is the
	/// target and slot 2 is the new value. Every set_ callback below follows these steps and
	/// differs only in field, value conversion and message.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mCameraClipFar(IntPtr L)
	{
		object o = null;
		
		try
		{
			// As in the getters, o stays visible to the catch block; a nil target makes the
			// assignment throw and land there.
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			// luaL_checknumber rejects a value that is not a number with an error before the field
			// is touched. The double it returns is narrowed to float, so 0.1 is stored as the
			// nearest float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			// The field is written only after both the target and the value have been read, so a
			// rejected value leaves the field unchanged.
			obj.mCameraClipFar = arg0;
			// Returns 0 because an assignment gives no values back to Lua.
			return 0;
		}
		catch(Exception e)
		{
			// The setters reuse the getters' "attempt to index" wording, so a failed write on nil
			// is reported the same way as a failed read.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mCameraClipFar on a nil value");
		}
	}
	
	/// <summary>
	/// The distance setters from here down to set_mSceneAttachEffectDistance all check a number and
	/// narrow it to float, as set_mCameraClipFar does.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mTerrainLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mTerrainLayerCullDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mTerrainLayerCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mObjectLayerClipDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mObjectLayerClipDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mObjectLayerClipDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mMonsterLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mMonsterLayerCullDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mMonsterLayerCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mNPCLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mNPCLayerCullDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mNPCLayerCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mStaticEffectLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mStaticEffectLayerCullDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mStaticEffectLayerCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mSceneObjSmallLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mSceneObjSmallLayerCullDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneObjSmallLayerCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mSceneObjLargeLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mSceneObjLargeLayerCullDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneObjLargeLayerCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mSceneObjHugeLayerCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mSceneObjHugeLayerCullDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneObjHugeLayerCullDistance on a nil value");
		}
	}
	
	/// <summary>
	/// Same float narrowing as the other distance setters.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mSceneFightingHideEffectCullDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mSceneFightingHideEffectCullDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneFightingHideEffectCullDistance on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mSceneAttachEffectDistance(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mSceneAttachEffectDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneAttachEffectDistance on a nil value");
		}
	}
	
	/// <summary>
	/// Setter for an int field.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mTargetFrameRate(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			// The (int) cast drops any fraction toward zero: 59.9 stores 59 and -2.7 stores -2.
			// The same applies to every int setter below.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.mTargetFrameRate = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mTargetFrameRate on a nil value");
		}
	}
	
	/// <summary>
	/// Setter for the short field mParticleBalanceCount.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mParticleBalanceCount(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			// The (short) cast drops the fraction toward zero like the int setters, so 150.8
			// stores 150; short holds -32768 to 32767.
			short arg0 = (short)LuaDLL.luaL_checknumber(L, 2);
			obj.mParticleBalanceCount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mParticleBalanceCount on a nil value");
		}
	}
	
	/// <summary>
	/// The float setters from here to set_mWornTime narrow the checked number to float, as
	/// set_mCameraClipFar does.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mFxUpdateFrequency(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mFxUpdateFrequency = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mFxUpdateFrequency on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mFxTemplateLiveTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mFxTemplateLiveTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mFxTemplateLiveTime on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mUpdateFrequency(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mUpdateFrequency = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mUpdateFrequency on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mWornTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mWornTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mWornTime on a nil value");
		}
	}
	
	/// <summary>
	/// Setter for the Vector2 field. The value is read by ToVector2, not luaL_checknumber, so it
	/// expects a vector rather than a number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mSceneEffectAoiRadis(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			UnityEngine.Vector2 arg0 = ToLua.ToVector2(L, 2);
			// Replaces both components at once. Because the getter hands out a copy, this
			// assignment is how a script changes the stored vector.
			obj.mSceneEffectAoiRadis = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneEffectAoiRadis on a nil value");
		}
	}
	
	/// <summary>
	/// mSceneEffectCount, mPlayerCount and mPlayerWingCount take the int path: checked as a number,
	/// then truncated toward zero.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mSceneEffectCount(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.mSceneEffectCount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSceneEffectCount on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mPlayerCount(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.mPlayerCount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mPlayerCount on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mPlayerWingCount(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.mPlayerWingCount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mPlayerWingCount on a nil value");
		}
	}
	
	/// <summary>
	/// Both memory ratio setters narrow the checked number to float; 0.75, for example, is stored
	/// exactly because it has an exact float form.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mMemoryVailRatio(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mMemoryVailRatio = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mMemoryVailRatio on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mMemoryBaselineRatio(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mMemoryBaselineRatio = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mMemoryBaselineRatio on a nil value");
		}
	}
	
	/// <summary>
	/// Last setter; mGCWeightThreshold is truncated like the other int fields, so 2.5 stores 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mGCWeightThreshold(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			HardWareQuality.QualityInfo obj = (HardWareQuality.QualityInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.mGCWeightThreshold = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mGCWeightThreshold on a nil value");
		}
	}

	/// <summary>
	/// Created once when the wrapper type is first used, then returned by GetClassType. It names
	/// the same type passed to BeginClass.
	/// </summary>
	static Type classType = typeof(HardWareQuality.QualityInfo);
}
