/*
 * Calls Lua with the object's scene key when its renderer enters or leaves view. The two callbacks
 * are static, so the first registration from any instance serves all instances and later
 * registrations are ignored.
 */
using UnityEngine;
using LuaInterface;

/// <summary>
/// 可视状态检测 - 进入视野 离开视野      
/// </summary>
public class MonoVisible : MonoBehaviour
{
    static LuaFunction VisibleCallBack;
    static LuaFunction InVisibleCallBack;
    /// <summary>
    /// Stays -1 until SetSceneKey runs. A negative key suppresses the Lua calls, but IsVisible
    /// still changes.
    /// </summary>
    private int mSceneKey = -1;
    private bool IsVisible;
    private bool IsOpen = true;

    public void RigisterBecameVisibleCall(LuaFunction callBack)
    {
        if (callBack != null && VisibleCallBack == null)
        {
            VisibleCallBack = callBack;
        }
    }

    public void RigisterBecameInVisibleCall(LuaFunction callBack)
    {
        if (callBack != null && InVisibleCallBack == null)
        {
            InVisibleCallBack = callBack;
        }
    }

    void OnBecameVisible()
    {
        if (IsOpen == false)
            return;
        if (IsVisible == false)
        {
            if (VisibleCallBack != null && mSceneKey >= 0)
                VisibleCallBack.Call(mSceneKey);
            IsVisible = true;
        }
    }

    void OnBecameInvisible()
    {
        if (IsOpen == false)
            return;
        if (IsVisible == true)
        {
            if (InVisibleCallBack != null && mSceneKey >= 0)
                InVisibleCallBack.Call(mSceneKey);
            IsVisible = false;
        }
    }

    [DoNotToLua]
    public void SetSceneKey(int sceneKey)
    {
        mSceneKey = sceneKey;
    }

    [DoNotToLua]
    public void ChangeState(bool state)
    {
        // While closed, visibility messages are ignored entirely and IsVisible keeps its last
        // value.
        IsOpen = state;
    }
}
