/*
 * ToLua binding that registers ImageEffectBase for Lua as a MonoBehaviour subclass with equality,
 * string conversion and a shader property. Each callback reads its arguments from the Lua stack,
 * calls the C# member and pushes any result. It returns how many values it pushed, and a C#
 * exception becomes a Lua error.
 */
using LuaInterface;
using System;
using UnityEngine;

public class ImageEffectBaseWrap {

    public static void Register(LuaState L) {
        L.BeginClass(typeof(ImageEffectBase), typeof(MonoBehaviour), "ImageEffectBase");
        L.RegFunction("__eq", op_Equality);
        L.RegFunction("__tostring", ToLua.op_ToString);
        L.RegVar("shader", get_shader, set_shader);
        L.RegFunction("GetClassType", GetClassType);
        L.EndClass();
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L) {
        ToLua.Push(L, classType);
        return 1;
    }

    /// <summary>
    /// Compares with UnityEngine.Object's overloaded ==, so in Lua a destroyed component equals
    /// nil.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int op_Equality(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
            bool result = left == right;
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_shader(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            ImageEffectBase effect = (ImageEffectBase)o;
            Shader shader = effect.shader;
            ToLua.PushSealed(L, shader);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index shader on a nil value");
        }
    }

    /// <summary>
    /// Assignment goes through ImageEffectBase.shader, so only the first non-null shader builds the
    /// material and later ones are silently dropped.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_shader(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            ImageEffectBase effect = (ImageEffectBase)o;
            Shader shader = (Shader)ToLua.CheckObject(L, 2, typeof(Shader));
            effect.shader = shader;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index shader on a nil value");
        }
    }

    static Type classType = typeof(ImageEffectBase);
}
