/*
 * Forwards Unity lifecycle, trigger and visibility messages on its GameObject to Lua functions
 * registered at runtime. Each Rigister method wraps the LuaFunction in a C# delegate and appends
 * it to one multicast field, so several registrations for a message run in registration order.
 * Each method also records the function in luaCallBackList. OnDestroy runs the destroy callbacks
 * and then disposes every recorded function.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class MonoHelper : MonoBehaviour
{
    /// <summary>
    /// A function registered twice appears here twice, so it is both called and disposed twice.
    /// </summary>
    private List<LuaFunction> luaCallBackList = new List<LuaFunction>();

    
    private voidDelegate OnBecameVisibleCall;
    private voidDelegate OnBecameInvisibleCall;
    private voidDelegate OnUpdateCall;
    private voidDelegate OnStartCall;
    private voidDelegate OnDestroyCall;

    public delegate void gameObjectDelegate(GameObject go);
    /// <summary>
    /// Public C# hooks that receive this GameObject and are assigned directly rather than through a
    /// Rigister method.
    /// </summary>
    public gameObjectDelegate OnBecameVisibleDelete;
    public gameObjectDelegate OnBecameInvisibleDelete;

    private gameObjectDelegate OnTriggerEnterCall;
    private gameObjectDelegate OnTriggerStayCall;
    private gameObjectDelegate OnTriggerExitCall;
    
    /// <summary>
    /// Holds the last state reported, so a repeated message in the same state is ignored. It starts
    /// false, so an OnBecameInvisible that arrives first does nothing.
    /// </summary>
    private bool IsVisible;

    /// <summary>
    /// Start runs once per component, so a start callback registered after Start has run never
    /// fires.
    /// </summary>
    public void RigisterStartCall(LuaFunction callBack)
    {
        if (callBack != null)
        {
            OnStartCall += delegate ()
            {
                callBack.Call();
            };
            luaCallBackList.Add(callBack);
        }
    }

    public void RigisterUpdateCall(LuaFunction callBack)
    {
        if (callBack != null)
        {
            OnUpdateCall += delegate ()
            {
                callBack.Call();
            };
            luaCallBackList.Add(callBack);
        }
    }

    public void RigisterOnDestroy(LuaFunction callBack)
    {
        if (callBack != null)
        {
            OnDestroyCall += delegate ()
            {
                callBack.Call();
            };
            luaCallBackList.Add(callBack);
        }
    }

    /// <summary>
    /// 触发进入函数
    /// </summary>
    /// <param name="callBack"></param>
    public void RigisterTriggerEnter(LuaFunction callBack)
    {
        if (callBack != null)
        {
            OnTriggerEnterCall += delegate (GameObject obj)
            {
                callBack.Call(obj);
            };
            luaCallBackList.Add(callBack);
        }
    }

    /// <summary>
    /// 触发逗留函数
    /// </summary>
    /// <param name="callBack"></param>
    public void RigisterTriggerStay(LuaFunction callBack)
    {
        if (callBack != null)
        {
            OnTriggerStayCall += delegate (GameObject obj)
            {
                callBack.Call(obj);
            };
            luaCallBackList.Add(callBack);
        }
    }

    /// <summary>
    /// 触发退出函数
    /// </summary>
    /// <param name="callBack"></param>
    public void RigisterTriggerExit(LuaFunction callBack)
    {
        if (callBack != null)
        {
            OnTriggerExitCall += delegate (GameObject obj)
            {
                callBack.Call(obj);
            };
            luaCallBackList.Add(callBack);
        }
    }


    public void RigisterBecameVisibleCall(LuaFunction callBack)
    {
        if (callBack != null)
        {
            OnBecameVisibleCall += delegate ()
            {
                callBack.Call();
            };
            luaCallBackList.Add(callBack);
        }
    }

    public void RigisterBecameInVisibleCall(LuaFunction callBack)
    {
        if (callBack != null)
        {
            OnBecameInvisibleCall += delegate ()
            {
                callBack.Call();
            };
            luaCallBackList.Add(callBack);
        }
    }

    void Start()
    {
        if (OnStartCall != null)
            OnStartCall();
    }

    void Update()
    {
        if (OnUpdateCall != null)
            OnUpdateCall();
    }

    void OnDestroy()
    {
        // Destroy callbacks run before the loop below because they still call the LuaFunctions it
        // disposes.
        if (OnDestroyCall != null)
            OnDestroyCall();
        //释放lua中注入的函数
        for (int i = 0, iMax = luaCallBackList.Count; i < iMax; i++)
        {
            if (luaCallBackList[i] != null)
            {
                luaCallBackList[i].Dispose();
            }
        }
        luaCallBackList.Clear();
    }

    /// <summary>
    /// Unity sends trigger messages only when one of the colliders is a trigger and a Rigidbody is
    /// involved. The callbacks get the other collider's GameObject.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        //撞击
        if (OnTriggerEnterCall != null)
            OnTriggerEnterCall(other.gameObject);
    }

    void OnTriggerStay(Collider other)
    {
        //逗留
        if (OnTriggerStayCall != null)
            OnTriggerStayCall(other.gameObject);
    }

    void OnTriggerExit(Collider other)
    {
        //撞击结束
        if (OnTriggerExitCall != null)
            OnTriggerExitCall(other.gameObject);
    }


    /// <summary>
    /// Unity sends this only when a Renderer on this GameObject becomes visible to a camera.
    /// </summary>
    void OnBecameVisible()
    {
        if (IsVisible == false)
        {
            if (OnBecameVisibleCall != null)
                OnBecameVisibleCall();

            // At the low smooth level, becoming visible calls the invisible hook, so that hook
            // gets the object in both directions. Other levels call the visible hook.
            if (SmoothModule.GetInstance().GetSmoothLevel() == (int)SmoothModule.SmoothLevel.SLow)
            {
                if (OnBecameInvisibleDelete != null)
                {
                    OnBecameInvisibleDelete(gameObject);
                }
            }
            else
            {
                if (OnBecameVisibleDelete != null)
                {
                    OnBecameVisibleDelete(gameObject);
                }
            }
            IsVisible = true;
        }
    }

    void OnBecameInvisible()
    {
        if (IsVisible == true)
        {
            if (OnBecameInvisibleCall != null)
                OnBecameInvisibleCall();

            if (OnBecameInvisibleDelete != null)
            {
                OnBecameInvisibleDelete(gameObject);
            }
            IsVisible = false;
        }
    }
}
