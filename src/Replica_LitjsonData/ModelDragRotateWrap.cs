/*
 * Exposes the ModelDragRotate component to Lua through ToLua bindings. Register declares the class
 * and maps Lua names to the static callbacks below. Each callback takes its target from Lua stack
 * slot 1 and casts it. It then reads or writes one field and returns how many values it pushed.
 * Any exception is turned into a Lua error by toluaL_exception. The accessors pass along the
 * fetched object, so a nil target gets the field-specific message.
 */
using System;
using LuaInterface;

public class ModelDragRotateWrap
{
	/// <summary>
	/// Cached Type handed back to Lua by GetClassType, so Lua code can obtain the CLR type without
	/// a reflection call of its own.
	/// </summary>
	static Type classType = typeof(ModelDragRotate);

	public static void Register(LuaState L)
	{
		// MonoBehaviour is named as the base type, so members not registered here are looked up on
		// that type's bindings.
		L.BeginClass(typeof(ModelDragRotate), typeof(UnityEngine.MonoBehaviour), "ModelDragRotate");
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("rotationSpeed", get_rotationSpeed, set_rotationSpeed);
		L.RegVar("isRotateYAxis", get_isRotateYAxis, set_isRotateYAxis);
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both operands are cast to UnityEngine.Object, so a non-Object argument throws
			// InvalidCastException and ends up in the catch below.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// The static type is UnityEngine.Object, so Unity's overloaded == runs, and a
			// destroyed object compares equal to null.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_rotationSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does no type check; a wrong type fails at the cast, and a nil self fails at
			// the field access with a null o.
			o = LuaInterface.ToLua.ToObject(L, 1);
			ModelDragRotate obj = (ModelDragRotate)o;
			float ret = obj.rotationSpeed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// Passing o lets the error report distinguish a nil target from some other failure.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rotationSpeed on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isRotateYAxis(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ModelDragRotate obj = (ModelDragRotate)o;
			bool ret = obj.isRotateYAxis;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isRotateYAxis on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_rotationSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ModelDragRotate obj = (ModelDragRotate)o;
			// luaL_checknumber raises a Lua error for a non-number and yields a double, which is
			// narrowed to float (for example 0.1 becomes 0.1f).
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.rotationSpeed = arg0;
			// Setters push nothing, so zero results are returned to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rotationSpeed on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isRotateYAxis(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ModelDragRotate obj = (ModelDragRotate)o;
			// A non-boolean second argument raises a Lua error here before the field is touched.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isRotateYAxis = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isRotateYAxis on a nil value");
		}
	}
}
