/*
 * Screen motion-blur burst that fades out on its own. Init sets the downsample size, the strength,
 * the starting sample distance and a Lua callback. DoUpdate, called per frame, holds the effect
 * for lastTime seconds, then lowers the sample distance step by step and returns false once it has
 * faded. DoPostRender blurs a downsampled copy with pass 0 and composites it over the source with
 * pass 1.
 */
using System;
using LuaInterface;
using UnityEngine;

public sealed class PostMotionBlurEffect
{
    private static int mSampleDistID;
    private static int mSampleStrengthID;
    private static int mBlurTexID;

    [DoNotToLua]
    [Range(1f, 5f)]
    public float mSampleStrength = 2.94f;
    [DoNotToLua]
    [Range(0f, 1f)]
    public float mSampleDist = 0.26f;

    private int mDownSampleCount = 4;

    private float mLastTime = 0.2f;
    private float mBeginSampleDist = -1f;
    [DoNotToLua]
    public float mDelayTime;
    private float mPassTime;
    private LuaFunction mEndCallBack;
    private bool mBeginDistude = false;
    /// <summary>
    /// Static, so the size set by the latest Init is shared by every instance.
    /// </summary>
    private static int mWidth;
    private static int mHeight;

    private Shader shader;
    private Material material;
    [DoNotToLua]
    public void Init(int count, float dist, float strength, float lastTime, float delayTime, LuaFunction callBack)
    {
        mDownSampleCount = count;
        mSampleDist = dist;
        mBeginSampleDist = dist;
        mSampleStrength = strength;

        mLastTime = lastTime;
        mPassTime = 0;
        mDelayTime = delayTime;
        mEndCallBack = callBack;

        InitShader();
        // A near-zero strength is not sent to the material, which keeps whatever value it already
        // had.
        if (mSampleStrength > 0.00001f)
        {
            material.SetFloat(mSampleStrengthID, mSampleStrength);
        }
        // Integer division: 1920×1080 with a count of 4 gives 480×270.
        mWidth = Screen.width / mDownSampleCount;
        mHeight = Screen.height / mDownSampleCount;
    }

    [DoNotToLua]
    public bool DoUpdate()
    {
        if (mPassTime > mLastTime && !mBeginDistude)
        {
            mBeginDistude = true;
        }
        if (mBeginDistude)
        {
            // Steps by a fixed 0.02 per call, not by elapsed time: from 0.26 it takes 13 calls to
            // fall below 0.009, and the last of them returns false.
            mSampleDist -= 0.02f;
            if (mSampleDist < 0.009f)
            {
                mPassTime = 0;
                // Resets the distance and timer to their starting state.
                mSampleDist = mBeginSampleDist;
                mBeginDistude = false;
                if(mEndCallBack!=null)
                {
                    // The callback runs once, then is disposed and cleared, so a later fade cannot
                    // call it again.
                    mEndCallBack.Call();
                    mEndCallBack.Dispose();
                    mEndCallBack = null;
                }
                return false;
            }
            return true;
        }
        mPassTime += Time.deltaTime;
        return true;
    }

    private void InitShader()
    {
        // The shader lookup and material creation happen once per instance; the property IDs are
        // static and shared.
        if (shader == null)
        {
            mSampleDistID = Shader.PropertyToID("_SampleDist");
            mSampleStrengthID = Shader.PropertyToID("_SampleStrength");
            mBlurTexID = Shader.PropertyToID("_BlurTex");
            shader = ShaderManager.GetInstance().FindShader("T1/ScreenEffect/MotionBlurScreen_Effect_Shader", true);
            material = new Material(shader);
            material.hideFlags = HideFlags.HideAndDontSave;
        }
    }

    public void SetArg(float sampleDist, float sampleStrength)
    {
        mSampleDist = sampleDist;
        mSampleStrength = sampleStrength;
        // Before Init there is no material, but the stored distance still reaches it in
        // DoPostRender.
        if (material != null)
        {
            material.SetFloat(mSampleDistID, mSampleDist);
            material.SetFloat(mSampleStrengthID, mSampleStrength);
        }
    }

    [DoNotToLua]
    public void DoPostRender(RenderTexture source, RenderTexture destination)
    {
        // An exact zero distance skips the shader and copies the frame unchanged.
        if (mSampleDist != 0f)
        {
            material.SetFloat(mSampleDistID, mSampleDist);
            RenderTexture tempTexture = RenderTexture.GetTemporary(mWidth, mHeight, 0, RenderTextureFormat.Default);
            tempTexture.filterMode = FilterMode.Bilinear;
            Graphics.Blit(source, tempTexture);

            RenderTexture blurTexture = RenderTexture.GetTemporary(mWidth, mHeight, 0, RenderTextureFormat.Default);
            blurTexture.filterMode = FilterMode.Bilinear;
            Graphics.Blit(tempTexture, blurTexture, material, 0);

            // Pass 1 reads the full-resolution source and the blurred texture together.
            material.SetTexture(ShaderManager.MainTexId, source);
            material.SetTexture(mBlurTexID, blurTexture);
            Graphics.Blit(source, destination, material, 1);
            RenderTexture.ReleaseTemporary(tempTexture);
            RenderTexture.ReleaseTemporary(blurTexture);
        }
        else
        {
            Graphics.Blit(source, destination);
        }
    }
}
