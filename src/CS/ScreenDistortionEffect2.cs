// The program's own screen distortion with a start radius and a down-sampled pass: the ripple grows from curValue to maxValue, then the end callback runs.
using UnityEngine;
using LuaInterface;

public class ScreenDistortionEffect2 : MonoBehaviour
{
    static int mRadiusId;
    static int mCenterXId;
    static int mCenterYId;
    static int mWaveSizeId;
    public Material mDistortionMaterial;
    Vector2 mCenter = Vector2.zero;
    /// <summary>
    /// The start radius, restored on every enable and at the end of each run.
    /// </summary>
    float mOrgRadius = 0.1f;
    float mCurRadius = 0.1f;
    float mDeltaRadius = 0.01f;
    public float mMaxRadius = 1.34f;
    public float mWaveSize;
    /// <summary>
    /// A float divisor for the render size. Values below 1 are treated as 1.
    /// </summary>
    public float mDownSampleCount = 2.0f;
    // Seconds before ImageEffectManager.Update turns the effect on.
    public float mDelayTime = 0.0f;
    public LuaFunction mEndCallBack = null;

    void Awake()
    {
        mRadiusId = Shader.PropertyToID("_Radius");
        mCenterXId = Shader.PropertyToID("_CenterX");
        mCenterYId = Shader.PropertyToID("_CenterY");
        mWaveSizeId = Shader.PropertyToID("_WaveSize");

        Shader distortionShader = ShaderManager.GetInstance().FindShader("T1/FX/ScreenDistortionEffect2");
        if (distortionShader == null)
        {
            QLog.LogWarning("ScreenDistortionEffect2 T1/FX/ScreenDistortionEffect2 shader create failed");
            return;
        }
        mDistortionMaterial = new Material(distortionShader);
    }

    public void Init(Vector2 center, float curValue, float deltaValue, float maxValue, float waveSize, float delayTime, float sampleCnt, LuaFunction endCallBack)
    {
        mCenter = center;
        mOrgRadius = curValue;
        mCurRadius = curValue;
        mDeltaRadius = deltaValue;
        mMaxRadius = maxValue;
        mWaveSize = waveSize != 0.0f ? (float)System.Math.PI * 2 / waveSize : 0.0f;
        mDelayTime = delayTime;
        mDownSampleCount = sampleCnt;
        mEndCallBack = endCallBack;
        // Waits while ImageEffectManager.Update counts the delay down, runs at once without one.
        enabled = mDelayTime <= 0.0001f;
        // Pushes centre and wave size now, so they take effect even if the component is already
        // enabled and OnEnable does not run.
        ApplyStatic();
    }

    void OnEnable()
    {
        // Each run restarts from the start radius given to Init.
        mCurRadius = mOrgRadius;
        ApplyStatic();
    }

    void ApplyStatic()
    {
        if (mDistortionMaterial == null)
        {
            return;
        }
        mDistortionMaterial.SetFloat(mWaveSizeId, mWaveSize);
        mDistortionMaterial.SetFloat(mCenterXId, mCenter.x);
        mDistortionMaterial.SetFloat(mCenterYId, mCenter.y);
    }

    void Update()
    {
        // The run ends on the first frame whose radius has reached the maximum. A start radius
        // already at or past it ends at once.
        if (mCurRadius >= mMaxRadius)
        {
            enabled = false;
            // Reset to the start radius, not 0, so a later enable repeats the same ripple.
            mCurRadius = mOrgRadius;
            if (null != mEndCallBack)
            {
                LuaFunction callBack = mEndCallBack;
                // Cleared before Call, so a new Init from inside the callback keeps its own
                // callback. The local copy is disposed afterwards.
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
        // For example, 1920x1080 with a count of 2 gives 960x540. Max(1, …) keeps each side at
        // least one pixel.
        int w = Mathf.Max(1, (int)(source.width / Mathf.Max(1.0f, mDownSampleCount)));
        int h = Mathf.Max(1, (int)(source.height / Mathf.Max(1.0f, mDownSampleCount)));
        // A depth-less temporary texture from Unity's pool. It must be returned with
        // ReleaseTemporary once both blits are done.
        RenderTexture small = RenderTexture.GetTemporary(w, h, 0);
        Graphics.Blit(source, small);
        mDistortionMaterial.mainTexture = small;
        // The first blit shrinks the frame, and this one distorts it while scaling it back up to
        // the destination.
        Graphics.Blit(small, destination, mDistortionMaterial);
        RenderTexture.ReleaseTemporary(small);
    }
}
