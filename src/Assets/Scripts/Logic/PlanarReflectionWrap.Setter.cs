// The other part of the partial PlanarReflectionWrap: the setter that its Register names.
using System;
using LuaInterface;
using UnityEngine;

public partial class PlanarReflectionWrap
{
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sharedMaterial(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PlanarReflection planarReflection = (PlanarReflection)obj;
			Material material = (Material)ToLua.CheckObject(L, 2, typeof(Material));
			planarReflection.sharedMaterial = material;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index sharedMaterial on a nil value");
		}
		return result;
	}
}
