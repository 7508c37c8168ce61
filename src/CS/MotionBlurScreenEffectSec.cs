// The program's own radial motion blur that eases in over sChangeTime and out over eChangeTime within its lastTime seconds, then the callback runs.
using UnityEngine;
using LuaInterface;

public class MotionBlurScreenEffectSec : MonoBehaviour
{
    static int mSampleDistId;
    static int mSampleStrengthId;
    public Material mMaterial;
    public int mDownSampleCount = 2;
    public float mSampleDist = 0.17f;
    public float mSampleStrength = 2.09f;
    // Seconds the blur lasts once on (0 or less: until turned off).
    public float mLastTime = 0.0f;
    /// <summary>
    /// Seconds over which strength rises from 0 to full. The next field holds the seconds over
    /// which it falls back to 0 before mLastTime.
    /// </summary>
    public float mStartChangeTime = 0.0f;
    public float mEndChangeTime = 0.0f;
    // Seconds before ImageEffectManager.Update turns the effect on.
    public float mDelayTime = 0.0f;
    public LuaFunction mCallBack = null;
    float mElapsed = 0.0f;

    void Awake()
    {
        mSampleDistId = Shader.PropertyToID("_SampleDist");
        mSampleStrengthId = Shader.PropertyToID("_SampleStrength");
        Shader blurShader = ShaderManager.GetInstance().FindShader("T1/ScreenEffect/MotionBlurScreenEffect");
        if (blurShader == null)
        {
            QLog.LogWarning("MotionBlurScreenEffectSec T1/ScreenEffect/MotionBlurScreenEffect shader create failed");
            return;
        }
        // Same shader as MotionBlurScreenEffect, so only the strength curve differs.
        mMaterial = new Material(blurShader);
    }

    public void init(int downSampleCount, float SampleDist, float SampleStrength, float sChangeTime, float eChangeTime, float lastTime, float delayTime, LuaFunction callBack)
    {
        mStartChangeTime = sChangeTime;
        mEndChangeTime = eChangeTime;
        mDownSampleCount = downSampleCount;
        mSampleDist = SampleDist;
        mSampleStrength = SampleStrength;
        mLastTime = lastTime;
        mDelayTime = delayTime;
        // A different callback replaces and disposes the old one, and the same one passed again is
        // kept.
        if (mCallBack != null && mCallBack != callBack)
        {
            mCallBack.Dispose();
        }
        mCallBack = callBack;
        mElapsed = 0.0f;
        // Without a delay nothing would turn it on later.
        if (mDelayTime <= 0.0001f)
        {
            enabled = true;
        }
        // With a start ramp, StrengthAt(0) is 0, so the blur begins invisible.
        ApplyValues(StrengthAt(0.0f));
    }

    void OnEnable()
    {
        mElapsed = 0.0f;
        // Re-enabling restarts both the timer and the ramp.
        ApplyValues(StrengthAt(0.0f));
    }

    // Full strength between the ramp-in and the ramp-out.
    float StrengthAt(float elapsed)
    {
        // For example, with strength 2, mLastTime 1.0, ramp in 0.2 and ramp out 0.3: at 0.1 s k =
        // 0.5, giving 1.0. At 0.5 s k = 1, giving 2.0. At 0.85 s k = 0.15 / 0.3 = 0.5, giving 1.0.
        float k = 1.0f;
        if (mStartChangeTime > 0.0f)
        {
            k = Mathf.Min(k, elapsed / mStartChangeTime);
        }
        // The ramp out needs a known end, so it applies only when mLastTime is positive.
        if (mEndChangeTime > 0.0f && mLastTime > 0.0f)
        {
            k = Mathf.Min(k, (mLastTime - elapsed) / mEndChangeTime);
        }
        // Clamp01 keeps strength at 0 once elapsed passes mLastTime, where the ramp-out term goes
        // negative.
        return mSampleStrength * Mathf.Clamp01(k);
    }

    void ApplyValues(float strength)
    {
        if (mMaterial == null)
        {
            return;
        }
        mMaterial.SetFloat(mSampleDistId, mSampleDist);
        mMaterial.SetFloat(mSampleStrengthId, strength);
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        // Strength follows the ramp curve every frame.
        ApplyValues(StrengthAt(mElapsed));
        if (mLastTime > 0.0f && mElapsed >= mLastTime)
        {
            enabled = false;
            if (mCallBack != null)
            {
                LuaFunction callBack = mCallBack;
                // Cleared before Call for the same reason as in MotionBlurScreenEffect, so init
                // from inside the callback cannot dispose the running function.
                mCallBack = null;
                callBack.Call();
                callBack.Dispose();
            }
        }
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (mMaterial == null)
        {
            Graphics.Blit(source, destination);
            return;
        }
        Graphics.Blit(source, destination, mMaterial);
    }
}
