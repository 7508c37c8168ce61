/*
 * Fades a model's material alpha from a start value to an end value over a set time, then runs an
 * optional Lua callback once and switches itself off. SetArg stores the model, range, duration and
 * callback and turns the component on when no fade is running. Update then adds the frame time and
 * pushes the interpolated alpha through the model's ChangeMaterialAlpha2. Disabling or destroying
 * the component runs Clear, which drops the model and disposes any pending callback, so each new
 * fade needs a fresh SetArg call.
 */
using UnityEngine;

using LuaInterface;

public class FadeOutObject : MonoBehaviour
{
    public float mBeginAlpha = 0f; // 渐变开始的Alpha值
    public float mEndAlpha = 1f; // 渐变结束的Alpha值
    public float mDuration = 2f; // 渐变持续时间
    private LuaFunction mCallBack;
    Material[] mRawMaterials;
    Material[] mMaterials;
    private Color mOriginalColor;
    private float mCurAlpha; // 物体当前的Alpha值
    float mCurDuration; // 渐变走过的时间
    private bool mOpened = false;
    private ModelObject mModel;

    private void Init()
    {
        this.enabled = true;
    }

    /// <summary>
    /// The old callback is disposed first so a restarted fade does not keep the previous Lua
    /// reference. Elapsed time restarts at zero, so a call made mid-fade starts over from
    /// beginAlpha, not from the current alpha.
    /// </summary>
    public void SetArg( ModelObject model, float beginAlpha, float endAlpha, float duration, LuaFunction callBack )
    {
        if ( this.mCallBack != null )
        {
            this.mCallBack.Dispose();
        }
        this.mModel = model;
        this.mBeginAlpha = beginAlpha;
        this.mEndAlpha = endAlpha;
        this.mDuration = duration;
        this.mCurAlpha = this.mBeginAlpha;
        this.mCurDuration = 0;
        if (!mOpened)
        {
            this.Init();
        }
        mOpened = true;
        if ( this.enabled )
        {
            this.mCallBack = callBack;
        }
    }


    public void Update()
    {
        if ( this.mModel != null )
        {
            this.mCurDuration += Time.deltaTime;
            // Example: with duration 2 and 0.5 s elapsed, the blend is Lerp(begin, end, 0.25),
            // which is alpha 0.25 for 0 to 1. A duration of zero or less goes straight to the else
            // branch, so nothing is divided by zero.
            if ( this.mCurDuration < this.mDuration )
            {
                this.mCurAlpha = Mathf.Lerp(this.mBeginAlpha, this.mEndAlpha, this.mCurDuration / this.mDuration);
                this.mModel.ChangeMaterialAlpha2(this.mCurAlpha);
            }
            else
            {
                this.mCurAlpha = this.mEndAlpha;
                this.mModel.ChangeMaterialAlpha2(this.mCurAlpha);
                if ( this.mCallBack != null )
                {
                    this.mCallBack.Call();
                    // The Lua call can re-enter this component. Disabling it there runs OnDisable
                    // and Clear, which already dispose and null the callback, hence the second
                    // check.
                    if ( this.mCallBack != null )
                    {
                        this.mCallBack.Dispose();
                        this.mCallBack = null;
                    }
                }
                // Turning the component off here fires OnDisable, so Clear also drops mModel once
                // the fade completes.
                this.enabled = false;
                mOpened = false;
            }
        }
        else
        {
            // With no model the component stops without calling the callback; Clear then disposes
            // it.
            this.enabled = false;
            mOpened = false;
        }
    }

    private void ResetBackMaterial()
    {
        if (mRawMaterials != null)
        {
            if (mModel != null)
            {
                SkinnedMeshRenderer renderer = mModel.GetInstance().Renderer;
                if (renderer != null)
                {
                    bool flag = false;
                    for (int index = 0; index < mRawMaterials.Length; index++)
                    {
                        if (mRawMaterials[index] == null)
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        renderer.sharedMaterials = mRawMaterials;
                        renderer.materials = mRawMaterials;
                    }
                    else
                    {
                        mModel.SetNormalEffect();
                    }
                }
            }
            mRawMaterials = null;
        }
    }

    public void OnDisable()
    {
        Clear();
    }

    public void OnDestroy()
    {
        Clear();
    }

    void Clear()
    {
        mOpened = false;
        if (mMaterials != null)
        {
            for (int i = 0; i < mMaterials.Length; i++)
            {
                Destroy(mMaterials[i]);
            }
        }
        mMaterials = null;
        mModel = null;
        if (mCallBack != null)
        {
            mCallBack.Dispose();
            mCallBack = null;
        }
    }
}
