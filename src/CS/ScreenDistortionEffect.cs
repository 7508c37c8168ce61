// The program's own screen distortion (ripple from a point) on the main camera: the ripple radius grows each frame up to its maximum, then the end callback runs.
using UnityEngine;
using LuaInterface;

public class ScreenDistortionEffect : MonoBehaviour
{
    static int mRadiusId;
    static int mCenterXId;
    static int mCenterYId;
    static int mWaveSizeId;
    public Material mDistortionMaterial;
    /// <summary>
    /// Sent to the shader as _CenterX and _CenterY.
    /// </summary>
    Vector2 mCenter = Vector2.zero;
    float mCurRadius = 0.0f;
    /// <summary>
    /// The radius grows by this amount per frame, not per second, so the ripple's speed follows the
    /// frame rate.
    /// </summary>
    float mDeltaRadius = 0.01f;
    public float mMaxRadius = 1.34f;
    public float mWaveSize;
    // Seconds before ImageEffectManager.Update turns the effect on.
    public float m_DelayTime = 0.0f;
    public LuaFunction mEndCallBack = null;

    void Awake()
    {
        mRadiusId = Shader.PropertyToID("_Radius");
        mCenterXId = Shader.PropertyToID("_CenterX");
        mCenterYId = Shader.PropertyToID("_CenterY");
        mWaveSizeId = Shader.PropertyToID("_WaveSize");

        Shader distortionShader = ShaderManager.GetInstance().FindShader("T1/FX/ScreenDistortionEffect");
        if (distortionShader == null)
        {
            QLog.LogWarning("ScreenDistortionEffect T1/FX/ScreenDistortionEffect shader create failed");
            return;
        }
        mDistortionMaterial = new Material(distortionShader);
    }

    public void Init(Vector2 center, float deltaValue, float maxValue, float waveSize, float delayTime, LuaFunction endCallBack)
    {
        mCenter = center;
        mDeltaRadius = deltaValue;
        mMaxRadius = maxValue;
        mCurRadius = 0.0f;
        // Converts waveSize into 2π / waveSize. A waveSize of 0.1 gives about 62.83. Zero is
        // mapped to 0 to avoid dividing by zero.
        mWaveSize = waveSize != 0.0f ? (float)System.Math.PI * 2 / waveSize : 0.0f;
        m_DelayTime = delayTime;
        mEndCallBack = endCallBack;
        // Without a delay nothing would turn it on later.
        if (m_DelayTime <= 0.01f)
        {
            enabled = true;
        }
    }

    /// <summary>
    /// Centre and wave size reach the material only here, when the component becomes enabled. Each
    /// run starts from radius 0.
    /// </summary>
    void OnEnable()
    {
        mCurRadius = 0.0f;
        if (mDistortionMaterial != null)
        {
            mDistortionMaterial.SetFloat(mWaveSizeId, mWaveSize);
            mDistortionMaterial.SetFloat(mCenterXId, mCenter.x);
            mDistortionMaterial.SetFloat(mCenterYId, mCenter.y);
        }
    }

    void Update()
    {
        // With delta 0.02 and max 1.34, it takes roughly 67 frames of growth. The following Update
        // then ends the effect.
        if (mCurRadius >= mMaxRadius)
        {
            enabled = false;
            // Reset so the next enable starts from the centre again.
            mCurRadius = 0.0f;
            if (null != mEndCallBack)
            {
                LuaFunction callBack = mEndCallBack;
                // Cleared before Call so the callback can start a new distortion without that new
                // callback being lost. The local copy is disposed afterwards.
                mEndCallBack = null;
                callBack.Call();
                callBack.Dispose();
            }
            return;
        }

        mCurRadius += mDeltaRadius;
        if (mDistortionMaterial != null)
        {
            mDistortionMaterial.SetFloat(mRadiusId, mCurRadius);
        }
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (mDistortionMaterial == null)
        {
            Graphics.Blit(source, destination);
            return;
        }
        // The current frame is assigned as the material's main texture before the blit.
        mDistortionMaterial.mainTexture = source;
        Graphics.Blit(source, destination, mDistortionMaterial);
    }
}
