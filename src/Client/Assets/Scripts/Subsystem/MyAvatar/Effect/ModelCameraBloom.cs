/*
 * Adds bloom to a camera. While bloom is open, OnPreRender creates a child camera copied from the
 * host camera, which renders into an HDR temporary texture (mColorRT). OnRenderImage then
 * downsamples mColorRT through a chain of temporaries with the Bloom shader, upsamples back, and
 * composites the result over the host's source image. ChangeBloomInfo writes settings into
 * material uniforms and flags the child camera to be copied again on the next OnPreRender. Texture
 * size and iteration count are recomputed each frame from the screen size; with bloom closed,
 * frames are copied through unchanged.
 */
using System;
using UnityEngine;

/// <summary>
/// 支持所有屏幕显示
/// </summary>
public class ModelCameraBloom : MonoBehaviour
{
    #region 变量
    public float mBloomIntensity = 1.2f;
    /// <summary>
    /// Upper bound for mRealIterations; it matches the 16 slots of mBloomTextures.
    /// </summary>
    private int mBloomIterations = 16;
    public float mBloomThreshold = 1f;
    private float mBloomClamp = 65472f;
    public float mBloomDiffusion = 7f;

    /// <summary>
    /// Starting values only; replaced by screen-derived sizes once a screen size is known.
    /// </summary>
    private int mTW = 512;
    private int mTH = 512;
    private int mRealIterations = 1;

    /// <summary>
    /// Holds the downsample chain during one DoBloomRender; each slot is set back to null as the
    /// chain is consumed.
    /// </summary>
    private RenderTexture[] mBloomTextures = new RenderTexture[16];

    /// <summary>
    /// 是否开启泛光
    /// </summary>
    public bool mBloomIsOpen;
    /// <summary>
    /// 用于绘制最终结果
    /// </summary>
    public bool mBloomDebug;

    /// <summary>
    /// 用于曲线屏蔽阈值之下的凸起值，数值为0-1之间，为0时为常量
    /// </summary>
    public float mBloomSoftThreshold;
    /// <summary>
    /// 将泛光光晕形状变形为扁平拉伸的椭圆形;
    /// 可取[-1, 1]之间的负值或正值
    /// 负值：y轴向拉伸
    /// 正值: x轴向拉伸
    /// </summary>
    public float mBloomAnamorphicRatio;
    /// <summary>
    /// 泛光笔刷颜色 White：不添加
    /// </summary>
    public Color mBloomAddColor;
    /// <summary>
    /// 泛光优化模式，默认使用high模式
    /// </summary>
    private bool mBloomFastMode;
    #endregion

    #region 光效对象
    private Shader mBloomShader;
    private Material mBloomMaterial;
    /// <summary>
    /// Zero until the first OnPreRender, which is why _ChangeBloomInfo skips the size math while it
    /// is zero.
    /// </summary>
    private int mLastScreenWidth;
    private int mLastScreenHeight;
    private RenderTexture mColorRT;
    #endregion

    #region Camera相关变量
    private Camera mCamera;
    private GameObject mBloomGameObject;
    private Camera mBloomCamera;
    /// <summary>
    /// Set by ChangeBloomInfo and consumed in OnPreRender, which copies the host camera again and
    /// drops mColorRT so it is reallocated.
    /// </summary>
    private bool mNeedResetBloomCamera;
    #endregion

    #region UnityFunctionCustom
    /// <summary>
    /// Turning enabled off here is what OnEnable checks right after calling this.
    /// </summary>
    void CheckSupport()
    {
        if (!SystemInfo.supportsImageEffects)
        {
            QLog.Log("SystemInfo.supportsImageEffects not Support");
            enabled = false;
            return;
        }

        if (!SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Depth))
        {
            QLog.Log("Depth textures aren't supported on this device");
            enabled = false;
            return;
        }
    }

    void OnEnable()
    {
        // The shader is looked up before the support check, so it is set even when the component
        // disables itself.
        mBloomShader = ShaderManager.GetInstance().FindShader("Hidden/Bloom", true);
        CheckSupport();
        if (enabled)
        {
            if (mCamera == null)
            {
                mCamera = GetComponent<Camera>();
            }
        }
    }
    /// <summary>
    /// 摧毁时回收功能
    /// </summary>
    void OnDisable()
    {
        // Frees the material and mColorRT and detaches the child camera's target; the child camera
        // object is kept for reuse.
        if (mBloomMaterial)
        {
            UnityEngine.Object.DestroyImmediate(mBloomMaterial);
            mBloomMaterial = null;
        }

        if (mBloomCamera != null)
        {
            mBloomCamera.targetTexture = null;
        }

        if (mColorRT != null)
        {
            mColorRT.hideFlags = HideFlags.None;
            mColorRT.Release();
            mColorRT = null;
        }

        mBloomShader = null;
    }

    void OnDestroy()
    {
        OnDisable();
    }

    /// <summary>
    /// 开关泛光效果
    /// </summary>
    public void OpenBloom(bool isOpen)
    {
        mBloomIsOpen = isOpen;
    }

    /// <summary>
    /// Toggles only the child camera, so it has no effect until OnPreRender has created it.
    /// </summary>
    public void SetEnable(bool isEnable)
    {
        if (mBloomCamera != null)
        {
            mBloomCamera.enabled = isEnable;
        }
    }

    public void ChangeBloomInfo(float intensity
        , float threshold
        , float softThreshold
        , float anamorphicRatio
        , float diffusion
        , Color bloomAddColor
        , bool isFastMode)
    {
        mBloomIntensity = intensity;
        mBloomThreshold = threshold;
        mBloomSoftThreshold = softThreshold;
        // Ratio is clamped to [-1, 1] and diffusion capped at 10 before use.
        mBloomAnamorphicRatio = Mathf.Clamp(anamorphicRatio, -1f, 1f);
        mBloomDiffusion = Mathf.Min(diffusion, 10);
        mBloomAddColor = bloomAddColor;
        mBloomFastMode = isFastMode;

        mNeedResetBloomCamera = true;
        // Takes effect at once only while bloom is open; otherwise the new values are applied the
        // next time bloom runs.
        _ChangeBloomInfo();
    }

    private void _ChangeBloomInfo()
    {
        if (!mBloomIsOpen)
        {
            return;
        }

        // A negative ratio feeds the X scalar and a positive one the Y scalar. For example, -0.5
        // gives a width divisor of 1.5 and a height divisor of 2.
        float mAreaScalarX = mBloomAnamorphicRatio < 0 ? -mBloomAnamorphicRatio : 0;
        float mAreaScalarY = mBloomAnamorphicRatio > 0 ? mBloomAnamorphicRatio : 0;

        if (mBloomMaterial == null)
        {
            if (mBloomShader == null)
            {
                return;
            }
            mBloomMaterial = new Material(mBloomShader);
        }

        if (mLastScreenWidth != 0)
        {
            // Trace at 1920x1080 with ratio 0: mTW = 960 and mTH = 540. logv = log2(960) + 7 - 10
            // ≈ 6.907, so __logv = 6, _SampleScale ≈ 1.407 and mRealIterations = 6.
            mTW = Mathf.FloorToInt(mLastScreenWidth / (2f - mAreaScalarX));
            mTH = Mathf.FloorToInt(mLastScreenHeight / (2f - mAreaScalarY));

            float logv = (Mathf.Log((float)Mathf.Max(mTW, mTH), 2f) + mBloomDiffusion) - 10f;
            int __logv = Mathf.FloorToInt(logv);
            float rScale = 0.5f + logv - __logv;
            mBloomMaterial.SetFloat("_SampleScale", rScale);
            mRealIterations = Mathf.Clamp(__logv, 1, mBloomIterations);
        }

        // 0.6931472 is ln 2, so this is 2^(intensity/10) - 1; the default 1.2 gives about 0.087.
        mBloomMaterial.SetFloat("_Intensity", Mathf.Exp(mBloomIntensity / 10f * 0.6931472f) - 1f);

        float num = Mathf.GammaToLinearSpace(mBloomThreshold);
        // The 1E-05 keeps num2 above zero for the 0.25 / num2 term. With threshold 1 and soft 0,
        // the vector is (1, 0.99999, 0.00002, 25000).
        float num2 = num * mBloomSoftThreshold + 1E-05f;
        Vector4 value = new Vector4(num, num - num2, num2 * 2f, 0.25f / num2);
        mBloomMaterial.SetVector("_BloomEffectFilter", value);
        mBloomMaterial.SetVector("_Color", mBloomAddColor);
        mBloomMaterial.SetFloat("_BloomEffectClamp", Mathf.GammaToLinearSpace(mBloomClamp));
    }

    void OnPreRender()
    {
        // Only records the size; the size-dependent values are recomputed below on every frame
        // anyway.
        if (Screen.width != mLastScreenWidth || Screen.height != mLastScreenHeight)
        {
            QLog.Log("Screen.width: {0} Screen.height: {1} ", Screen.width, Screen.height);
            mLastScreenWidth = Screen.width;
            mLastScreenHeight = Screen.height;
        }

        if (mBloomIsOpen)
        {
            if (mBloomMaterial == null && mBloomShader != null)
            {
                mBloomMaterial = new Material(mBloomShader);
            }

            if (mBloomMaterial != null)
            {
                float mAreaScalarX = mBloomAnamorphicRatio < 0 ? -mBloomAnamorphicRatio : 0;
                float mAreaScalarY = mBloomAnamorphicRatio > 0 ? mBloomAnamorphicRatio : 0;
                mTW = Mathf.FloorToInt(mLastScreenWidth / (2f - mAreaScalarX));
                mTH = Mathf.FloorToInt(mLastScreenHeight / (2f - mAreaScalarY));

                float logv = (Mathf.Log((float)Mathf.Max(mTW, mTH), 2f) + mBloomDiffusion) - 10f;
                int __logv = Mathf.FloorToInt(logv);
                float rScale = 0.5f + logv - __logv;
                mBloomMaterial.SetFloat("_SampleScale", rScale);
                mRealIterations = Mathf.Clamp(__logv, 1, mBloomIterations);
            }

            // On the first frame mBloomGameObject is null, so no copy happens here and the
            // creation block below does the setup.
            if (mNeedResetBloomCamera)
            {
                if (mBloomGameObject)
                {
                    // CopyFrom restores the host's depth, so the -0.01 below does not build up
                    // over repeated resets; the lower depth makes this camera render just before
                    // the host.
                    mBloomCamera.CopyFrom(mCamera);
                    mBloomCamera.clearFlags = CameraClearFlags.SolidColor;
                    mBloomCamera.backgroundColor = Color.clear;
                    mBloomCamera.depth -= 0.01f;
                    mBloomCamera.rect = new Rect(0, 0, 1, 1);
                    mBloomCamera.aspect = mCamera.aspect;
                }

                if (mColorRT)
                {
                    // The old texture is returned here and reallocated by the mColorRT == null
                    // block later in this frame, using the new camera aspect.
                    DiscardRT(mColorRT);
                    mColorRT = null;
                }
                mNeedResetBloomCamera = false;
            }

            if (mBloomGameObject == null)
            {
                mBloomGameObject = new GameObject();
                mBloomGameObject.name = "bloomCamera";
                mBloomGameObject.transform.SetParent(transform, false);
                mBloomCamera = mBloomGameObject.AddComponent<Camera>();
                mBloomCamera.CopyFrom(mCamera);
                mBloomCamera.clearFlags = CameraClearFlags.SolidColor;
                mBloomCamera.backgroundColor = Color.clear;
                mBloomCamera.depth -= 0.01f;
                mBloomCamera.rect = new Rect(0, 0, 1, 1);
                mBloomCamera.aspect = mCamera.aspect;
                mBloomCamera.allowHDR = true;
            }

            if (mColorRT == null)
            {
                // Width comes from height times the child camera's aspect, e.g. 1080 × 16/9 =
                // 1920, with a 16-bit depth buffer.
                mColorRT = RenderTexture.GetTemporary((int)(Screen.height * mBloomCamera.aspect), Screen.height
                    , 16, PostRenderEffect.defaultHDRRenderTextureFormat);
                mColorRT.isPowerOfTwo = false;
                mBloomCamera.targetTexture = mColorRT;
            }
        }
    }

    /// <summary>
    /// 自定义渲染屏幕效果
    /// OnRenderImage执行时机在场景所有渲染完成之后
    /// </summary>
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (source != null)
        {
            if (source.width <= 0 || source.height <= 0)
            {
                QLog.LogWarning("ModelCameraBloom OnRenderImage source width or height <= 0");
                return;
            }
        }

        if (destination != null)
        {
            if (destination.width <= 0 || destination.height <= 0)
            {
                QLog.LogWarning("ModelCameraBloom OnRenderImage destination width or height <= 0");
                return;
            }
        }

        DoBloomRender(source, destination);
    }

    /// <summary>
    /// 执行渲染
    /// </summary>
    private void DoBloomRender(RenderTexture source, RenderTexture destination)
    {
        if (!mBloomIsOpen)
        {
            Graphics.Blit(source, destination);
            return;
        }

        if (mBloomMaterial == null && mBloomShader != null)
        {
            mBloomMaterial = new Material(mBloomShader);
        }

        // mColorRT exists only after an OnPreRender with bloom open; until then nothing is drawn
        // to destination here.
        if (mBloomMaterial != null && mColorRT != null)
        {
            RenderTexture last = null;
            // Fast mode selects the odd shader passes (1, 3, 5) and normal mode the even ones (0,
            // 2, 4).
            int pass = mBloomFastMode ? 1 : 0;
            RenderTextureFormat fmt = mColorRT.format;
            int tw = mTW;
            int th = mTH;

            // Prefilters the child camera's image at mTW x mTH, keeping mColorRT's HDR format.
            RenderTexture rt = mBloomTextures[0] = RenderTexture.GetTemporary(tw, th, 0, fmt);
            Graphics.Blit(mColorRT, rt, mBloomMaterial, pass);
            last = rt;

            for (int i = 1; i < mRealIterations; i++)
            {
                rt = mBloomTextures[i] = RenderTexture.GetTemporary(tw, th, 0);
                rt.DiscardContents();
                // Step 1 is a plain copy at full chain size because tw and th are halved only
                // after it. With 6 iterations at 960x540 the chain is 960x540, 960x540, 480x270,
                // 240x135, 120x67, 60x33.
                if (i == 1)
                {
                    Graphics.Blit(last, rt);
                }
                else
                {
                    Graphics.Blit(last, rt, mBloomMaterial, 2 + pass);
                }

                last = rt;

                tw = Mathf.Max(tw / 2, 1);
                th = Mathf.Max(th / 2, 1);
            }

            // The smallest texture is held in last, so its slot is cleared before the upsample
            // walk.
            mBloomTextures[mRealIterations - 1] = null;

            // Walks back up the chain, blending each level with _BloomTex and releasing the
            // previous level. Level 0 receives a plain copy of level 1. With mRealIterations = 1
            // neither loop runs and the prefiltered texture goes straight to the composite.
            for (int i = mRealIterations - 2; i >= 0; i--)
            {
                rt = mBloomTextures[i];
                mBloomTextures[i] = null;
                mBloomMaterial.SetTexture("_BloomTex", rt);
                if (i > 0)
                {
                    Graphics.Blit(last, rt, mBloomMaterial, 4 + pass);
                }
                else
                {
                    Graphics.Blit(last, rt);
                }

                RenderTexture.ReleaseTemporary(last);

                last = rt;
                rt = null;
            }

            mBloomMaterial.SetTexture("_SourceTex", source);

            if (destination)
            {
                destination.DiscardContents();
            }

            // Debug mode outputs the bloom texture alone, skipping the pass-6 composite with
            // _SourceTex.
            if (mBloomDebug)
            {
                Graphics.Blit(last, destination);
            }
            else
            {
                Graphics.Blit(last, destination, mBloomMaterial, 6);
            }

            if (last != null)
            {
                last.DiscardContents();
                RenderTexture.ReleaseTemporary(last);
                last = null;
            }
        }
    }

    /// <summary>
    /// Returns a pooled temporary; used for mColorRT, which came from GetTemporary.
    /// </summary>
    private void DiscardRT(RenderTexture rt)
    {
        if (rt != null)
        {
            rt.DiscardContents();
            RenderTexture.ReleaseTemporary(rt);
        }
    }
    #endregion
}
