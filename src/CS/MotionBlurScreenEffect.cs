// The program's own radial motion blur on a camera: blurs with the given sample distance and strength for lastTime seconds, then the callback runs.
using UnityEngine;
using LuaInterface;

public class MotionBlurScreenEffect : MonoBehaviour
{
    /// <summary>
    /// These ids are static but reassigned in every Awake. Shader.PropertyToID returns the same
    /// value each time.
    /// </summary>
    static int mSampleDistId;
    static int mSampleStrengthId;
    /// <summary>
    /// Stays null when the shader is not found. Rendering then passes the image through unchanged.
    /// </summary>
    public Material mMaterial;
    public int mDownSampleCount = 2;
    public float mSampleDist = 0.17f;
    public float mSampleStrength = 2.09f;
    // Seconds the blur lasts once on (0 or less: until turned off).
    public float mLastTime = 0.0f;
    // Seconds before ImageEffectManager.Update turns the effect on.
    public float mDelayTime = 0.0f;
    /// <summary>
    /// This component owns the callback. It is disposed when replaced by a different one, or after
    /// it has run once.
    /// </summary>
    public LuaFunction mCallBack = null;
    float mElapsed = 0.0f;

    void Awake()
    {
        mSampleDistId = Shader.PropertyToID("_SampleDist");
        mSampleStrengthId = Shader.PropertyToID("_SampleStrength");
        Shader blurShader = ShaderManager.GetInstance().FindShader("T1/ScreenEffect/MotionBlurScreenEffect");
        if (blurShader == null)
        {
            QLog.LogWarning("MotionBlurScreenEffect T1/ScreenEffect/MotionBlurScreenEffect shader create failed");
            return;
        }
        mMaterial = new Material(blurShader);
    }

    public void init(int downSampleCount, float SampleDist, float SampleStrength, float lastTime, float delayTime, LuaFunction callBack)
    {
        mDownSampleCount = downSampleCount;
        mSampleDist = SampleDist;
        mSampleStrength = SampleStrength;
        mLastTime = lastTime;
        mDelayTime = delayTime;
        // Passing the same callback again keeps it alive. A different one replaces the old, which
        // is disposed first.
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
        ApplyValues(mSampleStrength);
    }

    /// <summary>
    /// Re-enabling restarts the timer from zero.
    /// </summary>
    void OnEnable()
    {
        mElapsed = 0.0f;
        ApplyValues(mSampleStrength);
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
        // For example, with mLastTime 0.5 at 60 frames per second, the blur ends after about 30
        // frames.
        mElapsed += Time.deltaTime;
        ApplyValues(mSampleStrength);
        if (mLastTime > 0.0f && mElapsed >= mLastTime)
        {
            // The effect is disabled before the callback runs.
            enabled = false;
            if (mCallBack != null)
            {
                LuaFunction callBack = mCallBack;
                // The field is cleared before Call, so if the callback calls init with a new
                // callback, the running one is not disposed under it. The local copy is disposed
                // afterwards.
                mCallBack = null;
                callBack.Call();
                callBack.Dispose();
            }
        }
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // Without a material the frame is copied through unblurred.
        if (mMaterial == null)
        {
            Graphics.Blit(source, destination);
            return;
        }
        Graphics.Blit(source, destination, mMaterial);
    }
}
