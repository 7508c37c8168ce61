/*
 * Exposes the ParticleSystemClipper component to Lua as a MonoBehaviour subclass. Lua can call
 * Begin, compare two components with ==, print one, and read or replace its m_rectTrans field.
 * Each callback converts stack values to C# types, calls into the component and returns the count
 * of values pushed, reporting C# exceptions as Lua errors.
 */
using System;
using LuaInterface;
using UnityEngine;

public class ParticleSystemClipperWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ParticleSystemClipper), typeof(MonoBehaviour), "ParticleSystemClipper");
		L.RegFunction("Begin", new LuaCSFunction(ParticleSystemClipperWrap.Begin));
		// __eq routes Lua's == to UnityEngine.Object equality, so a destroyed component compares
		// equal to null instead of by reference alone.
		L.RegFunction("__eq", new LuaCSFunction(ParticleSystemClipperWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_rectTrans", new LuaCSFunction(ParticleSystemClipperWrap.get_m_rectTrans), new LuaCSFunction(ParticleSystemClipperWrap.set_m_rectTrans));
        L.RegFunction("GetClassType", new LuaCSFunction(ParticleSystemClipperWrap.GetClassType));
        L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		ToLua.Push(L, ParticleSystemClipperWrap.classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Begin(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// z_offset is optional: 3 values (instance, rect and flag) pass 0f, and 4 values pass
			// the given number. For example, clipper:Begin(rt, true, -10) gives a stack top of 4
			// and a z_offset of -10.
			if (num == 3)
			{
				ParticleSystemClipper particleSystemClipper = (ParticleSystemClipper)ToLua.CheckObject<ParticleSystemClipper>(L, 1);
				// CheckObject with the RectTransform type raises a Lua error when index 2 holds
				// some other type.
				RectTransform rectTrans = (RectTransform)ToLua.CheckObject(L, 2, typeof(RectTransform));
				// Index 3 must be a Lua boolean; a number such as 1 fails the check.
				bool clip = LuaDLL.luaL_checkboolean(L, 3);
				particleSystemClipper.Begin(rectTrans, clip, 0f);
				result = 0;
			}
			else if (num == 4)
			{
				ParticleSystemClipper particleSystemClipper2 = (ParticleSystemClipper)ToLua.CheckObject<ParticleSystemClipper>(L, 1);
				RectTransform rectTrans2 = (RectTransform)ToLua.CheckObject(L, 2, typeof(RectTransform));
				bool clip2 = LuaDLL.luaL_checkboolean(L, 3);
				float z_offset = (float)LuaDLL.luaL_checknumber(L, 4);
				particleSystemClipper2.Begin(rectTrans2, clip2, z_offset);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: ParticleSystemClipper.Begin");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a value that is not a UnityEngine.Object makes the
			// cast throw, and the catch reports that as a Lua error.
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_m_rectTrans(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ParticleSystemClipper particleSystemClipper = (ParticleSystemClipper)obj;
			RectTransform o = particleSystemClipper.m_rectTrans;
			// PushSealed can skip looking for a more derived runtime type because RectTransform is
			// sealed.
			ToLua.PushSealed(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_rectTrans on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_m_rectTrans(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ParticleSystemClipper particleSystemClipper = (ParticleSystemClipper)obj;
			// The new value must be a RectTransform; any other type raises a Lua error before the
			// field is changed.
			RectTransform m_rectTrans = (RectTransform)ToLua.CheckObject(L, 2, typeof(RectTransform));
			particleSystemClipper.m_rectTrans = m_rectTrans;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_rectTrans on a nil value");
		}
		return result;
	}

	private static Type classType = typeof(ParticleSystemClipper);
}
