/*
 * Plays a timed animation on the parent transform of a floating text, driving local position,
 * rotation and uniform scale from optional AnimationCurves and the text's alpha through a
 * UIMeshText on the same object. begin attaches or reuses the component, captures the parent's
 * starting pose and assigns the curves. Enabled instances register in a static list that
 * UpdateHudText advances once per frame. When the duration has passed, each run calls its Lua
 * callback once and stops, and the static all_stop flag skips the whole loop once every instance
 * has stopped.
 */
using UnityEngine;
using LuaInterface;

public class HUDText : MonoBehaviour
{
    [DoNotToLua]
    public LuaFunction luaCallBack = null;
    [DoNotToLua]
    public int type = 1;
    [DoNotToLua]
    public AnimationCurve xoffsetCurveList;
    [DoNotToLua]
    public AnimationCurve yoffsetCurveList;
    [DoNotToLua]
    public AnimationCurve zoffsetCurveList;
    [DoNotToLua]
    public AnimationCurve alphaCurveList;
    [DoNotToLua]
    public AnimationCurve scaleCurveList;
    [DoNotToLua]
    public AnimationCurve xrotCurveList;
    [DoNotToLua]
    public AnimationCurve yrotCurveList;
    [DoNotToLua]
    public AnimationCurve zrotCurveList;
    public string animationName = string.Empty;
    [DoNotToLua]
    public float duration = 3f;
    /// <summary>
    /// Alpha applied by ResetToBegin; it is only assigned here, so a restart always begins fully
    /// opaque.
    /// </summary>
    private float oriAlpha = 1f;
    public float animationStartTime;

    float startTime = 0;

    private Vector3 oriPos;
    private Vector3 oriScale;
    private Vector3 oriRot;

    /// <summary>
    /// Set once the Lua callback has run for the current play, so it fires at most once until
    /// Restart or begin clears it.
    /// </summary>
    bool callBack = false;

    /// <summary>
    /// The parent transform that the curves move; it is only set when the object has a parent.
    /// </summary>
    Transform cacheTrans = null;
    bool stoped = false;
    /// <summary>
    /// Time of the last curve evaluation; OnUpdate uses it so that one evaluation past the duration
    /// happens before stopping.
    /// </summary>
    float lastCurveTime = 0;

    private UIMeshText mesh_text = null;

    private float GetTime()
    {
        // Real time ignores Time.timeScale, so the animation keeps its speed when the game is
        // slowed or paused.
        return Time.realtimeSinceStartup;
    }

    public void Restart()
    {
        ResetToBegin();
        callBack = false;
        // Wakes the static update loop, which may have gone idle after every instance stopped.
        all_stop = false;
    }

    private void Start()
    {
        CacheAttr();
    }

    bool pause = false;

    bool cached = false;
    float tm;
    float xo;
    float yo;
    float zo;

    Vector3 offset = Vector3.zero;
    float a = 1f;
    float s = 1f;

    float xr;
    float yr;
    float zr;

    Vector3 rot = Vector3.zero;

    [DoNotToLua]
    public void CacheAttr(bool force = false)
    {
        // Start calls this without force, so an instance already set up by begin keeps the pose
        // captured there.
        if (cached && !force)
            return;

        cached = true;

        startTime = GetTime();
        if (transform.parent)
        {
            cacheTrans = transform.parent;
            oriPos = cacheTrans.localPosition;
            oriScale = cacheTrans.localScale;
            var o = cacheTrans.localRotation.eulerAngles;
            oriRot = o;
        }

        mesh_text = GetComponent<UIMeshText>();
    }

    private void ResetToBegin()
    {
        startTime = GetTime();
        stoped = false;
        callBack = false;
        if (transform.parent)
        {
            // Rotation is not restored here; the next curve evaluation rebuilds it from oriRot
            // when rotation curves are set.
            transform.parent.localPosition = oriPos;
            transform.parent.localScale = oriScale;
        }

        if (mesh_text != null)
        {
            mesh_text.ChangeAlpha(oriAlpha);
        }

        // Applies the curves at the new start time right away, so the first frame already shows
        // the starting pose.
        OnUpdate();
    }

    private static BetterList<HUDText> sHUDTextList = new BetterList<HUDText>();
    private static bool all_stop = true;
    private static bool hasRemoved = false;
    public static void UpdateHudText()
    {
        if (all_stop) return;
        // Stays true only if every OnUpdate call returns false, that is, if no instance is still
        // animating.
        bool bIsAllStop = true;
        hasRemoved = false;
        int i = 0;
        while (i < sHUDTextList.size)
        {
            var bRetStop = sHUDTextList[i].OnUpdate();
            if (bIsAllStop && bRetStop)
            {
                bIsAllStop = false;
            }
            // OnDisable can run during an OnUpdate, for example from the Lua callback, and shrinks
            // the list; the index restarts at 0 because later entries have shifted. Instances that
            // already stopped return false at once, so revisiting them only re-advances running
            // ones.
            if (hasRemoved)
            {
                hasRemoved = false;
                i = 0;
            }
            else
            {
                i++;
            }
        }

        if (bIsAllStop)
        {
            all_stop = true;
        }
        else
        {
            all_stop = false;
        }
    }

    void OnEnable()
    {
        if (!sHUDTextList.Contains(this))
        {
            sHUDTextList.Add(this);
        }
    }

    void OnDisable()
    {
        if (sHUDTextList.Contains(this))
        {
            sHUDTextList.Remove(this);
        }
        hasRemoved = true;
    }

    // Update is called once per frame
    private bool OnUpdate()
    {
        // Returns true while animating and false once stopped. With duration 3: at 2.9 s the
        // curves run; at 3.05 s elapsed time is past 3 but the last evaluation was not, so the
        // curves run once more near their end values; at 3.1 s both are past 3, the callback fires
        // and the run stops.
        if (stoped)
            return false;
        float time = GetTime();
        if ((time - startTime) > duration && (lastCurveTime - startTime) > duration)
        {
            if (!callBack && luaCallBack != null)
            {
                callBack = true;
                luaCallBack.Call();
            }
            stoped = true;
            return false;
        }

        lastCurveTime = time;
        DoCurve();

        return true;
    }

    private void DoCurve()
    {
        // Elapsed time since start, shared by every curve in this call.
        tm = lastCurveTime - startTime;
        if (null != xoffsetCurveList)
        {
            xo = xoffsetCurveList.Evaluate(tm);
        }
        if (null != yoffsetCurveList)
        {
            yo = yoffsetCurveList.Evaluate(tm);
        }
        if (null != zoffsetCurveList)
        {
            zo = zoffsetCurveList.Evaluate(tm);
        }
        // An axis without a curve keeps its last computed value, which is 0 until some curve has
        // set it; the offset is added to the captured start position, not accumulated.
        if (null != xoffsetCurveList || null != yoffsetCurveList || null != zoffsetCurveList)
        {
            offset.Set(xo, yo, zo);
            cacheTrans.localPosition = oriPos + offset;
        }

        if (null != xrotCurveList)
        {
            xr = xrotCurveList.Evaluate(tm);
        }
        if (null != yrotCurveList)
        {
            yr = yrotCurveList.Evaluate(tm);
        }
        if (null != zrotCurveList)
        {
            zr = zrotCurveList.Evaluate(tm);
        }
        // Curve values are added as Euler degrees to the start rotation.
        if (null != xrotCurveList || null != yrotCurveList || null != zrotCurveList)
        {
            rot.x = oriRot.x + xr;
            rot.y = oriRot.y + yr;
            rot.z = oriRot.z + zr;
            cacheTrans.localRotation = Quaternion.Euler(rot);
        }

        if (mesh_text != null && null != alphaCurveList)
        {
            a = alphaCurveList.Evaluate(tm);
            // Negative curve values are clamped to an alpha of 0.
            mesh_text.ChangeAlpha(Mathf.Max(0, a));
        }

        if (null != scaleCurveList)
        {
            s = scaleCurveList.Evaluate(tm);
            // Scale replaces the start scale instead of multiplying it: a value of 1.5 gives (1.5,
            // 1.5, 1.5) whatever oriScale was.
            cacheTrans.localScale = Vector3.one * s;
        }
    }

    public static HUDText begin(GameObject obj, float duration, AnimationCurve xOffsetCur, AnimationCurve yOffsetCur, AnimationCurve zOffsetCur, AnimationCurve scaleCur, AnimationCurve xRotationCur, AnimationCurve yRotationCur, AnimationCurve zRotationCur, AnimationCurve alphaCur, LuaFunction cal)
    {
        HUDText a = obj.GetComponent<HUDText>();
        if (a == null)
        {
            a = obj.AddComponent<HUDText>();
        }

        // Forced so the start pose comes from the parent's current transform, even on a reused
        // component.
        a.CacheAttr(true);
        a.callBack = false;
        a.stoped = false;
        a.luaCallBack = cal;
        a.duration = duration;

        a.xoffsetCurveList = xOffsetCur;
        a.yoffsetCurveList = yOffsetCur;
        a.zoffsetCurveList = zOffsetCur;
        a.xrotCurveList = xRotationCur;
        a.yrotCurveList = yRotationCur;
        a.zrotCurveList = zRotationCur;
        a.alphaCurveList = alphaCur;
        a.scaleCurveList = scaleCur;
        a.OnUpdate();
        // Clears the idle flag so UpdateHudText resumes running the list.
        all_stop = false;
        return a;
    }

    public static HUDText begin(GameObject obj, float duration, AnimationCurve xCur, AnimationCurve yCur, AnimationCurve scaleCur, AnimationCurve alphaCur, LuaFunction cal)
    {
        // Two-axis form: no z offset and no rotation curves.
        return begin(obj, duration, xCur, yCur, null, scaleCur, null, null, null, alphaCur, cal);
    }

    public void stop()
    {
        // Stops without calling the Lua callback, because OnUpdate returns before reaching it.
        stoped = true;
    }
}
