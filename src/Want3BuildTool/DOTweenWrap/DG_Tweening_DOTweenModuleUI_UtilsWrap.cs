/// <summary>
/// Lets Lua call DOTween's UI Utils helpers through a static library named "Utils".
/// SwitchToRectTransform needs exactly two arguments, reads stack slots 1 and 2 as RectTransforms,
/// passes them to the DOTween helper and pushes the resulting Vector2 as its single return value.
/// Any exception is handed to toluaL_exception, and that call's result is returned instead.
/// GetClassType pushes the wrapped Type.
/// </summary>
public class DG_Tweening_DOTweenModuleUI_UtilsWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("Utils");
		L.RegFunction("SwitchToRectTransform", SwitchToRectTransform);
		L.RegFunction("GetClassType", GetClassType);
		L.EndStaticLibs();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SwitchToRectTransform(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform _from = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			UnityEngine.RectTransform to = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.RectTransform));
			UnityEngine.Vector2 o = DG.Tweening.DOTweenModuleUI.Utils.SwitchToRectTransform(_from, to);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	static System.Type classType = typeof(DG.Tweening.DOTweenModuleUI.Utils);
}
