/*
 * Turns pointer input on a full-screen, bottom-most UI object into calls to Lua handler functions,
 * and gives script code terrain raycast helpers. GetInstance builds that dispatcher object under
 * the bottom UI layer when it is missing and runs Init for each object it builds. Init hooks the
 * UI event listener so that each pointer event checks the matching public LuaFunction field when
 * it fires. GetHitTerrianPos and GetNearnestAvailablePos both write the reach flag that IsCanReach
 * returns, so the result follows whichever of them ran last.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UILib;
using UI;
using UnityEngine.Profiling;

public class InputEventManager : Singleton<InputEventManager>
{
    /// <summary>
    /// Shared by every caller, and its null state decides whether GetInstance must build and wire a
    /// dispatcher. Unity's null check also treats a destroyed object as null, so a destroyed
    /// dispatcher is rebuilt and rewired on the next GetInstance call.
    /// </summary>
    private static GameObject SceneEventDispatcher;
    /// <summary>
    /// Lua 点击事件
    /// </summary>
    public LuaFunction onClick = null;
    /// <summary>
    /// Lua 按下事件
    /// </summary>
    public LuaFunction onPress = null;
    /// <summary>
    /// Lua 松开事件
    /// </summary>
    public LuaFunction onRelease = null;
    /// <summary>
    /// Lua 拖动事件
    /// </summary>
    public LuaFunction onDrag = null;
    /// <summary>
    /// Lua 开始拖动事件
    /// </summary>
    public LuaFunction onDragStart = null;
    /// <summary>
    /// Lua 结束拖动事件
    /// </summary>
    public LuaFunction onDragEnd = null;
    /// <summary>
    /// Lua 滑屏事件
    /// </summary>
    public LuaFunction onSlide = null;

    // 是否处理可进入过程
    private bool m_isCanReach = false;

    private bool showLuaTestPanel = false;
    private bool showFPS = false;

    public static InputEventManager GetInstance()
    {
        if (SceneEventDispatcher == null)
        {
            SceneEventDispatcher = new GameObject("SceneEventDispatcher");
            // 设置父节点
            SceneEventDispatcher.transform.SetParent(UIManager.Instance.GetUILayerParentNode(UILayer.Bottom).transform, false);
            // 设置可拖动
            SceneEventDispatcher.AddComponent<UILib.EmptyGraphic>();
            var rectTransform = SceneEventDispatcher.GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(1440f, 720f);
            // 设置到最底层
            UI.UIUtil.SetUILayer(SceneEventDispatcher, CommonConst.UILowestLayer);
            // Init runs only inside this branch, so the listener delegates are attached once per
            // dispatcher object and not on every GetInstance call.
            Singleton<InputEventManager>.GetInstance().Init();
        }

        return Singleton<InputEventManager>.GetInstance();
    }

    private void Init()
    {
        UI.EventListener eventListener = UI.EventListener.Get(SceneEventDispatcher);
        // Each handler field is read when the event fires, not captured here, so Lua can set or
        // clear it at any time after Init. A null field drops the event. Click, press and release
        // pass only the screen position.
        eventListener.onClick = delegate (PointerEventData data)
        {
            if (null != onClick)
                onClick.Call(new object[] { data.position });
        };
        eventListener.onClickDown = delegate (PointerEventData data)
        {
            if (null != onPress)
                onPress.Call(new object[] { data.position });
        };
        eventListener.onClickUp = delegate (PointerEventData data)
        {
            if (null != onRelease)
                onRelease.Call(new object[] { data.position });
        };
        eventListener.onBeginDrag = delegate (PointerEventData data)
        {
            if (null != onDragStart)
                onDragStart.Call(new object[] { data.position, data });
        };
        eventListener.onEndDrag = delegate (PointerEventData data)
        {
            if (null != onDragEnd)
                onDragEnd.Call(new object[] { data.position, data });
        };
        // The drag callbacks pass the PointerEventData as their last argument. onDrag also gets a
        // Vector2 in the second slot that is always (0, 0).
        eventListener.onDrag = delegate (PointerEventData data)
        {
            if (null != onDrag)
                onDrag.Call(new object[] { data.position, new Vector2(0, 0), data });
        };
    }


    /// <summary>
    /// Kept out of the Lua bindings and called from C#. On the frame the Escape key is released, it
    /// runs Lua's global ShowExitDialog. Unity reports the Android back button as Escape, so that
    /// button triggers it too.
    /// </summary>
    [DoNotToLua]
    public void OnUpdate(float deltaTime)
    {
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            LuaScriptMgr.Instance.CallLuaFunction("ShowExitDialog");
        }
    }


    /// <summary>
    /// Casts a ray from the main camera through the screen point pos, up to 3000 units and against
    /// the terrain layer only. A hit returns the world point and sets the flag. A miss returns
    /// Vector3.zero and clears the flag, so callers use IsCanReach to tell a miss from a hit at the
    /// origin. With no main camera it returns zero and leaves the flag unchanged.
    /// </summary>
    public Vector3 GetHitTerrianPos(Vector3 pos)
    {
        if(Camera.main == null)
        {
            return Vector3.zero;
        }
        RaycastHit hitInfo;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(pos), out hitInfo, 3000, 1 << CommonConst.TerrainLayer))
        {
            m_isCanReach = true;
            return hitInfo.point;
        }
        else
        {
            m_isCanReach = false;
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Asks Lua to print its global table, then counts the translator's objects by runtime type
    /// name and logs the counts. Example: two strings and one null slot log obj count 3 and
    /// System.String : 2, because null slots count toward the total but are not tallied.
    /// </summary>
    [DoNotToLua]
    public void PrintObjectLog()
    {
        Singleton<LuaScriptMgr>.GetInstance().CallLuaFunction("PrintLuaGloabTable");
        var pool = LuaScriptMgr._translator.objects;
        Dictionary<string, int> typeCount = new Dictionary<string, int>(); 
        for (int i = 0, iMax = pool.Count; i < iMax; ++i)
        {
            var obj = pool[i];
            if(obj != null)
            {
                var typename = obj.GetType().ToString();
                if(typeCount.ContainsKey(typename))
                {
                    ++typeCount[typename];
                }
                else
                {
                    typeCount[typename] = 1;
                }
            }
        }

        int nullCount = LuaScriptMgr._translator.GetNullObjCnt();
        QLog.Log("Null object cnt  {0}", nullCount);

        QLog.Log("PrintountObjectsTypeCount_begin");
        QLog.Log("obj count :  {0}", pool.Count);
        foreach (var item in typeCount)
        {
            QLog.Log("objectsTypeCount {0} : {1}", item.Key, item.Value);
        }
        QLog.Log("PrintountObjectsTypeCount_end");
    }

    /// <summary>
    /// srcPos is converted from world to screen space, and the screen point targetPos is then moved
    /// toward it in fixed steps. The method returns the first terrain hit that the map does not
    /// report as blocked. Each step is 5% of the starting x and y gap, so the first probe is
    /// already one step in, the 20th lands on srcPos and later probes pass beyond it, while z never
    /// changes. At most 201 probes run (detectTime 0 through 200) before the method returns
    /// Vector3.zero.
    /// </summary>
    public Vector3 GetNearnestAvailablePos(Vector3 srcPos, Vector3 targetPos)
    {
        try
        {
            // Clearing the flag here means IsCanReach reports false after this method, whatever it
            // returns.
            m_isCanReach = false;
            float rate = 0.05f;
            int detectTime = 0;
            srcPos = Camera.main.WorldToScreenPoint(srcPos);
            Vector3 extent = new Vector3(((targetPos.x - srcPos.x) * rate), ((targetPos.y - srcPos.y) * rate), 0);

            bool foundResult = false;
            while (foundResult == false)
            {
                if (detectTime > 200)
                {
                    break;
                }

                var newTargetPos = targetPos - extent;

                RaycastHit hitInfo;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(newTargetPos), out hitInfo, 3000, 1 << CommonConst.TerrainLayer)
                    && !Singleton<MapInstance>.Instance.IsBlock((int)hitInfo.point.x, -(int)hitInfo.point.z, false))
                {
                    return hitInfo.point;
                }

                targetPos = newTargetPos;
                detectTime++;
            }
            return Vector3.zero;
        }
        catch (Exception e)
        {
            QLog.Log("GetHitTerrianPos outside error : {0}",e.Message);
            return Vector3.zero;
        }
    }

    public bool IsCanReach()
    {
        return m_isCanReach;
    }

    public Vector3 GetAcceleration()
    {
        return Input.acceleration;
    }
}
