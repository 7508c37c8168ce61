/// <summary>
/// Lets Lua scripts see DOTween's ABSSequentiable type through ToLua, registered as a class under
/// System.Object. It offers string conversion and a GetClassType function that pushes the wrapped
/// Type object onto the Lua stack.
/// </summary>
public class DG_Tweening_Core_ABSSequentiableWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(DG.Tweening.Core.ABSSequentiable), typeof(System.Object), "ABSSequentiable");
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegFunction("GetClassType", GetClassType);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	static System.Type classType = typeof(DG.Tweening.Core.ABSSequentiable);
}
